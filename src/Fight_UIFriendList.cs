/*
 * Shows, during a run, the next friend whose high score the player is chasing and the points still
 * needed to pass them. Open fills the friends array from GameCache or from a friend-rank request,
 * then refreshFriend steps through the array from the last element toward the first. Each frame,
 * Update compares the current points with the shown friend's score and moves on once that score is
 * passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fight_UIFriendList : MonoBehaviour {

    [SerializeField]
    private GameObject child;
    [SerializeField]
    private GameObject newpoint;
    [SerializeField]
    private Image friendIcon;
    [SerializeField]
    private Text friendName;
    [SerializeField]
    private Text friendDis;
    [SerializeField]
    private Text friendNum;
    [SerializeField]
    private Color[] colors;

    public User[] friends;
    private int lastShowGamePoint;
    /// <summary>
    /// Position of the shown target in friends; -1 stops Update, and friends.Length means nothing
    /// is shown yet, so the next decrement picks the last element.
    /// </summary>
    private int index = -1;

    public void Open(){
		gameObject.SetActive (true);
        newpoint.gameObject.SetActive(false);
        // Once filled, friends is reused on later Open calls.
        if (friends == null)
        {

            if (GameCache.friends.Count == 0)
            {
                child.gameObject.SetActive(false);
                TimeTick.instance.SaveToServer(getfriend);
            }
            else {
                child.gameObject.SetActive(true);
                friends = new User[GameCache.friends.Count];
                index = friends.Length;
                GameCache.friends.Values.CopyTo(friends, 0);
                refreshFriend();
            }
        }
        else
        {
            child.gameObject.SetActive(true);
            index = friends.Length;
            refreshFriend();
        }
	}
	//获取好友排名
    void getfriend()
    {
        Ex.Post<User[]>(this, Mapping.friendRank, null, friendResult, null, false);
    }
    //请求数据后自动填充到相应字段
    void friendResult(ResultDTO<User[]> value)
    {
        child.gameObject.SetActive(true);
        friendName.transform.parent.gameObject.SetActive(true);
        friends = value.result;
        index = value.result.Length;
        refreshFriend();
    }
	
	void Update(){
		if(index == -1){
            return;
		}
		if(FightState.instance.gameState != GameState.Run)
		{
            return;
		}
		int point=(int)FightState.instance.GamePoint;
		if(point == lastShowGamePoint){
            return;
		}
		lastShowGamePoint=point;
		// Example: target score 500 at 320 points shows 180; at 510 the gap is -10, so the next
		// target is shown.
		int gap = friends[index].HighScore-lastShowGamePoint;
		if(gap < 0){
            refreshFriend();
            return;
        }
		friendDis.text=gap.ToString();
	}

    public void refreshFriend()
    {

        // With fewer than two entries there is no target, so the user's own record is shown, or
        // the panel hides if that record is zero.
        if (friends.Length < 2)
        {
            if (GameCache.user.HighScore == 0)
            {
                gameObject.SetActive(false);
                return;
            }
            index = -1;
            friendName.text = Tool.GetString("自己");
            friendDis.text = GameCache.user.HighScore.ToString();
            friendIcon.sprite = ABLoader.LoadSprite(this, spriteType.Head, GameCache.user.head.ToString());
			friendNum.text = Tool.GetString("最高纪录");
			return;
        }
        // Element 0 was the last target and has been passed, so newpoint is shown and tracking
        // stops.
        if (index == 0)
        {
            newpoint.gameObject.SetActive(true);
            friendName.text = string.Empty;
            friendDis.text = string.Empty;
            index = -1;
            return;
        }
        if (index == -1)
        {
            return;
        }
        // The tip appears only when a shown target was passed, not on the first call, and not for
        // zero-score entries.
        if (index != friends.Length && friends[index].HighScore != 0)
        {
            Fight_Tip.instance.Open(4, string.Empty);
        }
		friendNum.text = Tool.GetString("下个目标");
		index--;
		if (friends [index].id == GameCache.user.id) {
			friendName.text = friends[index].name;
		} else {
			friendName.text = friends[index].name;
        }
        friendIcon.sprite = ABLoader.LoadSprite(this, spriteType.Head, friends[index].head.ToString());
        friendDis.text = friends[index].HighScore.ToString();
        
    }

    public void reset()
    {
        // Restarts the walk from the end of the array.
        index = friends.Length;
        refreshFriend();
    }
}
