/*
 * Plays a randomly chosen "WakaWaka" clip once through the music source, at music volume, when the
 * scene starts.
 */
using UnityEngine;

public class PacManGame : MonoBehaviour
{
    public ColorChangingFloors[] tiles;
    
    void Start()
    {
        AudioManager.audioManager.musicPlayer.PlayOneShot(AudioManager.audioManager.returnSound("WakaWaka"), AudioManager.audioManager.musicVolume);
    }
}
