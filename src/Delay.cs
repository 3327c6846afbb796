/*
 * Hides its GameObject on start and schedules DelayFunc to reactivate it after delayTime seconds.
 */
using UnityEngine;

public class Delay : MonoBehaviour {
	public float delayTime=1;
	void Start () {
		gameObject.SetActive(false);
		Invoke("DelayFunc", delayTime);
	}
	void DelayFunc() {
		gameObject.SetActive(true);
	}
}
