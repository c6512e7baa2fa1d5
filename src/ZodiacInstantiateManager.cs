/*
 * Spawns falling zodiac pieces from ObjectPool on a timer, places them at shuffled spawn points,
 * gives them the current speed, and spawns one boss when a countdown drops to 5 seconds. In timed
 * mode the countdown is TimerManager.playTime and speed grows every fixed interval. In infinite
 * mode the countdown is the wave script's currentWaveDuration, speed grows once per
 * OnWaveNumberIncreased event, and the boss is re-armed whenever the wave time rises back above
 * the threshold. Spawning and speed-ups pause while GameManager.canStillPlay is false.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ZodiacInstantiateManager : MonoBehaviour
{
    [Header("References")]
    [SerializeField] List<Transform> zPieceInstantiatePositions;

    [SerializeField] GameObject healthBarPrefab;
    [SerializeField] Canvas canvas;

    ObjectPool zPiecePool;
    Transform zPieceParent;

    [Header("Variables")]
    [SerializeField] float normalDelay_instantiteZPiece = 1.0f;
    [SerializeField] float fastDelay_instantiteZPiece = 0.5f;
    [SerializeField] bool isFastMode;

    [SerializeField] int bossMaxHealth = 3;

    [Header("Zodiac Piece variables")]
    [SerializeField] float zPieceStartSpeed;
    [SerializeField] float timeToWaitBeforeZPieceSpeedIncrement;
    /// <summary>
    /// Multiplied into the speed at each increment, so growth is geometric: a start of 2 with
    /// factor 1.1 gives 2.2, then 2.42.
    /// </summary>
    [SerializeField] float speedIncrementerFactor;
    float zPieceCurrentSpeed;

    float currentTimeToWaitBeforeZPieceSpeedIncrement;

    /// <summary>
    /// Countdown threshold in seconds at or below which the boss spawns; isBossCalled limits this
    /// to one boss until it is reset.
    /// </summary>
    float bossInstantiateTime = 5.0f;
    float changeToFastModeDelay = 10.0f;
    [Header("Zodiac Boss Variables")]
    [SerializeField] float bossSpeed;

  bool isBossCalled;

    [Header("Infinite Mode Variables")]
    public bool isInfiniteMode;
    WaveTimerCountDown waveScript_infiteMode;

    TimerManager timeManager;

    /// <summary>
    /// Marks the boundary in the spawn-point shuffle: entries before it have already been used in
    /// the current pass.
    /// </summary>
    int posPointer;
    float instantiateZPieceDelay;
    /// <summary>
    /// Starts at 0, so the first piece spawns on the first frame in which play is allowed.
    /// </summary>
    float instantiateTimer;

    void Start()
    {
        isFastMode = false;
        instantiateTimer = 0;
        zPieceCurrentSpeed = zPieceStartSpeed;
        currentTimeToWaitBeforeZPieceSpeedIncrement = timeToWaitBeforeZPieceSpeedIncrement;
        // ObjectPool assigns its instance in Awake, which runs for scene objects before any Start.
        zPiecePool = ObjectPool.instance;
        zPieceParent = transform;
        timeManager = GetComponent<TimerManager>();
        if(timeManager == null)
        { Debug.LogError("Either of these might be null,  timeManager"); }

        if(isInfiniteMode)
        {
            waveScript_infiteMode = GameObject.Find(GameObjectName.InfiniteMan).GetComponent<WaveTimerCountDown>();
            waveScript_infiteMode.OnWaveNumberIncreased.AddListener(CalculateZPieceSpeed_InfiniteMode);
        }
    }

    void Update()
    {

        if(isInfiniteMode)
        {
            CreateZodiacPieceAfterDelay();
            ChangeInstantiateDelay();

            // Re-arms the boss when the wave time rises above the threshold again. In timed mode
            // the flag is never reset, so each level gets one boss.
            if(waveScript_infiteMode.currentWaveDuration > bossInstantiateTime)
            {
                isBossCalled = false;
            }
        }
        else
        {
            CreateZodiacPieceAfterDelay();
            CalculateZpieceSpeed();
            ChangeInstantiateDelay();
        }
    }

    void InstantiatePiece()
    {
        var zPieceObj = zPiecePool.GetARandomZPiece();
        ZodiacPieceController zodiacController = zPieceObj.GetComponent<ZodiacPieceController>();
        if (zodiacController != null)
        {
            // Pooled pieces are reused, so speed and position must be reassigned on every spawn to
            // overwrite values left from their last use.
            zodiacController.Setup(zPieceCurrentSpeed);
            zPieceObj.transform.position = GetARandomPosition();
            zPieceObj.transform.parent = zPieceParent;
        }
    }

    void InstantiateBossPiece()
    {
        var zodiacBossObj = ObjectPool.instance.GetABossPiece();
        ZodiacBossPieceController bossController = zodiacBossObj.GetComponent<ZodiacBossPieceController>();


        // Position and parent are set whether or not the boss has a ZodiacBossPieceController;
        // only Setup depends on that component.
        zodiacBossObj.transform.position = GetARandomPosition();
        zodiacBossObj.transform.SetParent(zPieceParent);        
      
        if (bossController != null)
        {
            bossController.Setup(bossMaxHealth, bossSpeed);
        }
    }

    Vector2 GetARandomPosition()
    {
        return GetARandomPosition(zPieceInstantiatePositions);
    }

    // way of generating random locations without random number repetition
    Vector2 GetARandomPosition(List<Transform> transformList)
    {
        // Partial Fisher–Yates shuffle: pick from the unused tail starting at posPointer, swap the
        // pick to posPointer and advance, so each point is used once per pass before the pointer
        // wraps. With points A, B, C and pointer 0, picking index 2 gives C, B, A with pointer 1;
        // the next pick comes from B or A.
        if (posPointer >= transformList.Count)
        { posPointer = 0; }

        Transform tempTransform ; // temporary container of swapped transfrom

        int randomPosIndex = UnityEngine.Random.Range(posPointer, transformList.Count);
        var posToPick = transformList[randomPosIndex].position;

        tempTransform = transformList[posPointer]; // store pos at posPointer index in temp. continer
        transformList[posPointer++] = transformList[randomPosIndex]; // change pos at posPointer to pos u just selected
        transformList[randomPosIndex] = tempTransform; //set the pos at randomIndx to pos in the temp container

        // Returned as a Vector2, so assigning it to a position sets z to 0.
        return posToPick;
    }

    void CreateZodiacPieceAfterDelay()
    {
        if (!GameManager.instance.canStillPlay) return;

        if (isFastMode == true)
        {
            instantiateZPieceDelay = fastDelay_instantiteZPiece;
        }
        else
        {
            instantiateZPieceDelay = normalDelay_instantiteZPiece;
        }

        // Counts down by frame time and spawns at most one piece per frame. The timer then
        // restarts from the delay chosen above, so a switch to fast mode takes effect only after
        // the current wait ends.
        instantiateTimer -= Time.deltaTime;
        if (instantiateTimer <= 0)
        {
            instantiateTimer = 0.0f;
            InstantiatePiece();
            instantiateTimer = instantiateZPieceDelay;
        }

        // check for shorter infinite mode timer first 
        if(isInfiniteMode)
        {
            if (waveScript_infiteMode.currentWaveDuration <= bossInstantiateTime && !isBossCalled)
            {
                InstantiateBossPiece();
                isBossCalled = true;
            }
        }
        else //nornal mode timeer end current time reaches 
        {
            // Timed mode compares against the level timer, so the boss appears once playTime
            // reaches 5 seconds or less.
            if (timeManager.playTime <= bossInstantiateTime && !isBossCalled)
            {
                InstantiateBossPiece();
                isBossCalled = true;
            }
        }
    }

    void CalculateZpieceSpeed()
    {
        if (!GameManager.instance.canStillPlay) return;

        // Counts down only while play continues, so the interval pauses whenever the game is over.
        currentTimeToWaitBeforeZPieceSpeedIncrement -= Time.deltaTime;

        if(currentTimeToWaitBeforeZPieceSpeedIncrement <= 0)
        {
            zPieceCurrentSpeed *= speedIncrementerFactor;
            currentTimeToWaitBeforeZPieceSpeedIncrement = timeToWaitBeforeZPieceSpeedIncrement;
        }
    }

    void CalculateZPieceSpeed_InfiniteMode()
    {
        if (!GameManager.instance.canStillPlay) return;
        // One multiplication per wave-number increase, independent of elapsed time.
        zPieceCurrentSpeed *= speedIncrementerFactor;
    }

    void ChangeInstantiateDelay()
    {
        // Reads TimerManager.playTime in both modes. Because this runs after the spawn step in
        // Update, the new delay is chosen from the next frame on.
        if(timeManager.playTime <= changeToFastModeDelay)
        { isFastMode = true; }
        else
        { isFastMode = false; }
    }
}
