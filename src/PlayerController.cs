using System.Collections;
using UnityEngine;



public class PlayerController : MonoBehaviour
{
    [Header("References")]
    GameManager gameManager;
    InputManager inputManager;
    HighscoreManager scoreManager;
    Camera cameraMain;

    Vector2 myDefaultPos;
    Quaternion myDefaultRot;

    [Header("Game Settings")]
    [SerializeField] int damageToBossAmount = 1;
    [SerializeField] int scoreToZPiece = 1;
    [SerializeField] int scoreToBossPiece = 1;


    [Header("Variables")]
    [SerializeField] float gotoDefaultPosDelay = 0.5f;




    bool isMoving;


    void OnEnable()
    {
        //Subscribe to the start touch event -- the 'player/AC_playerGloveController' can never work without this
        inputManager.OnStartTouch += MovePlayerGlove;
    }

    private void OnDisable()
    {
       // unsubscribe
       inputManager.OnStartTouch -= MovePlayerGlove;
    }

    private void Awake()
    {
        // Can be null if no InputManager is in the scene, which makes OnEnable throw.
        inputManager = InputManager.instance;
    }

    void Start()
    {
        myDefaultRot = transform.rotation;

        myDefaultPos = transform.position;
        cameraMain = Camera.main;


        gameManager = GameManager.instance;

        //Set scoreManager to an instance of the HighScoreManager Script
        //this is to be executed when the gameMode is infinite; 
        if(gameManager.isInfiniteMode)
            scoreManager = HighscoreManager.instance;
    }

    
     void Update()
     {
     }

    void MovePlayerGlove(Vector2 screenPosition) //the arg is going to be input from mouse .. as of now
    {
        if(gameManager.canStillPlay)
        {
            //Convert mouse screen position to world position for our glove --

            Vector3 mouseScreenPos = new Vector3(screenPosition.x, screenPosition.y, cameraMain.nearClipPlane);

            Vector3 gloveWorldPos = cameraMain.ScreenToWorldPoint(mouseScreenPos);
            // z is forced to 0 so the glove stays in the 2D play plane used by OverlapPoint.
            gloveWorldPos.z = 0.0f;

            transform.position = gloveWorldPos;

            //Rotating the glove towards desired world position we move to..(A shot path to the touch point on whatever side of screen)
            
            float rotZ = Mathf.Atan2(gloveWorldPos.y, gloveWorldPos.x) * Mathf.Rad2Deg - 90.0f;
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotZ));

            //We now cast a ray around the gloveworld position after movement;
            //to see if it hits a piece; 

            OnPieceTouched(gloveWorldPos);

            //After the delay, return glove to default position;
            StopCoroutine("MoveGloveToDefaultPosition");
            StartCoroutine("MoveGloveToDefaultPosition");

        }
    }



    IEnumerator MoveGloveToDefaultPosition()
    {
        yield return new WaitForSeconds(gotoDefaultPosDelay);
        transform.position = myDefaultPos;
        transform.rotation = myDefaultRot;
    }


    void OnPieceTouched(Vector2 touchPos)
    {
        // Only the topmost single collider at the point is considered.
        Collider2D hitCollider = Physics2D.OverlapPoint(touchPos);
        

        //If Collider exists..
        if (hitCollider != null)
        {
            /*if hit zodiac piece return to pool and increment players score*/
            ZodiacPieceController zPiece = hitCollider.gameObject.GetComponent<ZodiacPieceController>();

            if(zPiece != null)
            {
                if (gameManager.isInfiniteMode)
                {
                    scoreManager.AddToCurrentScore(scoreToZPiece);
                }

                zPiece.ReturnToPool();
            }


            /*If hit boss piece damage the piece and increment player's score*/
            ZodiacBossPieceController zBossPiece = hitCollider.gameObject.GetComponent<ZodiacBossPieceController>();

            if (zBossPiece != null)
            {
                if (gameManager.isInfiniteMode)
                {
                    scoreManager.AddToCurrentScore(scoreToBossPiece);
                }

                zBossPiece.TakeDamage(damageToBossAmount);
            }

            
        }

    }
}
