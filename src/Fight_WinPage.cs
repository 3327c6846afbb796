using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The results page. When the run ends (Open) the run is credited to the player once and saved:
/// the notes earned (the score / 64, as the PK page counts them), the candy, lottery tickets and
/// instrument fragments picked up, a race's prize for the place reached (match table), and the
/// score as the high score when it beats it; the score goes to the server (fightOver), which keeps
/// each player's best. The chests picked up are opened first (Fight_Reward, which comes back to
/// Openself); a friend PK ends on its own page (Fight_Friend). From here the player buys boosts
/// (the item page comes back here) or goes back to the lobby.
/// </summary>
public class Fight_WinPage : MonoBehaviour
{
    [SerializeField]
    private Text point;
    [SerializeField]
    private Text mi;
    [SerializeField]
    private Text note;
    [SerializeField]
    private Text candy;
    [SerializeField]
    private Text tavern;
    [SerializeField]
    private Text music;
    [SerializeField]
    private Text highScore;
    [SerializeField]
    private GameObject newRecord;
    [SerializeField]
    private Text rank;
    [SerializeField]
    private Fight_Reward reward;
    [SerializeField]
    private Fight_Friend friend;
    private int notes;
    private bool over;

    public void show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Readies the page for this run: nothing credited yet, the chest and PK pages hidden.
    /// </summary>
    public void CreateFirst()
    {
        over = false;
        reward.gameObject.SetActive(false);
        friend.gameObject.SetActive(false);
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The run is over: it is credited (once, however many ways the end is reached), then the
    /// chests are opened; with none, Fight_Reward goes straight on to Openself.
    /// </summary>
    public void Open()
    {
        if (over)
            return;
        over = true;
        FightState state = FightState.instance;
        notes = (int)state.GamePoint / 64;
        Add(30007, notes);
        Add(30008, state.candy);
        Add(30009, state.tavern);
        Add(30010, state.musicChip);
        if (GameCache.FightType == 3 || GameCache.FightType == 4)
        {
            foreach (Match match in GameCache.FightType == 3 ? GameData.noteMatch : GameData.candyMacth)
            {
                if (match.ranking == state.rank)
                    Add(match.rewardid, match.reward);
            }
        }
        GameRecord.instance.UpNote(notes);
        newRecord.SetActive((int)state.GamePoint > GameCache.user.HighScore);
        if (newRecord.activeSelf)
        {
            GameCache.user.HighScore = (int)state.GamePoint;
            MissionManager.instance.CheckTasks(TaskType.RefreshRecond, 1);
        }
        LocalServer.Instance.SetModel("User", GameCache.user);
        GameData.MoneyRefresh();
        // The page is still hidden here, so the post runs on the run's state.
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("score", ((int)state.GamePoint).ToString());
        state.Post<object>(Mapping.ACCOUNT, data, null, null, false);
        reward.Open(state.rewardIndex);
    }

    private void Add(int code, int count)
    {
        if (count <= 0)
            return;
        RewardDTO dto = new RewardDTO() { code = code, count = count };
        GameCache.AddItem(dto, true, -1);
        GameCache.CheckGet(dto, "跑酷");
    }

    /// <summary>
    /// Shows what the run brought; a PK shows its result against the friend's score instead, and
    /// sends it to that friend's inbox: the player's name and 成功 (won) or 失败 (lost).
    /// </summary>
    public void Openself()
    {
        FightState state = FightState.instance;
        if (GameCache.FightType == 2)
        {
            bool win = (int)state.GamePoint > GameCache.Fight_Friend.HighScore;
            friend.Open(win);
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("uid", GameCache.Fight_Friend.id.ToString());
            data.Add("message", GameCache.user.name + (win ? "成功" : "失败"));
            state.Post<object>(Mapping.sendFriendMessage, data, null, null, false);
            return;
        }
        point.text = ((int)state.GamePoint).ToString();
        mi.text = (int)PlayerController_Fight.instance.transform.position.z / GameSetting.instance.Mi + "m";
        note.text = "X" + notes;
        candy.text = "X" + state.candy;
        tavern.text = "X" + state.tavern;
        music.text = "X" + state.musicChip;
        highScore.text = GameCache.user.HighScore.ToString();
        rank.gameObject.SetActive(GameCache.FightType == 3 || GameCache.FightType == 4);
        rank.text = state.rank.ToString();
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The item page (Fight_UI.Closeitempage comes back here for 2).
    /// </summary>
    public void ItemPage()
    {
        gameObject.SetActive(false);
        Fight_UI.instance.OpenItemPage(2);
    }

    public void BackToMain()
    {
        Fight_UI.instance.GoMain();
    }
}
