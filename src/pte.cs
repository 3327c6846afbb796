/*
 * Logs Tool.GetString of a fixed literal every frame; the static strings carry no logic here.
 */
using UnityEngine;

public class pte : MonoBehaviour {
    public static string s1 = "整除";
    public static string s2;
    public static string sdkError;
    public static string s4;
    public static string s5;
    private int i;
    void Update()
    {
        Debug.Log(Tool.GetString("我是1,ni "));
    }
	}
