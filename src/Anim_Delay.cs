/*
 * Plays the attached Animation after Delay seconds, then again every five seconds; holding S stops
 * it.
 */
using UnityEngine;

public class Anim_Delay : MonoBehaviour {
	
	public float Delay=5;
	private float JianGe=5;
	// Use this for initialization
	void Start () {
			InvokeRepeating("Func", Delay,JianGe);
	}
	void Update () {
		if(Input.GetKey("s"))
		{
			GetComponent<Animation>().Stop();
		}
	}
		
	void Func() {
		
		
		GetComponent<Animation>().Play();
	}
}
