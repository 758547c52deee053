/*
 * Plays the "Boost" sound and hides the cursor when the scene starts. Entering any 2D trigger on
 * this object starts a 3-second wait, and leaving it cancels the wait. If the wait finishes, the
 * music stops, "Beep" plays and the "Program_Files" scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SinglePlayer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        AudioManager.audioManager.SFXPlayer.PlayOneShot(AudioManager.audioManager.returnSound("Boost"), AudioManager.audioManager.SFXVolume);
        Cursor.visible = false;
}

    void OnTriggerEnter2D()
    {
        StartCoroutine(WaitToLoad());
    }

    void OnTriggerExit2D()
    {
        // StopAllCoroutines cancels every coroutine on this behaviour, so leaving early drops the
        // pending load.
        StopAllCoroutines();
    }

    void Play(string sceneName)
    {
        AudioManager.audioManager.musicPlayer.Stop();
        AudioManager.audioManager.SFXPlayer.PlayOneShot(AudioManager.audioManager.returnSound("Beep"), AudioManager.audioManager.SFXVolume);
        SceneManager.LoadScene(sceneName);
    }

    IEnumerator WaitToLoad()
    {
        yield return new WaitForSeconds(3);
        Play("Program_Files");
    }
}
