/*
 * Draws the player's virus count as digit sprites each frame, turning on a second renderer as the
 * tens digit.
 */
using UnityEngine;

public class Scoreboard : MonoBehaviour
{
    public PlayerMover player;
    SpriteRenderer sRend1;
    public SpriteRenderer sRend10;
    public Sprite[] numbers;
    void Start()
    {
        sRend1 = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        sRend10.enabled = false;
        if (player.myViruses.Length <= 9)
        {
            sRend1.sprite = numbers[player.myViruses.Length];
        }
        if (player.myViruses.Length > 9)
        {
            sRend10.enabled = true;
            sRend10.sprite = numbers[1];
            // For a count of 12, the tens slot shows numbers[1] and this slot shows numbers[12 -
            // 10], which is numbers[2].
            sRend1.sprite = numbers[player.myViruses.Length - 10];
        } 
    }
}
