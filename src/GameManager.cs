using UnityEngine;

// holds the various states of the game
public class GameManager : MonoBehaviour
{
    [Header("Variables")]
    public bool pieceEscaped;
    public bool countDownFinish;
    public bool isLevelComplete;
    public bool isLevelLost;
    public bool  canStillPlay;

    public bool isInfiniteMode;

    // SINGLETON
    static GameManager _instance;
    /// <summary>
    /// Logs an error but still returns null when no instance has registered in Awake.
    /// </summary>
    public static GameManager instance{ 

        get
        { 
            if (_instance == null)
            {
                Debug.LogError("Couldnt find an instance of Game Manager script on scene, try attaching it as a component to a gameObject");
            }

            return _instance;
        }
    }


    private void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        pieceEscaped = false;
        isLevelLost = false;
        isLevelComplete = false;
    }
    void Update()
    {
        // The flags are recomputed every frame, so canStillPlay turns true again if both end flags
        // are ever cleared.
        CheckGameStatus();
    }

   void CheckGameStatus()
   {
        // mode only completed when timer runs out not when zPieces run out
        // because an inf num of them will be created
        if(pieceEscaped)
        {
            isLevelLost = true;
        }

        // Infinite mode has no win state; it only ends through a loss.
        if (countDownFinish && !isInfiniteMode)
        {           
                isLevelComplete = true;
        }

        // if the level is complete or failed to player cannot play
        if (isLevelComplete || isLevelLost)
        {
            canStillPlay = false;
        }
        else
        {
            canStillPlay = true;
        }

   }
}
