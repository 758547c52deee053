/*
 * Plays a boost sound on start, then quits the application once something stays in this trigger
 * for three seconds; leaving earlier cancels the quit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuitMenu : MonoBehaviour
{
    private void Start()
    {
        AudioManager.audioManager.SFXPlayer.PlayOneShot(AudioManager.audioManager.returnSound("Boost"), AudioManager.audioManager.SFXVolume);
    }

    public void OnTriggerEnter2D()
    {
        StartCoroutine(WaitToQuit());
    }

    private void OnTriggerExit2D()
    {
        // Stops the pending three-second countdown, so a quick pass through the trigger never
        // quits.
        StopAllCoroutines();
    }

    private IEnumerator WaitToQuit()
    {
        yield return new WaitForSeconds(3);
        AudioManager.audioManager.musicPlayer.Stop();
        AudioManager.audioManager.SFXPlayer.PlayOneShot(AudioManager.audioManager.returnSound("Beep"), AudioManager.audioManager.SFXVolume);
        Quit();
    }

    public void Quit()
    {
        Application.Quit();
    }
}
