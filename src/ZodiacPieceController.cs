using UnityEngine;

/// <summary>
/// Moves a pooled piece down every frame and counts it as escaped when it passes the bottom
/// boundary.
/// </summary>
public class ZodiacPieceController : MonoBehaviour
{
    [Header("Variables")]
    [SerializeField] float moveSpeed;   
    /// <summary>
    /// World y coordinate below which a piece counts as escaped.
    /// </summary>
    float yPositionBoundary = -5.0f;

    public bool isBoss;
   
    void Start()
    {
        
    }
    void Update()
    {
        // zodiac will move continuously downwards after it has been created
        MovePieceDown();
        DestroyOnLeavingBoundary();       
    }


    // this function is called by the Zpiece manager to set speed and pos of instansiated zpiece
    public void Setup(float speed)
    {        
        // Pooled pieces keep their last speed, so this must be called after every Get.
        moveSpeed = speed;
    }

    void MovePieceDown()
    {
        transform.position += Vector3.down * moveSpeed * Time.deltaTime;
    }

    void DestroyOnLeavingBoundary()
    {
        if (transform.position.y <= yPositionBoundary) // if boundary is passed return peice to pool
        {
            // A single escaping piece loses the round through GameManager.
            GameManager.instance.pieceEscaped = true;
            ReturnToPool();
        }
    }

    public void ReturnToPool()
    {
        ObjectPool.instance.ReturnPieceToPool(gameObject);
    }
}
