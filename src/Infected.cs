/*
 * Makes a follower virus that belongs to the player of the same color and is parented under it,
 * which is how `PlayerMover` counts its followers. Each frame it picks an in-range `Uninfected`,
 * or a virus of another color, as its goal; otherwise it returns to its player. It moves toward a
 * target, or toward its player until within `stopDistance`. It dies when farther than
 * `maxDistance` from its player. Collisions infect `Uninfected` and destroy both viruses when the
 * colors differ.
 */
using UnityEngine;

public class Infected : MonoBehaviour
{
    public SpriteRenderer sRend;

    public PlayerMover player;
    
    public PlayerMover[] allPlayers;

    private Transform tf;
    public float speed;

    public Transform goal;
    
    public Uninfected[] nonbelievers;
    public float aggroRange;
    
    private bool kamikaze;
    private Vector3 deathDirection;
    
    public float stopDistance;

    public bool attacking;

    private Rigidbody2D rb;

    public Colors myColor;

    public float maxDistance;


    public Infected[] enemies;
    
    
    // Start is called before the first frame update
    void Start()
    {
        allPlayers = FindObjectsOfType<PlayerMover>();
        
        sRend = GetComponent<SpriteRenderer>();
        tf = GetComponent<Transform>();
        rb = GetComponent<Rigidbody2D>();

        // Set who the player is on prefab to the corresponding color
        for (int x = 0; x < allPlayers.Length; x++)
        {
            // If several players share the color, the last one wins. If none matches, `player`
            // stays null and the `SetParent` call below throws.
            if (myColor == allPlayers[x].myColor)
            {
                player = allPlayers[x];
            }
        }
        // Passing true keeps the current world position. The parenting is what makes the virus
        // appear in the player's `GetComponentsInChildren`.
        tf.SetParent(player.transform, true);
    }

    // Update is called once per frame
    void Update()
    {
        // Ignoring collisions with its own player lets the virus crowd around the player without
        // being pushed.
        Physics2D.IgnoreCollision(player.GetComponent<Collider2D>(), GetComponent<Collider2D>());
        
        // Check distance from player
        // If too far away destroy
        if ((player.transform.position - tf.position).magnitude > maxDistance)
        {
            // `Destroy` takes effect at the end of the frame, so the rest of this `Update` still
            // runs.
            Destroy(gameObject);
            AudioManager.audioManager.SFXPlayer
                .PlayOneShot(AudioManager.audioManager.returnSound("Death"), AudioManager.audioManager.SFXVolume);
        }

        // Check if I'm dead
        if(kamikaze) {
            // Once `Kamikaze` has been called, the virus keeps flying along `deathDirection` every
            // frame and skips all targeting.
            Kamikaze(deathDirection);
            return;
        }
        
        // Look for targets
        nonbelievers = FindObjectsOfType<Uninfected>();
        for (int x = 0; x < nonbelievers.Length; x++)
        {
            // `goal` persists between frames and changes only when a new target is found in range
            // or it is reset to the player.
            if ((nonbelievers[x].transform.position - tf.position).magnitude < aggroRange)
            {
                goal = nonbelievers[x].transform;
            }
        }
        enemies = FindObjectsOfType<Infected>();
        for (int x = 0; x < enemies.Length; x++)
        {
            // This loop runs after the `Uninfected` scan, so a rival-colored virus in range
            // overrides an uninfected target. Same-colored viruses, including this one, are
            // excluded.
            if ((enemies[x].transform.position - tf.position).magnitude < aggroRange && myColor != enemies[x].myColor)
            {
                goal = enemies[x].transform;
            }
        }
        
        // A goal that has been destroyed compares as false here, so the virus falls back to its
        // player.
        if (!goal)
        {
            goal = player.transform;
        }
        
        
        // Track with goal variable
        Vector3 DIRECTION = goal.position - tf.position;
        // `DIRECTION` was computed before this reset, so on this frame the virus still steps
        // toward the dropped target. It heads for the player only from the next frame.
        if (DIRECTION.magnitude > aggroRange)
        {
            goal = player.transform;
        }
        
        // Toward a target it always moves. Toward its player it moves only when farther than
        // `stopDistance`; for example, with `stopDistance` 1 and the player 0.8 away, it stays
        // put.
        if (goal != player.transform || DIRECTION.magnitude > stopDistance)
        {
            tf.position += DIRECTION.normalized * Time.deltaTime * speed; 
        }

        if (goal == player.transform)
        {
            attacking = false;
        }
        else attacking = true;

    }

    // This function destroys itself
    public void Cleanse()
    {
        Destroy(gameObject);
        AudioManager.audioManager.SFXPlayer
            .PlayOneShot(AudioManager.audioManager.returnSound("Death"), AudioManager.audioManager.SFXVolume);
    }

    // This function sends it in a direction, and until destroyed makes its directional phase repeatedly
    public void Kamikaze(Vector3 direction)
    {
        Debug.Log("FDSA");
        deathDirection = direction;
        kamikaze = true;
        // A virus sent this way travels at three times its normal speed.
        tf.position += deathDirection * Time.deltaTime * speed * 3;
    }

    // Infects those who have not consented to their algorithmic normalization
    public void OnCollisionEnter2D(Collision2D other)
    {
        // Infect Uninfected on collision
        Uninfected nonBeliever = other.gameObject.GetComponent<Uninfected>();
        Infected evilVirus = other.gameObject.GetComponent<Infected>();
        if (nonBeliever)
        {
            nonBeliever.Infect(myColor);
        }
        // A rival-colored virus costs both sides: each one is destroyed.
        if (evilVirus && evilVirus.myColor != myColor)
        {
            Destroy(evilVirus.gameObject);
            Destroy(gameObject);
            AudioManager.audioManager.SFXPlayer
                .PlayOneShot(AudioManager.audioManager.returnSound("Death"), AudioManager.audioManager.SFXVolume);
        }
    }

    public void OnCollisionExit2D()
    {
        // Zeroing the velocity after contact stops collision impulses from leaving the virus
        // drifting.
        rb.velocity = Vector3.zero;
    }
}
