using UnityEngine;

public class LightMapSet : MonoBehaviour
{
    public Renderer[] renders;
    public Vector4[] lightMapScale;

    public void Init(bool first)
    {
    }
}
