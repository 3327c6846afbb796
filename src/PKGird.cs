/*
 * Shows one incoming friend challenge message and lets the player accept or dismiss it. data()
 * picks one of two head images by whether the message contains "成功", strips both status words to
 * get the friend's name, and keeps that name in a new User. AgreePk copies that User into
 * GameCache as the fight opponent, using the local user's head and high score, and loads the Run
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class PKGird : MonoBehaviour
{
    [SerializeField]
    private Image[] head;
    [SerializeField]
    private Text name;
    Messgerpanel panel;
    string message;
    User friend;
    public void data(Messgerpanel p, string u) {
        panel = p;
        message = u;
        if (u.Contains("成功")) {
            head[1].gameObject.SetActive(false);
            head[0].gameObject.SetActive(true);
        } else {
            head[0].gameObject.SetActive(false);
            head[1].gameObject.SetActive(true);
        }
        // Removing both status words leaves only the name; the same text becomes the label and the
        // opponent's name.
        string str = u.Replace("失败", string.Empty).Replace("成功", string.Empty);
        name.text = Tool.GetString(str);
        friend = new User();
        friend.name = str;
    }
    public void AgreePk() {
        GameCache.FightType = 2;
        GameCache.Fight_Friend = friend;
        GameCache.Fight_Friend.name = friend.name;
        // The opponent takes the local user's head and high score, as only a name comes from the
        // message.
        GameCache.Fight_Friend.head = GameCache.user.head;
        GameCache.Fight_Friend.HighScore = GameCache.user.HighScore;
        MissionManager.instance.CheckTasks(TaskType.FriendPVP, 1, -1);
        this.gameObject.SetActive(false);
        Application.LoadLevel("Run");
    }
    public void DisAgreePk() {
        this.gameObject.SetActive(false);
    }
}
