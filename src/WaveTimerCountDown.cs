using UnityEngine;
using TMPro;
using UnityEngine.Events;

public class WaveTimerCountDown : MonoBehaviour
{
    [Header("References")]
    [SerializeField]TextMeshProUGUI waveTimer_txt;
    [SerializeField]TextMeshProUGUI waveCounter_txt;

    [SerializeField]TextMeshProUGUI waveDuration_txt;


    [Header("Variables")]
    [HideInInspector]public float currentWaveDuration;
    float defaultWaveDuration = 30;
    [SerializeField]bool counting;
    private int waveNumber;




    /*E V E N T */
    // wave Number has increased by one --
    public UnityEvent OnWaveNumberIncreased;








    // Start is called before the first frame update
    void Start()
    {
        // Waves count from 1; the first increment on expiry makes the second wave 2.
        waveNumber = 1; //Setting first wave number
        ResetWaveDuration();
        

        // Requires a scene object named "CountDownTimer_text"; this overrides any reference set in
        // the inspector.
        waveDuration_txt = GameObject.Find(GameObjectName.countDownText).GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        CalculatePlayTime();
        UpdateWaveDuration();
    }



    void CountTimeDown() { }




    void CalculatePlayTime()
    {
        currentWaveDuration -= Time.deltaTime;

        // Uses <= so a frame overshooting zero still ends the wave; e.g. 30 s at 60 fps ends after
        // about 1800 frames, then resets to 30.
        if (currentWaveDuration <= 0) 
        { 
            currentWaveDuration = 0;
            // Number is incremented and the event raised before the duration is reset, so
            // listeners see the new wave number while the timer is still 0.
            UpdateWaveNumber(); // NEW WAVE
            ResetWaveDuration();
            CountTimeDown();
        }
    }


    void UpdateWaveNumber() 
    { 
        waveNumber++; 
        waveCounter_txt.text = waveNumber.ToString();

        //Subscribers
        OnWaveNumberIncreased.Invoke();
    }

    void ResetWaveDuration() 
    { 
        currentWaveDuration = defaultWaveDuration;
    }


    void UpdateWaveDuration()
    {
        // "F0" rounds, so 29.6 shows as "30" and the display reads 0 only in the last half second.
        waveDuration_txt.text = currentWaveDuration.ToString("F0");
    }



}
