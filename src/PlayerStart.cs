/*
 * Runs the intro animation before a fight by moving the player model and its shadow under an
 * animated parent. Open starts the Animator with the "start" trigger and closes the loading page
 * after half a second. RunCB and OverCB return the model and shadow to the player controller at
 * local offset (0, 0.42, 0). OverCB also resets the camera parent, stops the Animator and tells
 * the scene it is ready. PlayerController_Fight.instance must already hold its model.
 */
using UnityEngine;
using System.Collections;

public class PlayerStart : MonoBehaviour {
	[SerializeField]
	private Animator at;
	[SerializeField]
	private Transform modelParent, cameraParent;
	float t;
	Transform target, camera;
	[SerializeField]
	private GameObject lightf;
	public void Open(){
		lightf.SetActive (false);
		// Starts the background 100 units behind its start distance.
		BackGroundObj.instance.dis =BackGroundObj.instance.stardis- 100;
		t = 0;
		at.enabled = true;
		target = PlayerController_Fight.instance.PlayeModel.transform;
		target.parent = modelParent;
		target.localPosition = Vector3.zero;
		PlayerController_Fight.instance.shadow.transform.parent = modelParent;
		PlayerController_Fight.instance.shadow.transform.localPosition = new Vector3 (0, 0.42f, 0);
		at.SetTrigger ("start");
		// Turning the player object off and on again resets its components before the run
		// animation starts.
		PlayerController_Fight.instance.gameObject.SetActive (false);
		PlayerController_Fight.instance.gameObject.SetActive (true);
		PlayerController_Fight.instance.animator.SetState ((int)PlayerAnimator.ActionState.Run);
		// The player's own animator is asked to hide after 3.
		PlayerController_Fight.instance.animator.hidelater (3);
		StartCoroutine (laterHide());
	}
	/// <summary>
	/// Waits two seconds and then runs OverCB.
	/// </summary>
	IEnumerator Startlater(){
		yield return new WaitForSeconds (2.0f);
		OverCB ();
	}
	IEnumerator laterHide(){
		yield return new WaitForSeconds (0.5f);
		Fight_UI.instance.initPageClose ();
	}
	public void RunCB(){
		// Re-enabling the model restarts its animation before it returns to the player controller.
		target.gameObject.SetActive (false);
		target.gameObject.SetActive (true);
		PlayerController_Fight.instance.animator.Setidle (4);
		PlayerController_Fight.instance.PlayeModel.transform.parent =PlayerController_Fight.instance.transform;
		PlayerController_Fight.instance.shadow.transform.parent =PlayerController_Fight.instance.transform;
		PlayerController_Fight.instance.shadow.transform.localPosition = new Vector3 (0, 0.42f, 0);
		target.localPosition = Vector3.zero;
	}
	public void OverCB(){
		lightf.SetActive (true);
		PlayerController_Fight.instance.PlayeModel.transform.parent =PlayerController_Fight.instance.transform;
		PlayerController_Fight.instance.shadow.transform.parent =PlayerController_Fight.instance.transform;
		PlayerController_Fight.instance.shadow.transform.localPosition = new Vector3 (0, 0.42f, 0);
		// Puts the camera parent back at its origin before the Animator that moved it is disabled.
		cameraParent.localPosition = Vector3.zero;
		cameraParent.localRotation = Quaternion.identity;
		target.localPosition = Vector3.zero;
		at.enabled = false;
		FightScene.instance.readyOver ();
	}
}
