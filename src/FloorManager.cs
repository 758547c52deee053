/*
 * Keeps one manager per color, with the tiles it owns as its children. The white manager holds the
 * unclaimed tiles. Once it has none left, it compares the red and blue tile counts a single time
 * and shows the winner's screen.
 */
using UnityEngine;

public class FloorManager : MonoBehaviour
{
    public ColorChangingFloors[] floorPieces;
    public Colors myColor;

    public FloorManager redTeam;
    public FloorManager blueTeam;
    
    public GameObject blueWin;
    public GameObject redWin;

    private bool gameOver;
    
    void Start()
    {
        // `Update` replaces this scene-wide list with the manager's own children every frame, so
        // the list built here does not last.
        floorPieces = FindObjectsOfType<ColorChangingFloors>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only tiles parented under this manager count as owned.
        floorPieces = GetComponentsInChildren<ColorChangingFloors>();

        if (myColor == Colors.White)
        {
            // The `gameOver` flag makes the result run once even though the empty count stays true
            // every frame afterward.
            if (floorPieces.Length == 0 && !gameOver)
            {
                // The team managers may not have updated yet this frame, so their tiles are counted now.
                redTeam.floorPieces = redTeam.GetComponentsInChildren<ColorChangingFloors>();
                blueTeam.floorPieces = blueTeam.GetComponentsInChildren<ColorChangingFloors>();
                // The comparisons are strict, so equal counts show neither win screen and only log
                // a message.
                if (redTeam.floorPieces.Length > blueTeam.floorPieces.Length)
                {
                    redWin.SetActive(true);
                    AudioManager.audioManager.SFXPlayer
                        .PlayOneShot(AudioManager.audioManager.returnSound("Victory"), AudioManager.audioManager.SFXVolume);
                    Debug.Log("Red Team Wins");
                }

                if (blueTeam.floorPieces.Length > redTeam.floorPieces.Length)
                {
                    blueWin.SetActive(true);
                    Debug.Log("Blue Team Wins");
                    AudioManager.audioManager.SFXPlayer
                        .PlayOneShot(AudioManager.audioManager.returnSound("Victory"), AudioManager.audioManager.SFXVolume);
                }

                if (redTeam.floorPieces.Length == blueTeam.floorPieces.Length)
                {
                    Debug.Log("HOW THE HELL DID YOU TIE!!!");
                }

                gameOver = true;
            }
        }
        
        
    }
}
