/*
 * Plays a "Boost" clip when the scene starts. Entering its trigger stops the music, plays a "Beep"
 * clip, and activates the objects that hold the two assigned colliders.
 */
using UnityEngine;

public class MultiPlayer : MonoBehaviour
{
    public BoxCollider2D collide;
    public BoxCollider2D collide2;

    void Start()
    {
        AudioManager.audioManager.SFXPlayer
            .PlayOneShot(AudioManager.audioManager.returnSound("Boost"), AudioManager.audioManager.SFXVolume);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("I'm Working");
        MultiPlay();
    }

    private void MultiPlay()
    {
        AudioManager.audioManager.musicPlayer.Stop();
        AudioManager.audioManager.SFXPlayer
            .PlayOneShot(AudioManager.audioManager.returnSound("Beep"), AudioManager.audioManager.SFXVolume);
        Debug.Log("Hey");
        // Activating these objects enables their colliders, which are presumably kept inactive in
        // the scene until this trigger fires.
        collide.gameObject.SetActive(true);
        collide2.gameObject.SetActive(true);
    }
}
