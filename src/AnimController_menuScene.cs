/*
 * Drives the main menu's panel animations. Start finds the play-select and survey panels by name
 * and caches the Animator on each. The public methods then fire open, close or notification
 * triggers on those Animators. Menu buttons and SurveyManager call these methods, so Start must
 * have run first, because it is the only place the Animators are set.
 */
using UnityEngine;

public class AnimController_menuScene : MonoBehaviour
{
    [Header("References")]
    Transform playSelect_panel;
    Transform takeSurvey_panel;

    Animator playModeSelect_anim;
    Animator takeSurvey_anim;



    void Start()
    {
        playSelect_panel = GameObject.Find(GameObjectName.playSelectPanel).GetComponent<Transform>();
        takeSurvey_panel = GameObject.Find(GameObjectName.surveyPanel).GetComponent<Transform>();

        if (playSelect_panel != null && takeSurvey_panel != null)
        {
            // Each Animator sits on its own panel object, so each open or close method moves only
            // that panel.
            playModeSelect_anim = playSelect_panel.GetComponent<Animator>();
            takeSurvey_anim = takeSurvey_panel.GetComponent<Animator>();
        }
        else
        {
            Debug.LogError("Couldn't get either of this gameObject, playSelectPanel , takeSurveyPanel," +
            " check for proper naming");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    public void OpenPlayModeSelectPanel()
    {
        playModeSelect_anim.SetTrigger(AnimTags.openPanel);
    }

    public void OpenTakeSurveyPanel()
    { 
        takeSurvey_anim.SetTrigger(AnimTags.openPanel);
    }


    //--------------------------

    public void ClosePlayModeSelectPanel()
    {
        playModeSelect_anim.SetTrigger(AnimTags.closePanel);
    }

    public void CloseTakeSurveyPanel()
    {
        takeSurvey_anim.SetTrigger(AnimTags.closePanel);
    }




    //-----------
    public void ShowSubmitNotification()
    {
        // This plays on the survey panel's Animator, so that controller must define the
        // notification trigger. SurveyManager calls it after an upload, whether the upload
        // succeeded or failed.
        takeSurvey_anim.SetTrigger(AnimTags.showNotification);
    }
}
