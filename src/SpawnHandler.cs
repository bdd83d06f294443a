/*
 * Spawns pooled enemies at this object's position on a repeating timer and broadcasts speed-ups to
 * every active enemy through the static onSpeedUp event. Awake pre-fills the pool, so it needs
 * GameObjectPoolManager.current to be set first. In time mode Update triggers one speed-up as the
 * countdown crosses 60 seconds and another at 30 seconds.
 */
using UnityEngine;

public class SpawnHandler : MonoBehaviour {

    public GameObject[] Enemies;
    private float timeBS = 5.0f;

    public float timeBetweenSpawn = 5.0f;
    public float timeBetweenSpawnT = 5.0f; //first
    public float timeBetweenSpawnTH = 5.0f; //second
    public float timeBetweenSpawnTHT = 5.0f;
    public float Area = 3.0f;
    public int PreSpawnA = 20;

    public bool SpawnT;
    public bool SpawnI;
    public bool SpawnII;

    public delegate void SpeedUpHandler(float multiplier);
    public static event SpeedUpHandler onSpeedUp;

    public TextMesh words;
    public ScoreHandler scoreHandle;

    private float SpeedIt = 1.0f;

    private void Awake() {
        for (int I = 0; I < PreSpawnA; I++) {
            // Range(0, 3) yields 0 to 2, so the pool is pre-filled from the first three prefabs,
            // and each one is deactivated right after creation.
            GameObject enemy = GameObjectPoolManager.current.CreateObject(Enemies[Random.Range(0, 3)], transform.position, transform.rotation, true);
            GameObjectPoolManager.current.DestroyObject(enemy);
        }
    }

    void Start() {
        InvokeRepeating("Spawn", timeBetweenSpawn, timeBetweenSpawn);
        timeBS = timeBetweenSpawn;
    }

    private void Update() {
        if (PlayerPrefs.GetInt("Mode") == 0) {
            // The SpawnT latch makes this fire once inside the short window just under 60 seconds;
            // SpawnI does the same at 30.
            if (scoreHandle.timeLeft < 60.0f && scoreHandle.timeLeft > 59.6 && !SpawnT) {
                SpawnT = true;
                GameObject insW = GameObjectPoolManager.current.CreateObject(words.gameObject, scoreHandle.transform.position, scoreHandle.transform.rotation, false);
                TextMesh tMI = insW.GetComponent<TextMesh>();
                tMI.text = "Speed Up!";
                tMI.fontSize = 100;
                insW.transform.localScale = new Vector3(0.4f, 0.4f, 1.0f);
                timeBS = timeBetweenSpawnT;
                SpeedUp(0.45f);
            }

            if (scoreHandle.timeLeft < 30.0f && scoreHandle.timeLeft > 29.6 && !SpawnI) {
                SpawnI = true;
                GameObject insW = GameObjectPoolManager.current.CreateObject(words.gameObject, scoreHandle.transform.position, scoreHandle.transform.rotation, false);
                TextMesh tMI = insW.GetComponent<TextMesh>();
                tMI.text = "Speed Up!";
                tMI.fontSize = 100;
                insW.transform.localScale = new Vector3(0.4f, 0.4f, 1.0f);
                timeBS = timeBetweenSpawnTH;
                SpeedUp(0.45f);
            }
        }
    }

    public void SpeedUp(float Spd) {
       GameObject insW = GameObjectPoolManager.current.CreateObject(words.gameObject, scoreHandle.transform.position, scoreHandle.transform.rotation, false);
       TextMesh tMI = insW.GetComponent<TextMesh>();
       tMI.text = "Speed Up!";
       tMI.fontSize = 100;
       insW.transform.localScale = new Vector3(0.4f, 0.4f, 1.0f);
       // SpeedIt accumulates, so with steps of 0.45 the broadcast value goes 1.45 and then 1.9;
       // subscribers receive the running total, not the step.
       SpeedIt += Spd;
       onSpeedUp.Invoke(SpeedIt);
   }

    void Spawn() {
        // Tiers map as 0 to 3 giving prefab 0 (4 in 12), 4 to 8 giving 1 (5 in 12), 9 to 10 giving
        // 2 (2 in 12) and 11 giving 3 (1 in 12), so Enemies needs four entries.
        int EnemyTier = Random.Range(0, 12);
        int EToSpawn = 1;
        if(EnemyTier >= 0 && EnemyTier <= 3) {
            EToSpawn = 0;
        }

        if(EnemyTier >= 4 && EnemyTier <= 8) {
            EToSpawn = 1;
        }

        if(EnemyTier >= 9 && EnemyTier <= 10) {
            EToSpawn = 2;
        }

        if(EnemyTier == 11) {
            EToSpawn = 3;
        }

        // Prefab 0 appears at a random height within plus or minus Area; the others appear at the
        // bottom edge, Area below this object.
        if (EToSpawn == 0) {
            GameObjectPoolManager.current.CreateObject(Enemies[EToSpawn], transform.position + new Vector3(0.0f, Random.Range(-Area, Area), 0.0f), transform.rotation, false);
        } else {
            GameObjectPoolManager.current.CreateObject(Enemies[EToSpawn], transform.position + new Vector3(0.0f, -Area, 0.0f), transform.rotation, false);
        }
    }
}
