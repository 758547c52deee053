/*
 * Acts as a projectile that `PlayerMover` spawns and aims with `Attack`. It moves along the stored
 * direction every frame and removes itself after `deathTimer` seconds. When its trigger touches an
 * `Antivirus`, it destroys that antivirus and itself.
 */
using UnityEngine;

public class Kamikaze : MonoBehaviour
{
    private Transform tf;
    private Vector3 deathDirection;
    public float speed;
    public float deathTimer = 5;
    
    void Awake()
    {
        tf = GetComponent<Transform>();
        // `Awake` runs inside `Instantiate`, so the lifetime uses the prefab's `deathTimer` (5 by
        // default) before any later change.
        Destroy(gameObject, deathTimer);
    }

    // Update is called once per frame
    void Update()
    {
        // Until `Attack` is called, `deathDirection` is zero and the projectile stays still. After
        // that, `Update` keeps reapplying the stored direction.
        Attack(deathDirection);
    }

    public void Attack(Vector3 direction)
    {
        deathDirection = direction;
        // The caller passes a unit axis, so the projectile moves `speed` units per second. Each
        // call to `Attack` also moves it one step straight away.
        tf.position += deathDirection * Time.deltaTime * speed;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        Antivirus av = other.gameObject.GetComponent<Antivirus>();
        if (av)
        {
            // Destroying the antivirus runs its `OnDestroy`, which also removes that antivirus's
            // parent.
            Destroy(av.gameObject);
            Destroy(gameObject);
        }
    }
}
