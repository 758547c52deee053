/*
 * Declares five named colors; their order fixes underlying values 0 to 4.
 */
using UnityEngine;

public enum Colors
{
    Red, Green, Blue, Yellow, White
}
