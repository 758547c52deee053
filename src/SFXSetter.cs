using UnityEngine;
using UnityEngine.UI;

public class SFXSetter : MonoBehaviour
{
    public Slider SFXVolume;
    // Start is called before the first frame update
    void Start()
    {
        SFXVolume = GetComponent<Slider>();
    }

    // Update is called once per frame
    void Update()
    {
        // Copied every frame so AudioManager always holds the slider's current value.
        AudioManager.audioManager.SFXVolume = SFXVolume.value;
    }
}
