using UnityEngine;


public class ZodiacBossPieceController : MonoBehaviour
{
    [Header("References")]
    [HideInInspector] public Transform healthBar;
    float[] switchPos;

    //world position boundary to check if the piece has escaped the players field of view
    float yPositionBoundary = -5.0f;

    [Header("Movement Variables")]
    float changePositionInterval = 0.8f;


    [Header("Variables")]
    float moveSpeed;
    int myMaxHealth;
    float nextTimeToChange;
    float currentHealth;



    void Start()
    {
        // First jump happens 0.8 s after spawn.
        nextTimeToChange = Time.time + changePositionInterval;

        healthBar = transform.Find("HealthBar/Bar");
        if(healthBar == null)
        {
            Debug.LogError("Couldnt get child named 'Bar' from the gameObject named HealthBar");
        }

        
        // Setup must be called before Start runs (e.g. right after Instantiate); otherwise health
        // is 0 and the first hit destroys the piece.
        currentHealth = myMaxHealth;

        // Fixed x lanes the piece jumps between at random; the same lane can repeat.
        switchPos = new float[4] {-1.7f , -0.61f , 0.25f , 1.77f} ; 
    }


    // Update is called once per frame
    void Update()
    {
        ChangePosition();
        DestroyOnLeavingBoundary();
        MovePieceDown();
    }



    //Call this method to set its max health and speed
    public void Setup(int maxHealth , float speed) 
    { 
        myMaxHealth = maxHealth;
        moveSpeed = speed;
    }


    void MovePieceDown() {
        transform.position += moveSpeed * Time.deltaTime * Vector3.down;
    }

    void DestroyOnLeavingBoundary()
    {
        if(transform.position.y <= yPositionBoundary)
        {
            // Sets the flag on GameManager; the piece is destroyed at y <= -5 whether or not it
            // was hit.
            GameManager.instance.pieceEscaped = true;
            Destroy(gameObject);
        }
    }


    //Called to destroy the piece when threshold of 0 hp is reached
    public void TakeDamage (int amount) 
    { 
        currentHealth -= amount;
        UpdateHealthBar();

        // <= 0 means extra damage below zero still destroys once.
        if(currentHealth <= 0)
        {
            Destroy(gameObject);
        }
    }


    void ChangePosition()
    {
        if (Time.time >= nextTimeToChange)
        {
            float xValue = switchPos[Random.Range(0, switchPos.Length)];
            Vector2 newPos = new Vector2(xValue, transform.position.y);
            
            transform.position = newPos;


            nextTimeToChange = Time.time + changePositionInterval;
        }
    }



    //Called when calculating the percentage of how much health bar scaling should be
    public float GetHealthPercent() { return currentHealth / myMaxHealth; } 


    void UpdateHealthBar()
    {
        healthBar.localScale = new Vector3(GetHealthPercent() , 1, 1);
    }



}
