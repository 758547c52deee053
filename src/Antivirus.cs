/*
 * Acts as an enemy that hunts `Infected` followers first and players second, moving straight
 * toward its current goal. A goal that leaves `aggroRange` is dropped. On contact it cleanses a
 * follower and counts a kill, or it takes a player's first follower and makes a player with no
 * followers lose. Once `kills` reaches `killCap` it destroys itself, and `OnDestroy` then also
 * destroys its parent and plays a death sound.
 */
using UnityEngine;

public class Antivirus : MonoBehaviour
{
    public Infected[] viruses;
    public Transform tf;
    public float aggroRange;
    public float speed;
    public Transform goal;
    private PlayerMover[] players;
    private int kills;
    public int killCap;
    public bool isChasing;

    // Start is called before the first frame update
    void Start()
    {
        tf = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        players = FindObjectsOfType<PlayerMover>();
        
        // Destroy the object when it has reached its kill cap
        if (kills >= killCap)
        {
            Destroy(gameObject);
        }
        
        // Look for targets
        viruses = FindObjectsOfType<Infected>();
        for (int x = 0; x < viruses.Length; x++)
        {
            // `goal` is not cleared before this loop, so an earlier target stays until an in-range
            // `Infected` replaces it. When several are in range, the last one in array order wins.
            if ((viruses[x].transform.position -tf.position).magnitude < aggroRange)
            {
                goal = viruses[x].transform;
            }
        }
        // Players are scanned only while there is no goal, so an in-range virus always outranks an
        // in-range player.
        if (!goal)
        {
            for (int x = 0; x < players.Length; x++)
            {
                if ((players[x].transform.position - tf.position).magnitude < aggroRange)
                {
                    goal = players[x].transform;
                }
            }
        }

        // Deaggro when far from target
        Vector3 DIRECTION = goal ? goal.position - tf.position : Vector3.zero;
        // With no goal, `DIRECTION` is zero and this test fails. For example, with `aggroRange` 5
        // and a target 6 units away, the goal is dropped and the object does not move this frame.
        if (DIRECTION.magnitude > aggroRange)
        {
            goal = null;
            isChasing = false;
        }

        if (goal)
        {
            // Normalizing makes the step `speed` units per second at any distance from the target.
            tf.position += DIRECTION.normalized * Time.deltaTime * speed;
            isChasing = true;
        }

        if (players.Length == 0)
        {
            GameOver();
        }
    }

    // Collider functions
    public void OnCollisionEnter2D(Collision2D other)
    {
        Infected virus = other.gameObject.GetComponent<Infected>();
        if (virus)
        {
            virus.Cleanse();
            kills++;
        }
        else
        {
            PlayerMover player = other.gameObject.GetComponent<PlayerMover>();
            
            if (player)
            {
                // A player with no followers loses outright. Otherwise only the player's first
                // follower is destroyed and the player survives.
                if (player.myViruses.Length <= 0)
                {
                    player.Lose();
                }
                else
                {
                    Destroy(player.myViruses[0].gameObject);
                    AudioManager.audioManager.SFXPlayer
                        .PlayOneShot(AudioManager.audioManager.returnSound("Death"), AudioManager.audioManager.SFXVolume); 
                }
                
            }

            
            
        }
    }

    public void OnDestroy()
    {
        // Destroying the antivirus also destroys the object above it, so the antivirus is expected
        // to sit under a parent.
        Destroy(tf.parent.gameObject);
        AudioManager.audioManager.SFXPlayer
            .PlayOneShot(AudioManager.audioManager.returnSound("Death"), AudioManager.audioManager.SFXVolume);
    }
    
    
    public void GameOver()
    {
        
    }
}
