/*
 * Holds a list of renderers assigned in the inspector; defines no behavior.
 */
using UnityEngine;

public class MaterialScript : MonoBehaviour 
{
    public Renderer[] renders;
}
