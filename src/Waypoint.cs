using UnityEngine;

/// <summary>
/// Marker type with no behaviour of its own.
/// </summary>
public class Waypoint : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
