using UnityEngine;
using TMPro;
public class HighscoreManager : MonoBehaviour
{
    [Header("References")]
    TextMeshProUGUI currentScore_txt;

    [Header("Variables")]
    public int currentScore;
    int lastHighScore;


    //Setting as a singleton
    private static HighscoreManager _instance;
    public static HighscoreManager instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.LogError("Couldnt find an instance of HighScore Manager script on scene, " +
                    "try attaching it as a component to a gameObject");
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // Needs a scene object named exactly "CurrentScore_txt"; a missing object throws at
        // GetComponent before the check.
        currentScore_txt = GameObject.Find(GameObjectName.currentScore_txt).GetComponent<TextMeshProUGUI>();
        if(currentScore_txt == null)
        {
            Debug.LogError("Either of this object is null, try naming a gameObject, CurrentScore_txt");
        }

        currentScore = 0;


        //FOR DISPLAY PURPOSES ONLY
        lastHighScore = PlayerPrefs.GetInt(PlayerPrefsName.highScore, 0);
        DisplayHighScore();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame; once currentScore passes the starting high score, PlayerPrefs is
        // rewritten each frame with the current value.
        UpdateHighScore();
        DisplayCurrentScore();
    }





    //Called by other scripts
    public void AddToCurrentScore(int scoreToAdd)
    {
        currentScore += scoreToAdd;
    }


    void UpdateHighScore()
    {
        //if current score is greater than last highscore; then the going to be highScore

        if (currentScore > lastHighScore)
        {
            // "PlayerHighestScore" is the shared key also read by HighscorePanel and zeroed by the
            // menu reset.
            PlayerPrefs.SetInt(PlayerPrefsName.highScore, currentScore);
        }
    }


    //This function is Redudant... was for Debugging
    void DisplayHighScore()
    {
    }


    void DisplayCurrentScore()
    {

        //displaying our score on the text mesh pro UI element
        currentScore_txt.text = currentScore.ToString();
    }


}
