using UnityEngine;
using UnityEngine.UI;

public class MusicSetter : MonoBehaviour
{
    public Slider musicVolume;
    void Start()
    {
        musicVolume = GetComponent<Slider>();
    }

    // Update is called once per frame
    void Update()
    {
       // The slider value is copied every frame, so the shared volume follows it across scenes.
       AudioManager.audioManager.musicVolume = musicVolume.value;
    }
}
