using UnityEngine;
using TMPro;

public class TimerManager : MonoBehaviour
{
    [Header("Variables")]
    [SerializeField] float defaultTime;
    [HideInInspector]public float playTime;


    // Start is called before the first frame update
    void Start()
    {
        playTime = defaultTime;
    }

    // Update is called once per frame
    void Update()
    {
        CountDownTimer();
    }


    void CountDownTimer()
    {

        //If gameOver Stop timer
        if (!GameManager.instance.canStillPlay) return;

        playTime -= Time.deltaTime;
        // Clamped to 0 and countDownFinish is set every frame until canStillPlay turns false.
        if (playTime <= 0)
        {
            playTime = 0;

            //TimeUp
            GameManager.instance.countDownFinish = true;
        }
    }


    void ResetTimer()
    {
        playTime = defaultTime;
    }
}
