/*
 * Wires the main menu's buttons in Start. The hunt and infinite buttons load their scenes, reset
 * clears the saved high score, and quit exits. The panel buttons forward to
 * AnimController_menuScene's open and close triggers. Every button and the animator controller
 * come from Inspector fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager_menuScene : MonoBehaviour
{
    [Header("References")]
    [SerializeField]AnimController_menuScene animController;

    [Header("Button References")]
    [SerializeField] Button playModeSelect_btn;
    [SerializeField] Button takeSurvey_btn;

    [SerializeField] Button huntMode_btn;
    [SerializeField] Button infiniteMode_btn;
    [SerializeField] Button resetGame_btn;
    [SerializeField] Button quitGame_btn;
    [SerializeField] Button returnToMenu_btn_playSelect;
    [SerializeField] Button returnToMenu_btn_takeSurvey;


    // Start is called before the first frame update
    void Start()
    {
        // The hunt mode button loads the scene under SceneTags.hyperModeScene. LoadScene replaces
        // the menu scene with it.
        huntMode_btn.onClick.AddListener(LoadHyperModeScene);
        infiniteMode_btn.onClick.AddListener(LoadInfiniteModeScene);
        resetGame_btn.onClick.AddListener(ResetGame);
        quitGame_btn.onClick.AddListener(QuitGame);

        playModeSelect_btn.onClick.AddListener(animController.OpenPlayModeSelectPanel);
        takeSurvey_btn.onClick.AddListener(animController.OpenTakeSurveyPanel);


        //--------
        returnToMenu_btn_playSelect.onClick.AddListener(animController.ClosePlayModeSelectPanel);
        returnToMenu_btn_takeSurvey.onClick.AddListener(animController.CloseTakeSurveyPanel);
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    void LoadHyperModeScene()
    {
        SceneManager.LoadScene(SceneTags.hyperModeScene);
    }

    void LoadInfiniteModeScene() 
    { 
        SceneManager.LoadScene(SceneTags.infiniteModeScene); 
    }
    
    void ResetGame() 
    {
        // Only the high score key is cleared. Other PlayerPrefs, such as the survey flag, are
        // kept, and HighscorePanel shows 0 the next time it is enabled.
        PlayerPrefs.SetInt(PlayerPrefsName.highScore, 0);
    }
    
    void QuitGame() 
    {
        // Application.Quit does nothing while playing in the Unity editor.
        Application.Quit(); 
    }
}
