/*
 * Moves a runner between three lanes: W and S shift it one unit along its up axis, and `position`
 * keeps the lane between -1 and 1. Touching any trigger destroys the runner, which freezes
 * `EndlessRunnerScore`.
 */
using UnityEngine;

public class endlessRunnerControl : MonoBehaviour
{
    private Transform tf;

    private int position;

    void Start()
    {
        tf = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        // For example, in lane 1 pressing W is ignored. Because of the `else if`, at most one lane
        // change happens per frame.
        if (Input.GetKeyDown(KeyCode.W) && position != 1)
        {
            tf.position += tf.up;
            position++;
        }
        else if (Input.GetKeyDown(KeyCode.S) && position != -1)
        {
            tf.position -= tf.up;
            position--;
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        Destroy(gameObject);
    }
}
