using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    [Header("References")]
    [SerializeField] GameObject gameLost_panel;
    [SerializeField] GameObject gameWon_panel;

    TextMeshProUGUI countDownTxt;

    TimerManager timerManager;
    GameManager gameManager;
    ZodiacInstantiateManager zodMan;

    [Header("Buttton References")]
    [SerializeField] Button gotoMenuButton1;
    [SerializeField] Button gotoMenuButton2;

    [Header("Variables")]
    float showGameStatusDelay = 4.0f;

    void Start()
    {
        gameLost_panel.SetActive(false);
        gameWon_panel.SetActive(false);
        // Requires an object named exactly ZodiacManager carrying this component in every scene
        // that uses this UI.
        zodMan = GameObject.Find(GameObjectName.zodiacManager).GetComponent<ZodiacInstantiateManager>();

        // The countdown text and TimerManager are only fetched in the timed mode, and UpdateUi
        // only reads them in that mode.
        if(!zodMan.isInfiniteMode) // if is hyper mode get countdown text reference
        {
            countDownTxt = GameObject.Find(GameObjectName.countDownText).GetComponent<TextMeshProUGUI>();
            timerManager = GameObject.Find(GameObjectName.zodiacManager).GetComponent<TimerManager>();

            if(countDownTxt == null || timerManager == null)
            { Debug.LogError("Couldnt find either of these gameObject with names, CountDownTimer_txt, ZodiacManager,  ensure the gameObject are named properly"); }
        }

        gameManager = GameManager.instance;

        gotoMenuButton1.onClick.AddListener(GoToMenuScene);
        gotoMenuButton2.onClick.AddListener(GoToMenuScene);
    }


    void Update()
    {
        UpdateUi();
    }

    void UpdateUi()
    {
        // not localised becauseusdually called every framw after game lost of won
        if(!zodMan.isInfiniteMode)
        {
            // F0 rounds the remaining time to whole seconds for display.
            countDownTxt.text = timerManager.playTime.ToString("F0");
        }

        if (gameManager.isLevelComplete)
        {
            // Runs every frame while the flag is set, starting a new coroutine each frame; each
            // one only reactivates the same panel.
            OnGameWin();
        }

        if (gameManager.isLevelLost)
        {
            OnGameLost();
        }
    }


    public void OnGameLost()
    {
        // Started by name string, so renaming the coroutine method breaks this call without a
        // compile error.
        StartCoroutine("ShowGameLostPanel"); // shows game lost panel after showing game staus animation
    }

    public void OnGameWin()
    {
        StartCoroutine("ShowGameWonPanel"); // shows game won panel after showing game staus animation
    }

    // waits for showGameStatusDelay seconds becuse of the game status animation that triugers these
    // events to finsh uploading
    IEnumerator ShowGameLostPanel()
    {
        yield return new WaitForSeconds(showGameStatusDelay);

        gameLost_panel.SetActive(true);
    }

    IEnumerator ShowGameWonPanel()
    {
        yield return new WaitForSeconds(showGameStatusDelay);

        gameWon_panel.SetActive(true);
    }

    void GoToMenuScene()
    {
        // Loads by build index, so the menu must stay at the index in SceneTags.
        SceneManager.LoadScene(SceneTags.menuScene);
    }
}
