using UnityEngine;
using TMPro;

public class HighscorePanel : MonoBehaviour
{
    [Header("References")]
    TextMeshProUGUI highScore;

    

    private void OnEnable()
    {
        

        /*Get reference to the TextMeshPRO ui element displaying the high score*/
        highScore = GetComponent<TextMeshProUGUI>();



        /*Display the high score by setting the textMeshPro element component text 
        reference to the player highscore gotten from player prefs */
        highScore.text = PlayerPrefs.GetInt(PlayerPrefsName.highScore, 0).ToString();
    }


}
