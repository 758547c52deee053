/*
 * Drives a player character with configurable movement keys. Its `Infected` children act as a
 * spendable resource for boosts, explosions and shots, and colliding with an `Uninfected` infects
 * it in the player's color. Each frame it finds the `FloorManager` of its own color, which
 * `ColorChangingFloors` reparents claimed tiles under, and another `PlayerMover` to hold as
 * `enemyPlayer`. `Antivirus` calls `Lose` on this player or destroys its followers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PlayerMover : MonoBehaviour
{
    /// <summary>
    /// Records the last movement key pressed, and shots are aimed along it.
    /// </summary>
    private enum Direction
    {
        left,
        right,
        up,
        down
    }

    [Header("Key Bindings")]
    public KeyCode upKey = KeyCode.W;
    public KeyCode downKey = KeyCode.S;
    public KeyCode leftKey = KeyCode.A;
    public KeyCode rightKey = KeyCode.D;
    public KeyCode shootButton = KeyCode.Space;

    private Vector3 startLocation;

    private Transform tf;
    public float boostedSpeed;
    public float baseSpeed;
    public float speed;

    public Infected[] myViruses;

    public Infected[] viruses;
    /// <summary>
    /// Before any movement key is pressed this holds the enum's first value, so an early shot goes
    /// left.
    /// </summary>
    private Direction shotDirection;

    public GameObject kamikazePrefab;

    /// <summary>
    /// The minimum number of followers needed before the boost key does anything.
    /// </summary>
    public int boostRequirement;
    private float boostTimer;
    public float boostLength;

    public float boostCooldown;
    private float boostCooldownTimer;
    
    public int explosionRequirement;
    public float explosionCooldown;
    private float explosionCooldownTimer;

    private Rigidbody2D rb;

    public Colors myColor;

    public Animator animWalk;

    public int maxViruses;

    public GameObject enemyPlayer;
    public GameObject enemyPrefab;
    public float respawnTime = 5f;

    public PlayerMover[] otherPlayers;
    
    private Vector3 spawnLocation;
    
    public FloorManager tilesOwned;

    public bool P1;
    public bool P2;
    public bool P3;
    public bool P4;

    private bool running;

    void Start()
    {
        tf = GetComponent<Transform>();
        startLocation = tf.position;

        rb = GetComponent<Rigidbody2D>();

        tf.position = startLocation;
    }

    // Update is called once per frame
    void Update()
    {
        // The search repeats every frame until a manager is found. If several managers share the
        // color, the last one found is used.
        if (!tilesOwned)
        {
            Debug.Log("ASF");
            FloorManager[] fms = FindObjectsOfType<FloorManager>();
            for (int x = 0; x < fms.Length; x++)
            {
                if (fms[x].myColor == myColor)
                {
                    tilesOwned = fms[x];
                }
            }
        }
        
        // The list includes this player, which the loop below skips. When there are several other
        // players, the last non-self one becomes `enemyPlayer`.
        otherPlayers = FindObjectsOfType<PlayerMover>();
        
        // Find other players to set as enemies
        for (int x = 0; x < otherPlayers.Length; x++)
        {
            if (otherPlayers[x].gameObject != gameObject)
            {
                enemyPlayer = otherPlayers[x].gameObject;
            }
        }

        // `SpawnEnemy` sets `running` before its first yield, so it is already true on the next
        // frame. That stops a second coroutine from starting while the first one waits.
        if (!enemyPlayer && !running)
        {
            StartCoroutine(SpawnEnemy());
            spawnLocation = tf.position;
        }
        
        // The timers keep counting below zero, so the checks below use `<= 0`.
        boostTimer -= Time.deltaTime;
        boostCooldownTimer -= Time.deltaTime;
        explosionCooldownTimer -= Time.deltaTime;
        
        
        // Followers are read fresh each frame in hierarchy order. Objects destroyed this frame
        // stay in the array until the frame ends.
        myViruses = GetComponentsInChildren<Infected>();


        // Boost function
        if (myViruses.Length >= boostRequirement && Input.GetKeyDown(KeyCode.LeftShift) && boostCooldownTimer <= 0)
        {
            speed = boostedSpeed;
            boostTimer = boostLength;
            boostCooldownTimer = boostCooldown;
            
            DeleteVirus(2);
            AudioManager.audioManager.SFXPlayer
                .PlayOneShot(AudioManager.audioManager.returnSound("Boost"), AudioManager.audioManager.SFXVolume);
        }
        // `boostTimer` starts at 0, so this also sets the starting speed to `baseSpeed` on the
        // first frame.
        if (boostTimer <= 0)
        {
            speed = baseSpeed;
        }
        //End Boost function

        
        // Explosion function
        if (myViruses.Length >= explosionRequirement && Input.GetKeyDown(KeyCode.E) && explosionCooldownTimer <= 0)
        {
            // The explosion uses the E key and spends the first three followers, so it needs at
            // least three.
            explosionCooldownTimer = explosionCooldown;
            
            DeleteVirus(3);
        }
        

        // Destroys the first virus once more than maxViruses
        if (myViruses.Length > maxViruses)
        {
            // Only one follower is removed per frame, so an excess of several clears over several
            // frames.
            Destroy(myViruses[0].gameObject);
            AudioManager.audioManager.SFXPlayer
                .PlayOneShot(AudioManager.audioManager.returnSound("Death"), AudioManager.audioManager.SFXVolume);
        }
        
        
        // base movment functions
        animWalk.SetBool("Moving", false);
        // Each key is checked on its own, so held keys combine into diagonal movement. The last
        // matching check sets the aim, giving the order right, then down, then left, then up;
        // holding W and D aims right.
        if (Input.GetKey(upKey))
        {
            tf.position += tf.up * Time.deltaTime * speed;
            shotDirection = Direction.up;
            animWalk.SetBool("Moving", true);
        }
        if (Input.GetKey(leftKey))
        {
            tf.position -= tf.right * Time.deltaTime * speed;
            shotDirection = Direction.left;
            animWalk.SetBool("Moving", true);
        }
        if (Input.GetKey(downKey))
        {
            tf.position -= tf.up * Time.deltaTime * speed;
            shotDirection = Direction.down;
            animWalk.SetBool("Moving", true);
        }
        if (Input.GetKey(rightKey))
        {
            tf.position += tf.right * Time.deltaTime * speed;
            shotDirection = Direction.right;
            animWalk.SetBool("Moving", true);
        }


        // Shooting functionS
        if (Input.GetKeyDown(shootButton) && myViruses.Length > 0)
        {
            // Each shot spends the newest follower, so none is fired without one.
            Destroy(myViruses[myViruses.Length - 1].gameObject);
            
            // The projectile's `Awake` has already run inside `Instantiate`, so `Attack` can set
            // its direction straight away, and it moves its first step this frame.
            GameObject bullet = Instantiate(kamikazePrefab, tf.position, tf.rotation);
            Kamikaze attack = bullet.GetComponent<Kamikaze>();

            switch (shotDirection)
            {
                    case Direction.down:
                        attack.Attack(-tf.up);
                        break;
                    case Direction.left:
                        attack.Attack(-tf.right);
                        break;
                    case Direction.right:
                        attack.Attack(tf.right);
                        break;
                    case Direction.up:
                        attack.Attack(tf.up);
                        break;
                    
            }   
            AudioManager.audioManager.SFXPlayer
                .PlayOneShot(AudioManager.audioManager.returnSound("Attack"), AudioManager.audioManager.SFXVolume);
        }
    }

    
    
    public void OnCollisionEnter2D(Collision2D other)
    {
        // Infection function
        Uninfected uninfected = other.gameObject.GetComponent<Uninfected>();
        if (uninfected)
        {
            // The infection takes this player's color.
            uninfected.Infect(myColor);
            
            
        }
    }

    public void OnCollisionExit2D()
    {
        // Zeroing the velocity when contact ends stops collision impulses from leaving the player
        // sliding.
        rb.velocity = Vector3.zero;
    }

    /// <summary>
    /// Destroys the first `numToDelete` entries of this frame's `myViruses` and plays a death sound
    /// for each. There must be at least that many followers, or the indexing throws.
    /// </summary>
    public void DeleteVirus(int numToDelete)
    {
        for (int x = 0; x < numToDelete; x++)
        {
            Destroy(myViruses[x].gameObject);
            AudioManager.audioManager.SFXPlayer
                .PlayOneShot(AudioManager.audioManager.returnSound("Death"), AudioManager.audioManager.SFXVolume);
        }
    }

    public void Lose()
    {
        
        // Once the last player is destroyed, `CameraFollow` finds none remaining and shows the
        // game-over screen.
        Destroy(gameObject);
        AudioManager.audioManager.SFXPlayer
            .PlayOneShot(AudioManager.audioManager.returnSound("Death"), AudioManager.audioManager.SFXVolume);
    }

    /// <summary>
    /// Holds `running` true for `respawnTime` seconds, then clears it and resets `spawnLocation` to
    /// zero.
    /// </summary>
    IEnumerator SpawnEnemy()
    {
        
        running = true;
        yield return new WaitForSeconds(respawnTime);
        running = false;
        spawnLocation = Vector3.zero;
        
    }
}
