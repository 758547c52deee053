/*
 * Slides along its negative right axis at a random speed between 2 and 10 units per second, and
 * removes itself after five seconds.
 */
using UnityEngine;

public class EndlessRunnerEnemy : MonoBehaviour
{
    private Transform tf;
    private float speed;

    void Start()
    {
        tf = GetComponent<Transform>();
        Destroy(gameObject, 5f);
        speed = Random.Range(2f, 10f);
    }

    // Update is called once per frame
    void Update()
    {
        tf.position -= tf.right * Time.deltaTime * speed;
    }
}
