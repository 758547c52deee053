/*
 * Acts as a single shared sound hub that other scripts reach through the static `audioManager`
 * field. They ask `returnSound` for a clip by name and play it through `SFXPlayer` or
 * `musicPlayer`. `Update` pushes the volume fields into both sources every frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    public static AudioManager audioManager;
    
    public Slider SFX;
    public Slider Music;

    public AudioSource SFXPlayer;

    public AudioSource musicPlayer;

    public AudioClip music;
    
    public float SFXVolume = 1f;
    public float musicVolume = 1f;

    [System.Serializable]
    public class AudioObject
    {
        
        public string clipName;
        public AudioClip audioClip;
       

        public override string ToString()
        {
            return clipName;
        }
    }

    public AudioObject[] audioObjectArray;

    private List<AudioObject> namedAudioObjectArray = new List<AudioObject>();
    

    private void Awake()
    {
        // The first instance is kept and survives scene loads. Any later copy, for example one
        // from a reloaded scene, destroys its own object.
        if (audioManager != null)
        {
            Destroy(gameObject);
        }
        else
        {
            audioManager = this;
            
            DontDestroyOnLoad(gameObject);
        }
    }


    public AudioClip returnSound(string name)
    {
        // The list is rebuilt on each call with every entry whose name matches, and one of them is
        // picked at random. The integer `Random.Range` excludes its upper bound, so three matches
        // give an index from 0 to 2. A name with no match leaves the list empty, and the indexing
        // throws.
        namedAudioObjectArray.Clear();
        for (int x = 0; x < audioObjectArray.Length; x++)
        {
            if (audioObjectArray[x].clipName == name)
            {
                namedAudioObjectArray.Add(audioObjectArray[x]);
            }
        }

        int number = Random.Range(0, namedAudioObjectArray.Count);
        return namedAudioObjectArray[number].audioClip;
    }
    
    // Update is called once per frame
    void Update()
    {
        // Copying the values every frame means changes made to `musicVolume` or `SFXVolume` from
        // elsewhere take effect on the next frame.
        musicPlayer.volume = musicVolume;
        SFXPlayer.volume = SFXVolume;
    }
}
