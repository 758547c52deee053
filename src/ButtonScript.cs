/*
 * Plays a randomly chosen "Beep" clip once through the shared sound-effect source whenever the
 * button handler is invoked.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour
{
    public GameObject TestMenu;
    public void BeepButton()
    {
        AudioManager.audioManager.SFXPlayer.PlayOneShot(AudioManager.audioManager.returnSound("Beep"), AudioManager.audioManager.SFXVolume);
    }
}
