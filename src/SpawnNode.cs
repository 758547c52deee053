/*
 * Keeps up to spawnMax live copies of spawnPrefab at this object's position and rotation, adding
 * one whenever the timer passes spawnDelay.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnNode : MonoBehaviour
{
    public int spawnMax;
    public GameObject spawnPrefab;
    public List<GameObject> spawnedObjects;

    public float spawnDelay;
    private float spawnTimer;

    void Start(){
    }

    void Update(){
        if (spawnedObjects.Count < spawnMax){
            // The timer only runs while below the cap and resets after each spawn.
            spawnTimer += Time.deltaTime;
        }

            for (int x = 0; x < spawnedObjects.Count; x++){
                if (spawnedObjects[x] == null){
                    // Destroyed objects compare equal to null. The x-- re-checks the slot: for [A,
                    // null, B], removing index 1 moves B into it, and B is checked next.
                    spawnedObjects.RemoveAt(x--);
                }
            }

        if (spawnTimer > spawnDelay && spawnedObjects.Count < spawnMax){
            Spawn(spawnPrefab);
            spawnTimer = 0;
        }
    }



    public void Spawn(GameObject obj){
        spawnedObjects.Add(Instantiate(obj, transform.position, transform.rotation));
    }
}
