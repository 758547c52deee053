using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class TrojanSpawner : MonoBehaviour
{
    public GameObject trojan;
    GameObject spawnPoint;
    bool counting;
    public float trojanSpawnTimer = 10f;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Only in the "MyDocuments 1" scene does this object move to the spawn point and start the
        // countdown, once.
        if(SceneManager.GetActiveScene().name == "MyDocuments 1" && !counting)
        {
            counting = true;
            spawnPoint = GameObject.Find("TrojanSpaqwnpoint");
            transform.position = spawnPoint.transform.position;
            StartCoroutine(TrojanSpawnCountdown(trojanSpawnTimer));
        }
    }

    /// <summary>
    /// The trojan is an existing object enabled here, not instantiated, and placed at this
    /// spawner's position.
    /// </summary>
    IEnumerator TrojanSpawnCountdown(float timer)
    {
        yield return new WaitForSeconds(timer);
        Debug.Log("horsie");
        trojan.SetActive(true);
        trojan.transform.position = transform.position;
    }
}
