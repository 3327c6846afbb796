using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a string set in the Inspector; Start does nothing.
/// </summary>
internal class FontFormat : MonoBehaviour {

	// Use this for initialization
	public string s;
	void Start () {
	}
}
