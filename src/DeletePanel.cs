using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Closes the panel on a tap outside a fixed screen rectangle; drag releases are ignored.
/// </summary>
public class DeletePanel : MonoBehaviour, IPointerClickHandler {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		if (eventData.dragging) {
			return;
		}
		// Screen-pixel bounds, so the area does not scale with resolution.
		if (eventData.position.x < 485 && eventData.position.x > 59 && eventData.position.y < 563 && eventData.position.y > 254) {

		} else {
			gameObject.SetActive(false);			
		}
	}
}
