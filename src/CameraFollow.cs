/*
 * Keeps the camera at `offset` from the player whose color matches `myColor`. While no such player
 * is assigned, it searches the scene every frame. When no players remain at all, it shows the
 * game-over screen and plays a sound.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private PlayerMover[] players;
    public PlayerMover player;
    private Transform tf;
    public Vector3 offset;

    public Colors myColor;

    public GameObject gameOverScreen;

    void Start()
    {
        tf = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        // A destroyed player compares as false here, so the camera goes back to searching after
        // its player dies.
        if (!player)
        {
            players = FindObjectsOfType<PlayerMover>();
            // With no players left, GameOver runs once, while its screen is still hidden.
            if (players.Length == 0 && !gameOverScreen.activeSelf)
            {
                GameOver();
            }
            for (int x = 0; x < players.Length; x++)
            {
                // If several players share the color, the last one found is followed.
                if (players[x].myColor == myColor)
                {
                    player = players[x];
                }
            }
        }
        
        
        if (player)
        {
            // For example, an `offset` of (0, 0, -10) keeps the camera directly over the player,
            // 10 units back on z.
            tf.position = player.transform.position + offset;

        }
        
        
    }

    public void GameOver()
    {
        gameOverScreen.gameObject.SetActive(true);
        AudioManager.audioManager.SFXPlayer.PlayOneShot(AudioManager.audioManager.returnSound("GameOver"), AudioManager.audioManager.SFXVolume);
    }
}
