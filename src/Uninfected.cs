/*
 * Replaces this object with the Infected prefab whose color matches the infector, placed at this
 * object's position and rotation.
 */
using UnityEngine;

public class Uninfected : MonoBehaviour
{
    PlayerMover player;
    public Infected redPrefab, bluePrefab, greenPrefab, yellowPrefab;
    public Transform tf;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerMover>();
        // Infect reads tf, so it must not be called before Start has run.
        tf = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Infect(Colors infector)
    {
        if (infector == Colors.Red) {
            Debug.Log("Red");
            Instantiate(redPrefab, tf.position, tf.rotation);
        } 
        else if (infector == Colors.Blue) {
            Debug.Log("Blue");
            Instantiate(bluePrefab, tf.position, tf.rotation);
        }
        else if (infector == Colors.Green) {
            Debug.Log("Green");
            Instantiate(greenPrefab, tf.position, tf.rotation);
        }
        else if (infector == Colors.Yellow) {
            Debug.Log("Yellow");
            Instantiate(yellowPrefab, tf.position, tf.rotation);
        }



        // This runs for any color, so a value that matches none of the four branches destroys the
        // object without creating a replacement.
        Destroy(gameObject);

    }
}
