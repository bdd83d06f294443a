/*
 * Drives one pooled enemy that sits as a child of a parent body, where the parent carries the
 * Rigidbody2D and Collider2D. OnEnable resets per-spawn state, rolls a random speed and a rare
 * gold variant, and subscribes to SpawnHandler's speed-up event; OnDisable restores the parent's
 * scale and unsubscribes. FixedUpdate moves the parent, rolls jumps and snowball throws, and on
 * death reports stats and hands the parent back to the pool after a delay. Damage is called from
 * outside and starts the hit cooldown that ColorSwap flashes during.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHandler : MonoBehaviour {
    public ScoreHandler mainObj;
    public SpawnHandler spawnHandle;

    public bool Grounded;
    public enemyType Type;

    /// <summary>
    /// Damage shrinks the parent, so the scale captured on enable is put back on disable and a
    /// reused enemy starts full size.
    /// </summary>
    Vector3 parentScale;

    public LayerMask layMask;

    private bool isGold;
    /// <summary>
    /// Inspector value of jumpchance captured once in Awake, so OnEnable can undo the gold division
    /// when the enemy is reused.
    /// </summary>
    private int jumpchanceStart;

    public GameObject Particles;
    public GameObject SnowBall;
    public Color[] Flash;
    Transform StartTransform;

    GameObject part;
    Animator anim;

    public int XPGive = 10;
    public float destroyAfter = 5.0f;
    public int HealthMax = 20;
    public int Health = 20;
    public float movespeedMax = 5.0f;
    public float movespeed = 5.0f;
    public float throwspeed = 5.0f;
    public float jumpSpeed = 5.0f;
    public int throwChance = 5;
    public int jumpchance = 15;
    public float GroundCheck = 0.5f;
    public bool canGold = true;
    public int GoldChance = 100;
    public float moveMulti = 5.0f;
    public float moveDivi = 2.0f;
    public float jumpDivi = 3.0f;
    public bool canBeHit = true;
    public float HitDelay = 1.0f;
    public bool canShoot = true;
    public bool canJump = true;
    public float ShootDelay = 5.0f;
    public float SpeedUpBy = 1.0f;

    private float Speed = 150.0f;

    private void Awake() {
        spawnHandle = GameObject.Find("SpawnEnemy").GetComponent<SpawnHandler>();
        mainObj = GameObject.Find("Main").GetComponent<ScoreHandler>();
        anim = GetComponent<Animator>();
        jumpchanceStart = jumpchance;
    }

    void OnDisable() {
        transform.parent.localScale = parentScale;
        SpawnHandler.onSpeedUp -= SpeedUp;
    }

    public void OnEnable() {
        parentScale = transform.parent.localScale;
        // Collects the children first and destroys them afterwards, clearing leftovers from an
        // earlier use such as the gold particles.
        List<GameObject> childs = new List<GameObject>();
        foreach (Transform child in transform) {
            childs.Add(child.gameObject);
        }
        childs.ForEach(child => Destroy(child));

        SpawnHandler.onSpeedUp += SpeedUp;

        // Reading the stored multiplier lets an enemy taken from the pool pick up speed-ups it
        // missed while it was inactive and unsubscribed.
        SpeedUpBy = PlayerPrefs.GetFloat("EneSpeMulti");

        if (anim) {
            anim.SetBool("Dead", false);
        } else {
            anim = GetComponent<Animator>();
            anim.SetBool("Dead", false);
        }

        Health = HealthMax;
        movespeed = movespeedMax;
        jumpchance = jumpchanceStart;
        isGold = false;
        transform.parent.gameObject.collider2D.enabled = true;
        canBeHit = true;

        // With movespeedMax 5 and moveDivi 2 this picks a speed between 5 and 7.5.
        movespeed = Random.Range(movespeed, (movespeed + (movespeed / moveDivi)));
        // With GoldChance 100, goldRNG is 0 to 99 and gold happens only on 50, about one spawn in
        // a hundred.
        int goldRNG = Random.Range(0, GoldChance);
        if (goldRNG == GoldChance / 2 && canGold) { //gold
            isGold = true;
            if (part == null) {
                part = Instantiate(Particles, transform.position, transform.rotation) as GameObject;
                part.transform.parent = transform;
            }
            movespeed = movespeed * moveMulti;
            // Integer division makes a smaller roll range, so a jumpchance of 15 divided by 3
            // becomes 5 and jumps roll one in 5 instead of one in 15.
            jumpchance = (int)(jumpchance / jumpDivi);
        }
        Speed = movespeed * SpeedUpBy;
        StartTransform = transform;

        renderer.material.color = Flash[1];
    }

    void SpeedUp(float Spe) {
        // Stores the multiplier so enemies enabled later read it in OnEnable.
        PlayerPrefs.SetFloat("EneSpeMulti", Spe);
        movespeed = movespeed * Spe;
        SpeedUpBy = Spe;
    }

    private void Update() {
        // Pins this child to the parent's origin each frame, so only the parent's physics moves
        // the enemy.
        transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
    }

    private void FixedUpdate() {
        Speed = movespeed * SpeedUpBy;
        if (Type == enemyType.Flying) {
            transform.parent.gameObject.rigidbody2D.velocity = transform.TransformDirection(new Vector3(-Speed, 0.0f, 0.0f));
        }

        if (Type == enemyType.Ground) {
            transform.parent.gameObject.rigidbody2D.velocity = transform.TransformDirection(new Vector3(-Speed, 0.0f, 0.0f));
            // Grounded when a downward ray of GroundCheck length hits something on layMask.
            Grounded = Physics2D.Raycast(transform.position, -transform.up, GroundCheck, layMask);
            if (Grounded && canJump) { //Interger Random
                // With jumpchance 15 the roll is 0 to 14 and a jump fires only on 7, once per
                // physics step on average out of 15.
                int JumpChance = Random.Range(0, jumpchance);
                if (JumpChance == (jumpchance / 2)) {
                    transform.parent.gameObject.rigidbody2D.AddForce(transform.up * jumpSpeed);
                }
            }
            // Throws only while a player snowball exists in the scene; the force is the offset to
            // it times throwspeed, so farther targets get harder throws.
            if (canShoot && GameObject.Find("SnowBall(Clone)")) {
                int TChance = Random.Range(0, throwChance);
                if (TChance == (throwChance / 2)) {
                    GameObject thrownBall = Instantiate(SnowBall, transform.position, transform.rotation) as GameObject;
                    thrownBall.rigidbody2D.AddForce((GameObject.Find("SnowBall(Clone)").transform.position - transform.position) * throwspeed);
                    // Blocks throws until Change restores canShoot after ShootDelay.
                    canShoot = false;
                    StartCoroutine(Change());
                }
            }
        }

        // The enabled collider acts as a latch, so death handling runs once; it is disabled below
        // and re-enabled in OnEnable.
        if (Health <= 0 && transform.parent.gameObject.collider2D.enabled) {
            movespeed = 0.0f;
            StopCoroutine("ColorSwap");
            renderer.material.color = Flash[1];
            GetComponent<Animator>().SetBool("Dead", true);
            transform.parent.gameObject.collider2D.enabled = false;
            ScoreSaveManager.saveManager.EShot++;

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
                Debug.Log("Achievement stuff");
                if (Type == enemyType.Flying) {
                    Social.ReportProgress("ACHIEVEMENT_ID_FLYING", 100.0, (bool successT) => {
                    });
                }

                if (Type == enemyType.Ground) {
                    Social.ReportProgress("ACHIEVEMENT_ID_GROUND", 100.0, (bool successW) => {
                    });
                }

                if (isGold) {
                    Social.ReportProgress("ACHIEVEMENT_ID_GOLD", 100.0, (bool successF) => {
                    });
                }
            }

            // After destroyAfter seconds the parent is deactivated, which triggers OnDisable for
            // the scale restore and unsubscribe.
            StartCoroutine(Pooling());
        }
        // Restarted every physics step; the coroutine loops only while canBeHit is false.
        StartCoroutine("ColorSwap");
    }

    public void Damage(int Dam) {
        Health -= Dam;
        if (Health > 0) {
            // Each hit that does not kill divides the parent's scale by 1.25, so 1 becomes 0.8 and
            // then 0.64.
            gameObject.transform.parent.localScale = gameObject.transform.parent.localScale / 1.25f;
        }
        StartCoroutine(HitCool());
    }

    IEnumerator Pooling() {
        yield return new WaitForSeconds(destroyAfter);
        GameObjectPoolManager.current.DestroyObject(gameObject.transform.parent.gameObject);
    }

    IEnumerator HitCool() {
        canBeHit = false;
        yield return new WaitForSeconds(HitDelay);
        StopCoroutine("ColorSwap");
        renderer.material.color = Flash[1];
        canBeHit = true;
    }

    /// <summary>
    /// Alternates Flash[0] and Flash[1] every 0.4 seconds during the hit cooldown, so Flash needs
    /// at least two entries.
    /// </summary>
    IEnumerator ColorSwap() {
        while (!canBeHit) {
            renderer.material.color = Flash[0];
            yield return new WaitForSeconds(0.4f);
            renderer.material.color = Flash[1];
            yield return new WaitForSeconds(0.4f);
        }
    }

    IEnumerator Change() {
        yield return new WaitForSeconds(ShootDelay);
        canShoot = true;
    }
}
