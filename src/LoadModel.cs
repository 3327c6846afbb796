/*
 * Dresses the main-scene character. A coroutine walks GameData.goods, loads each item's prefab for
 * the user's role from Resources and parents types 2 to 6 to the matching transform on
 * MainScene.Instance (spine, arm_l, arm_r, thigh_l, thigh_r).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
// 主界面加载角色类
internal class LoadModel : MonoBehaviour
{

    private void Start() {
        StartCoroutine(load());
    }
    IEnumerator load() {
        // One item is instantiated per frame. Entries passed over by the continue checks do not
        // yield, so several can be skipped in one frame.
        foreach (Clothesandwing c in GameData.goods.Values) {
            string path = c.path;
            if (path == "1") {
                continue;
            }
            // With role 101 and path "x", the loaded path is PlayerModels/role101/x.
            UnityEngine.Object res = Resources.Load("PlayerModels/role" + GameCache.user.role + "/" + path);
            if (res == null) {
                continue;
            }
            GameObject go = Instantiate(res) as GameObject;
            // This world position only lasts for types outside 2 to 6. Those types are reparented
            // and their local transform is zeroed, which places them at the parent's origin.
            go.transform.position = new Vector3(0, -24.35f, 0);
            switch (c.type) {
                case 2:
                    go.transform.parent = MainScene.Instance.spine;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localEulerAngles = Vector3.zero;
                    break;
                case 3:
                    go.transform.parent = MainScene.Instance.arm_l;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localEulerAngles = Vector3.zero;
                    break;
                case 4:
                    go.transform.parent = MainScene.Instance.arm_r;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localEulerAngles = Vector3.zero;
                    break;
                case 5:
                    go.transform.parent = MainScene.Instance.thigh_l;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localEulerAngles = Vector3.zero;
                    break;
                case 6:
                    go.transform.parent = MainScene.Instance.thigh_r;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localEulerAngles = Vector3.zero;
                    break;
            }
            yield return 0;
        }
    }
}
