/*
 * Rotates the player model horizontally when a drag happens in a screen area around the model.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RoleMove : MonoBehaviour,IDragHandler {
    [SerializeField]
    Transform modelParent;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 pos = Camera.main.WorldToScreenPoint(modelParent.position);
        // The box runs 100 pixels either side of the model and from 20 below to 200 above it. With
        // the model at (500, 300), drags within x 400 to 600 and y 280 to 500 count. Dragging
        // right by 10 passes -10.
        if (eventData.position.x >= pos.x - 100 && eventData.position.y <= pos.y + 200 && eventData.position.y >= pos.y - 20 && eventData.position.x <= pos.x + 100)
           
            PlayerChild.instance.ModelRotation( - eventData.delta.x);

    }
}
