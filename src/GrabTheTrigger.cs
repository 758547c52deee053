using UnityEngine;
using UnityEngine.SceneManagement;

public class GrabTheTrigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Any 2D trigger contact loads the named scene, because the other collider is never checked.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        Transition();
    }

    private void Transition()
    {
        SceneManager.LoadScene("Tro-Jan");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
