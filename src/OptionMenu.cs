/*
 * Entering the trigger plays a "Beep" clip, shows the options canvas and makes the cursor visible.
 * Leaving the trigger hides both again.
 */
using UnityEngine;

public class OptionMenu : MonoBehaviour
{
    public Transform canvas;

    public void OnTriggerEnter2D()
    {
        AudioManager.audioManager.SFXPlayer
            .PlayOneShot(AudioManager.audioManager.returnSound("Beep"), AudioManager.audioManager.SFXVolume);
        canvas.gameObject.SetActive(true);
        Cursor.visible = true;
    }

    private void OnTriggerExit2D()
    {
        StopAllCoroutines();
        canvas.gameObject.SetActive(false);
        Cursor.visible = false;
    }
}
