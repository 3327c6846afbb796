/*
 * Keeps an audio clip reachable through a static instance across scene loads.
 */
using UnityEngine;

public class testbj : MonoBehaviour {
    public AudioClip ac;
	public static testbj instance;
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        instance = this;
    }
}
