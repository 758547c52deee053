/*
 * Moves the object from the second player's left-stick axes. An axis at full deflection (1) moves
 * it `speed` units per second along that axis.
 */
using UnityEngine;

public class Controller1 : MonoBehaviour
{
    private Vector2 moveVector;
    public float speed;
    private Transform tf;
    
    

    void Start()
    {
        tf = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        moveVector.x = Input.GetAxis("LeftJoystickX_P2") * speed;
        moveVector.y = Input.GetAxis("LeftJoystickY_P2") * speed;
        tf.position += (Vector3)moveVector * Time.deltaTime;
    }
}
