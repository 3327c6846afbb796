using UnityEngine;

public class UIDepth : MonoBehaviour
{
    public int order;
    public bool isUI = true;

    void Start()
    {
        if (isUI)
        {
            Canvas component = GetComponent<Canvas>();
            if (component == null)
            {
                component = gameObject.AddComponent<Canvas>();
                gameObject.AddComponent<UnityEngine.UI.GraphicRaycaster>();
            }
            // overrideSorting lets this canvas use its own order instead of the parent's.
            component.overrideSorting = true;
            component.sortingOrder = order;
        }
        else
        {
            // Objects outside the UI set the order on every Renderer underneath them.
            Renderer[] rs = GetComponentsInChildren<Renderer>();
            foreach (Renderer r in rs)
            {
                r.sortingOrder = order;
            }
        }
    }
}
