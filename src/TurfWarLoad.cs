/*
 * Staying inside a 2D trigger for 3 seconds loads the "TurfWar" scene, and leaving earlier cancels
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TurfWarLoad : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerEnter2D()
    {
        StartCoroutine(GoToTurfWar());
    }

    void OnTriggerExit2D()
    {
        StopAllCoroutines();
    }

    void War(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    IEnumerator GoToTurfWar()
    {
        yield return new WaitForSeconds(3);
        War("TurfWar");
    }
}
