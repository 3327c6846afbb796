/*
 * Shows floating "+N" popups over the fighting player from a reusable pool. Start preloads ten
 * hidden children under content. Show recycles the front of noteList by moving it to the back, so
 * the front is the least recently shown entry; only when that entry is still busy does it spawn an
 * extra child. act toggles the panel and hides every entry on enabling it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class NoteGet : MonoBehaviour {
    public static NoteGet instance;
    [SerializeField]
    private RectTransform content;
    private GameObject notePrefab;
    private float closeTime;
    private int count;
    private bool enable;
    private List<NoteGetChild> noteList=new List<NoteGetChild>();
    void Start()
    {
        instance = this;
        notePrefab = Resources.Load<GameObject>("UIPrefab/note_get");
        for (int i=0;i<10;i++)
        {
            var go = Instantiate(notePrefab);
            go.transform.SetParent(content);
            go.transform.localScale = Vector3.one;
            go.transform.SetAsFirstSibling();
            var child = go.GetComponent<NoteGetChild>();
            child.Use = false;
            child.gameObject.SetActive(false);
            noteList.Add(child);

        }
    }
    void OnDestroy()
    {
        instance = null;
    }
    public void Show(int num,int type)
    {
        // Counts of 0 or 1 show nothing; Show(3, 0) displays "+3".
        if (num <= 1) return;
        if (noteList[0].Use)
        {
            var go = Instantiate(notePrefab);
            go.transform.SetParent(content);
            go.transform.localScale = Vector3.one;
            go.transform.SetAsFirstSibling();
            var child = go.GetComponent<NoteGetChild>();
            child.Show(num, type);
            noteList.Add(child);
          
        }
        else
        {
            var child= noteList[0];
            noteList.RemoveAt(0);
            noteList.Add(child);
            child.Show(num,type);
        }
    }
    public void act(bool value)
    {
        this.gameObject.SetActive(value);

        if (value)
        {
            for (int i=0;i<noteList.Count;i++)
            {
                noteList[i].Use = false;
                noteList[i].gameObject.SetActive(false);
            }
        }
    }
    void Update()
    {
        if (PlayerController_Fight.instance!=null)
        {
            // Each frame the player's world position is converted to a screen point, so popups
            // spawn over the player.
            transform.position = CameraMove.instance.camera.WorldToScreenPoint(PlayerController_Fight.instance.transform.position);

        }
    }
}
