/*
 * Spawns `objToSpawn` at this transform with a one-in-sixty chance each frame (integer range 0 to
 * 59). At 60 frames per second that averages about one spawn per second.
 */
using UnityEngine;

public class EndlessRunnerSpawn : MonoBehaviour
{
    private Transform tf;
    public GameObject objToSpawn;
    void Start()
    {
        tf = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        int random = Random.Range(0, 60);
        if (random == 0)
        {
            Instantiate(objToSpawn, tf.position, tf.rotation);    
        }
    }
}
