/*
 * Keeps one UnityEngine.Pool object pool per zodiac prefab, twelve in all, and hands out a piece
 * from a randomly chosen pool while recording which pool it came from, so that returning the piece
 * releases it to that same pool. The pools are built in Awake, and DefaultExecutionOrder(-1) runs
 * that Awake ahead of default-order scripts. Pooled pieces are deactivated on release and
 * reactivated on get. Boss pieces bypass pooling: each request instantiates a fresh copy of a
 * random boss prefab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Pool;

[DefaultExecutionOrder(-1)]
public class ObjectPool : MonoBehaviour
{
    [Header("Zodiac References")]
    [SerializeField] GameObject ariesPrefab;
    [SerializeField] GameObject taurusPrefab;
    [SerializeField] GameObject geminiPrefab;
    [SerializeField] GameObject cancerPrefab;
    [SerializeField] GameObject leoPrefab;
    [SerializeField] GameObject virgoPrefab;
    [SerializeField] GameObject libraPrefab;

    [SerializeField] GameObject scorpioPrefab;
    [SerializeField] GameObject sagittariusPrefab;
    [SerializeField] GameObject capricornPrefab;
    [SerializeField] GameObject aquariusPrefab;
    [SerializeField] GameObject piscesPrefab;

    [Header("Boss Piece Reference")]
     [SerializeField] GameObject [] bossPieces;

    IObjectPool<GameObject> ariesPool;
    IObjectPool<GameObject> taurusPool;
    IObjectPool<GameObject> geminiPool;
    IObjectPool<GameObject> cancerPool;
    IObjectPool<GameObject> leoPool;
    IObjectPool<GameObject> virgoPool;
    IObjectPool<GameObject> libraPool;

    IObjectPool<GameObject> scorpioPool;
    IObjectPool<GameObject> sagittariusPool;
    IObjectPool<GameObject> capricornPool;
    IObjectPool<GameObject> aquariusPool;
    IObjectPool<GameObject> piscesPool;

   [Header("Variables")]
    int minZPieceNumb = 10;
    int maxZPieceNumb = 20;
    /// <summary>
    /// Cached from the list in Start; GetARandomZPiece draws its pool index below this count.
    /// </summary>
    int zPiecePoolListCount ;
    List<IObjectPool<GameObject>> zPiecesObjectPoolList;
    /// <summary>
    /// Maps each handed-out piece to its source pool. Entries are overwritten on reuse and never
    /// removed, so a recycled instance keeps exactly one entry.
    /// </summary>
    Dictionary<GameObject, IObjectPool<GameObject>> zPieceOwnerPool = new Dictionary<GameObject, IObjectPool<GameObject>>();

    // SINGLETON
    static ObjectPool _instance;
    public static ObjectPool instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.LogError("Couldnt find an instance of ObjectPool in scene, try to attach the script to a gameObject");
            }

            return _instance;
        }
    }

    private void Awake()
    {
        CreateZodiacPool();
        _instance = this;
    }

    private void Start()
    {
        zPiecePoolListCount = zPiecesObjectPoolList.Count;
    }

    void CreateZodiacPool()
    {
        zPiecesObjectPoolList = new List<IObjectPool<GameObject>>();

        // Arguments in order are create, on-get, on-release and on-destroy callbacks, then
        // collectionCheck off (a second release of the same piece is not detected),
        // defaultCapacity and maxSize. All twelve pools share the same get, release and destroy
        // callbacks and differ only in the create function.
        ariesPool = new ObjectPool<GameObject>
            (CreateAriesPiece, GetPieceFromPool, ReleasePieceToPool, DestroyZodiacPiece, false, minZPieceNumb, maxZPieceNumb);

        taurusPool = new ObjectPool<GameObject>
          (CreateTaurusPiece, GetPieceFromPool, ReleasePieceToPool, DestroyZodiacPiece, false, minZPieceNumb, maxZPieceNumb);

        geminiPool = new ObjectPool<GameObject>
            (CreateGeminiPiece, GetPieceFromPool, ReleasePieceToPool, DestroyZodiacPiece, false, minZPieceNumb, maxZPieceNumb);

        cancerPool = new ObjectPool<GameObject>
          (CreateCancerPiece, GetPieceFromPool, ReleasePieceToPool, DestroyZodiacPiece, false, minZPieceNumb, maxZPieceNumb);

        leoPool = new ObjectPool<GameObject>
          (CreateLeoPiece, GetPieceFromPool, ReleasePieceToPool, DestroyZodiacPiece, false, minZPieceNumb, maxZPieceNumb);

        virgoPool = new ObjectPool<GameObject>
          (CreateVirgoPiece, GetPieceFromPool, ReleasePieceToPool, DestroyZodiacPiece, false, minZPieceNumb, maxZPieceNumb);

        libraPool = new ObjectPool<GameObject>
         (CreateLibraPiece, GetPieceFromPool, ReleasePieceToPool, DestroyZodiacPiece, false, minZPieceNumb, maxZPieceNumb);

        scorpioPool = new ObjectPool<GameObject>
         (CreateScorpioPiece, GetPieceFromPool, ReleasePieceToPool, DestroyZodiacPiece, false, minZPieceNumb, maxZPieceNumb);

        sagittariusPool = new ObjectPool<GameObject>
         (CreateSagittariusPiece, GetPieceFromPool, ReleasePieceToPool, DestroyZodiacPiece, false, minZPieceNumb, maxZPieceNumb);

        capricornPool = new ObjectPool<GameObject>
         (CreateCapricornPiece, GetPieceFromPool, ReleasePieceToPool, DestroyZodiacPiece, false, minZPieceNumb, maxZPieceNumb);

        aquariusPool = new ObjectPool<GameObject>
        (CreateAquariusPiece, GetPieceFromPool, ReleasePieceToPool, DestroyZodiacPiece, false, minZPieceNumb, maxZPieceNumb);


        piscesPool = new ObjectPool<GameObject>
       (CreatePiscesPiece, GetPieceFromPool, ReleasePieceToPool, DestroyZodiacPiece, false, minZPieceNumb, maxZPieceNumb);


        // The order of this list fixes which sign each random index selects.
        zPiecesObjectPoolList.Add(ariesPool);
        zPiecesObjectPoolList.Add(taurusPool);
        zPiecesObjectPoolList.Add(geminiPool);
        zPiecesObjectPoolList.Add(cancerPool);

        zPiecesObjectPoolList.Add(leoPool);
        zPiecesObjectPoolList.Add(virgoPool);
        zPiecesObjectPoolList.Add(libraPool);
        zPiecesObjectPoolList.Add(scorpioPool);
      
        zPiecesObjectPoolList.Add(sagittariusPool);
        zPiecesObjectPoolList.Add(capricornPool);
        zPiecesObjectPoolList.Add(aquariusPool);
        zPiecesObjectPoolList.Add(piscesPool);
    }

    // choses a random pool and returns a zpiece obj from it
    public GameObject GetARandomZPiece()
    {
        // The integer Random.Range excludes its upper bound, so with 12 pools the index runs from
        // 0 to 11, each with a 1/12 chance.
        int randomPoolIdex = UnityEngine.Random.Range(0, zPiecePoolListCount);
        // Get reuses an inactive piece if the pool has one and otherwise calls that pool's create
        // function; either way GetPieceFromPool then activates it.
        GameObject zPiece = zPiecesObjectPoolList[randomPoolIdex].Get();
        // remember the pool, so the piece goes back to the one it came from
        zPieceOwnerPool[zPiece] = zPiecesObjectPoolList[randomPoolIdex];
        return zPiece;
    }

    /// <summary>
    /// Requires a piece obtained through GetARandomZPiece, since only those are recorded in the
    /// map; any other object throws KeyNotFoundException.
    /// </summary>
    public void ReturnPieceToPool(GameObject zodiacPiece)
    { zPieceOwnerPool[zodiacPiece].Release(zodiacPiece); }

    /// <summary>
    /// Release callback: deactivating hides the piece and stops its Update until it is handed out
    /// again.
    /// </summary>
    void ReleasePieceToPool(GameObject zodiacPiece)
    { zodiacPiece.SetActive(false); }

    /// <summary>
    /// Get callback: it runs for both new and reused pieces, so every piece handed out is active.
    /// </summary>
    void GetPieceFromPool(GameObject zodiacPiece)
    { zodiacPiece.SetActive(true); }


    void DestroyZodiacPiece(GameObject zodiacPiece)
    { Destroy(zodiacPiece); } // will be called when pool is full


    /// <summary>
    /// Create callbacks, one per pool. A pool calls its callback only when it has no inactive piece
    /// to reuse, and the new instance has no parent until the caller assigns one.
    /// </summary>
    GameObject CreateAriesPiece()
    {
        return Instantiate(ariesPrefab);
    }

    GameObject CreateTaurusPiece()
    {
        return Instantiate(taurusPrefab);
    }

    GameObject CreateGeminiPiece()
    {
        return Instantiate(geminiPrefab);
    }
    GameObject CreateCancerPiece()
    {
        return Instantiate(cancerPrefab);
    }

    GameObject CreateLeoPiece()
    {
        return Instantiate(leoPrefab);
    }

    GameObject CreateVirgoPiece()
    {
        return Instantiate(virgoPrefab);
    }

    GameObject CreateLibraPiece()
    {
        return Instantiate(libraPrefab);
    }

    GameObject CreateScorpioPiece()
    {
        return Instantiate(scorpioPrefab);
    }

    GameObject CreateSagittariusPiece()
    {
        return Instantiate(sagittariusPrefab);
    }

    GameObject CreateAquariusPiece()
    {
        return Instantiate(aquariusPrefab);
    }

    GameObject CreateCapricornPiece()
    {
        return Instantiate(capricornPrefab);
    }

    GameObject CreatePiscesPiece()
    {
        return Instantiate(piscesPrefab);
    }

    // boss piece gets,  the boss piece pool is not activated
    public GameObject GetABossPiece()
    {
        // Picks uniformly among the boss prefabs. The instance is not stored here, so what happens
        // to it afterwards is left to the caller.
        int randomBossPieceIndex  = UnityEngine.Random.Range(0, bossPieces.Length);
        return InstantiateBossPiece(bossPieces[randomBossPieceIndex]);
    }

    GameObject InstantiateBossPiece(GameObject bossPrefab)
    {
        return Instantiate(bossPrefab);
    }
}
