/*
 * Holds a serialized sprite array assigned in the Unity Inspector.
 */
using UnityEngine;

public class SpriteLoad : MonoBehaviour
{
    public Sprite[] sprites;
}
