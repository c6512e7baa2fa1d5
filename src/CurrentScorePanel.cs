using UnityEngine;
using TMPro;

public class CurrentScorePanel : MonoBehaviour
{
    [Header("References")]
    TextMeshProUGUI currentScore;
    HighscoreManager highScoreMan;

    private void OnEnable()
    {
        /*Get reference to the TextMeshPRO ui element displaying current score*/
        currentScore = GetComponent<TextMeshProUGUI>();

        /*set HighScoreManager by finding it in the scene and getting the component*/
        highScoreMan = GameObject.Find(GameObjectName.InfiniteMan).GetComponent<HighscoreManager>();
        if(highScoreMan == null ) 
        {
            Debug.LogError("Cant find gameObject named InfiniteModeManager in scene, " +
                "try making sure the neccessary scripts are attached");
        }

        /*Display the current score by setting the textMeshPro element component text 
        reference to the gameManager current score variable */
        currentScore.text = highScoreMan.currentScore.ToString();
    }

}
