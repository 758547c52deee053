/*
 * Extends `OnTrigger` so that entering the trigger plays two particle systems through one
 * multicast delegate built in `Start`. Leaving the trigger stops both systems and clears their
 * particles.
 */
using UnityEngine;


public class OnTriggerOverride : OnTrigger

{
    delegate void PlayParticles();
    private PlayParticles playParticles;
    
    public ParticleSystem ones;
    public ParticleSystem zeroes;

    private bool withChildren = true;
    
    
    private void Start()
    {
        // With both methods added, one invocation plays `ones` and then `zeroes`, in that order.
        // If the trigger fires before `Start` has run, the delegate is still null and the call
        // throws.
        playParticles += Ones;
        playParticles += Zeroes;
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public override void OnTriggerEnter2D()
    {
        base.OnTriggerEnter2D();
        playParticles();
        
        
    }

    public override void OnTriggerExit2D()
    {
        base.OnTriggerExit2D();
        // Stopping with `StopEmittingAndClear` and children included makes the particles vanish
        // immediately rather than fade out.
        ones.Stop(withChildren, ParticleSystemStopBehavior.StopEmittingAndClear);
        zeroes.Stop(withChildren, ParticleSystemStopBehavior.StopEmittingAndClear);
    }

    public void Ones()
    {
        
        ones.Play();
    }

    public void Zeroes()
    {
        zeroes.Play();

    }
}
