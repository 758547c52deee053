using UnityEngine;

public class MenuMusic : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // PlayOneShot plays the clip once at music volume and does not loop it.
        AudioManager.audioManager.musicPlayer
            .PlayOneShot(AudioManager.audioManager.returnSound("Music"), AudioManager.audioManager.musicVolume);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
