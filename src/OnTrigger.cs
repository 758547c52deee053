using UnityEngine;

public class OnTrigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Empty virtual handlers for subclasses to override. Unity accepts these parameterless forms.
    /// </summary>
    public virtual void OnTriggerEnter2D()
    {

    }

    public virtual void OnTriggerExit2D()
    {
    }
}
