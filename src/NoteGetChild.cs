/*
 * One floating popup. Show sets its text and font, picks a random drift curve and restarts it.
 * Update moves the popup until the curve ends, then clears Use so NoteGet can recycle it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class NoteGetChild : MonoBehaviour {
    [SerializeField]
    private Text text;
    [SerializeField]
    private Font[] fonts;
    [SerializeField]
    private RectTransform rect;
    [SerializeField]
    private AnimationCurve[] acs;
    [HideInInspector]
    public bool Use;
    private int index;
    private float lastver;
    private float time;
    public void Show(int num,int type)
    {
        text.font = fonts[type];
        if (type==1)
        {
            rect.SetAsLastSibling();
        }
        lastver = 0f;
        index =new System.Random().Next(0,acs.Length);
        transform.localPosition = Vector3.zero;
        text.text = "+" + num.ToString();
        Use = true;
        time = 0f;
        gameObject.SetActive(true);
    }
    void Update()
    {
        if (time< acs[index].keys[acs[index].length-1].time)
        {
            var ver = acs[index].Evaluate(time);
         
            // Only the change in curve value is added, so the sideways offset tracks the curve
            // times 20 while the popup rises 150 units per second, both scaled by localScale.x.
            transform.localPosition += new Vector3((ver - lastver) * 20f, Time.deltaTime * 150f, 0f)*transform.localScale.x;
            lastver = ver;
            time += Time.deltaTime;
        }
        else
        {
            Use = false;
            gameObject.SetActive(false);
        }

    }

	}
