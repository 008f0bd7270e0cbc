/*
 * Holds one store character's display name, availability flag and price.
 */
using UnityEngine;

public class CharacterScript : MonoBehaviour
{
    public new string name;
    public bool isReleased;
    public int price;
}
