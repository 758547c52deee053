/*
 * Provides UI handlers: `PlayButton` plays the assigned particle system, `QuitButton` closes the
 * application, and `StopParticles` stops whichever system the caller passes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class MenuFunctions : MonoBehaviour
{
    public ParticleSystem playButton;
    private bool withChildren = true;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayButton()
    {
       playButton.Play();
    }
    public void QuitButton()
    {
        Application.Quit();
    }

    public void StopParticles(ParticleSystem ps)
    {
        // `withChildren` is always true, so child systems also stop, and their already emitted
        // particles are cleared at once.
        ps.Stop(withChildren, ParticleSystemStopBehavior.StopEmittingAndClear);
    }
}
