/*
 * Makes a floor tile that a player claims by entering its trigger. The tile takes that player's
 * sprite and color and is reparented under the player's `FloorManager`, which counts owned tiles
 * by its children. The tile's position is pinned to where it started.
 */
using UnityEngine;

public class ColorChangingFloors : MonoBehaviour
{
    public Sprite redTile;
    public Sprite blueTile;
    public Sprite greenTile;
    public Sprite yellowTile;
    
    private SpriteRenderer sRend;

    public bool colorChanged;

    private Vector3 location;

    public Colors myColor = Colors.White;

    // Start is called before the first frame update
    void Start()
    {
        sRend = GetComponent<SpriteRenderer>();
        location = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Resetting to the stored start position every frame stops reparenting or physics from
        // ever moving the tile.
        transform.position = location;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        PlayerMover p = other.GetComponent<PlayerMover>();
        if (p)
        {
            colorChanged = true;
            // Moving the tile under the new owner's `FloorManager` removes it from the previous
            // owner's child count. This needs `tilesOwned` to be set on the player.
            transform.SetParent(p.tilesOwned.gameObject.transform);

        // A player color outside these four still reparents the tile but leaves its sprite and
        // `myColor` unchanged.
        if(p.myColor == Colors.Red) {
            sRend.sprite = redTile;
            myColor = Colors.Red;
        }
        if (p.myColor == Colors.Blue)
        {
            sRend.sprite = blueTile;
            myColor = Colors.Blue;
        }

        if (p.myColor == Colors.Green)
        {
            sRend.sprite = greenTile;
            myColor = Colors.Green;

        }

        if (p.myColor == Colors.Yellow)
        {
            sRend.sprite = yellowTile;
            myColor = Colors.Yellow;
        }
        }
    }
}
