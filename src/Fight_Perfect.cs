/*
 * Pool of Fight_PerfectChild popups. Start creates five hidden instances, and Open shows one with
 * a sprite index and a random variant of 0 or 1. The list acts as a rotation queue: the head is
 * taken and moved to the end, so the least recently shown child is reused.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Fight_Perfect : MonoBehaviour {
    private List<Fight_PerfectChild> list = new List<Fight_PerfectChild>();
    private System.Random ran = new System.Random();
    private void Start()
    {
        for (int i = 0; i < 5; i++)
        {
            GameObject go = Instantiate(Resources.Load<GameObject>("UIPrefab/PerfectChild"));
            go.transform.SetParent(transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            list.Add(go.GetComponent<Fight_PerfectChild>());
            // CB(null) hides the new child and marks it free.
            list[list.Count - 1].CB(null);
        }
    }
    public void Open(int index)
    {
        int ver = ran.Next(0, 2);
        // If the oldest child is still playing, a new instance is inserted at the front and used
        // instead of cutting the old one short, and the pool grows by one.
        if (list[0].use)
        {
            GameObject go = Instantiate(Resources.Load<GameObject>("UIPrefab/PerfectChild"));
            go.transform.SetParent(transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            list.Insert(0,go.GetComponent<Fight_PerfectChild>());
            list[0].CB(null);
        }
        Fight_PerfectChild child = list[0];
        list.RemoveAt(0);
        list.Add(child);
        child.Open(index, ver);
    }
}
