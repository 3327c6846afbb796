using UnityEngine;

public class MC_AutoRotate : MonoBehaviour {

    public Vector3 rotation;

	// Update is called once per frame
	void Update () {
        // Multiplying by deltaTime turns rotation into a per-second rate, so the spin speed does
        // not depend on frame rate.
        this.transform.Rotate(rotation * Time.deltaTime ) ;
	}
}
