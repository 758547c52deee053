/*
 * Loads the "MyDocuments 1" scene after something has stayed inside this trigger for three
 * seconds. Leaving the trigger before then cancels the load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DocumentLoad : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter2D()
    {
        StartCoroutine(GoToDocuments());
    }

    private void OnTriggerExit2D()
    {
        // Stopping the coroutines cancels any pending wait, so the scene does not load.
        StopAllCoroutines();
    }

    void Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        
    }

    IEnumerator GoToDocuments()
    {
        
        yield return new WaitForSeconds(3);
        Load("MyDocuments 1");
    }
}
