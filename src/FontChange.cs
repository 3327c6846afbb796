/*
 * At Start, sets this object's Text font, if there is one, to the Resources font "Font/zh_cn".
 */
using UnityEngine;
using UnityEngine.UI;

public class FontChange : MonoBehaviour {

    void Start()
    {
        Text text = this.GetComponent<Text>();
        if (text)
            text.font =  Resources.Load<Font>("Font/zh_cn"); 
    }
}
