/*
 * Places this object at `two` when the scene starts, then moves it to `one` once `timetochange`
 * seconds have passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class loadscreen : MonoBehaviour
{
    public Transform one;
    public Transform two;
    public int timetochange;

    private void Start()
    {
        transform.position = two.position;
    }

    private void Update()
    {
        // A new coroutine starts every frame, and each one waits `timetochange` seconds before
        // setting the position to `one`. After the first one finishes, the object stays at `one`.
        StartCoroutine(movecam(timetochange));
        
    }

    IEnumerator movecam(int time)
    {
        yield return new WaitForSeconds(time);
        transform.position = one.position;
    }
}
