/*
 * Applies the order value once at Start, either to a Canvas with overridden sorting or to the
 * sortingOrder of every Renderer found under this object.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour
{
    public int order;
    public bool isUI = true;

    void Start()
    {
        if (isUI)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
                // A GraphicRaycaster is added only when the Canvas itself was just added.
                gameObject.AddComponent<UnityEngine.UI.GraphicRaycaster>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
            Renderer[] rs = GetComponentsInChildren<Renderer>();
            foreach (Renderer r in rs)
            {
                r.sortingOrder = order;
            }
        }
    }
}
