/*
 * Builds the PVP selection screen with two rows of three randomly generated rivals, one row paid
 * in notes and one in candy. Open calls Test to create the rivals into the fights field, then
 * OpenSprite fills the icons and names from it. Fight checks and spends the cost, stores the
 * chosen row in GameCache.PVP_Users, saves the user and loads the Run scene. Close drops the
 * rivals and hides the icons.
 */
using UnityEngine;
using AceUnityTool.engineEx.UI.layout;
using UnityEngine.UI;

public class PVPChild : UIChild
{
    [SerializeField]
    private Image[] iconnotes;
	[SerializeField]
	private Image[] iconcandys;
	[SerializeField]
	private Text[] name;
	[SerializeField]
	private Text[] name1;
	private PVPFights fights;
    [SerializeField]
    private Text[] fenshu1;
    [SerializeField]
    private Text[] fenshu2;
    /// <summary>
    /// Remembers the row chosen in Fight so that ComitCB can act on it.
    /// </summary>
    private int choseType;
    public override void Open()
    {
		this.gameObject.SetActive (true);
		Test ();
        OpenSprite();
    }
	public PVPFights Test() {
		fights = new PVPFights ();
		fights.noteFights = new User[3];
		fights.candyFights = new User[3];
        for (int i = 0; i < 3; i++)
        {
            User noteRival = new User ();
			// Names join a random entry from Tool.xing with one from Tool.ming.
			noteRival.name = Tool.GetString(Tool.xing [Random.Range (0, Tool.xing.Length)] + Tool.ming [Random.Range (0, Tool.ming.Length)]);
            // Random.Range with int arguments excludes the upper bound, so head is 1 or 2.
            noteRival.head = Random.Range(1, 3);
			fights.noteFights [i] = noteRival;
			User candyRival = new User ();
			candyRival.name = Tool.GetString(Tool.xing [Random.Range (0, Tool.xing.Length)] + Tool.ming [Random.Range (0, Tool.ming.Length)]);
            candyRival.head = Random.Range(1, 3);
			fights.candyFights [i] = candyRival;
        }
		return fights;
	}
    private void OpenSprite()
    {
		// Indexes fights arrays of length 3, so these serialized arrays must hold at most three
		// entries; score texts start empty.
		for (int i = 0; i < iconnotes.Length; i++) {
			iconnotes [i].gameObject.SetActive (true);
			iconnotes[i].sprite = ABLoader.LoadSprite(this, spriteType.Head, 
                fights.noteFights[i].head.ToString());
			name [i].text = Tool.GetString(fights.noteFights [i].name);
            fenshu1[i].text = string.Empty;
		}
		for (int i = 0; i < iconcandys.Length; i++) {
			iconcandys [i].gameObject.SetActive (true);
			iconcandys[i].sprite = ABLoader.LoadSprite(this, spriteType.Head, 
                fights.candyFights[i].head.ToString());
            name1[i].text = Tool.GetString(fights.candyFights[i].name);
            fenshu2[i].text = string.Empty;
		}
    }
    public override void Open(object data)
    {
    }
	public void Fight(int type) {
		choseType = type;
		switch (type) {
		case 1:
			// Row 1 costs 500 notes and sets fight type 3; too few notes opens message 1 instead.
			if (GameCache.user.Note < 500) {
				ImageShow.instance.Open (1);
			} else {
				GameCache.FightType = 3;
				GameCache.PVP_Users = fights.noteFights;
				GameCache.user.UseNote(500);
				// The spent cost is saved before the scene load.
				LocalServer.Instance.SetModel("User", GameCache.user);
				Application.LoadLevel ("Run");
                MissionManager.instance.CheckTasks(TaskType.PVP, 1, GameCache.FightType);
			}
			break;
		case 2:
			// Row 2 costs 2 candy and sets fight type 4; too little candy opens message 9.
			if (GameCache.user.Candy < 2) {
				ImageShow.instance.Open (9);
			} else {
				GameCache.FightType = 4;
				GameCache.PVP_Users = fights.candyFights;
				GameCache.user.UseCandy (2);
				LocalServer.Instance.SetModel("User", GameCache.user);
				Application.LoadLevel ("Run");
                MissionManager.instance.CheckTasks(TaskType.PVP, 1, GameCache.FightType);
			}
			break;
		}
	}
	private void ComitCB(ResultDTO<int> model)
	{
		// A non-zero state counts as failure and only shows a warning. On success it repeats
		// Fight's setup for the stored choice, without checking the balance or saving the user.
		if (model.state != 0) {
			TipMessage.Instance.SyncWarrning("申请挑战失败");
			return;
		}
		switch (choseType) {
		case 1:
			GameCache.FightType = 3;
			GameCache.PVP_Users = fights.noteFights;
			GameCache.user.UseNote(500);
			break;
		case 2:
			GameCache.FightType = 4;
			GameCache.PVP_Users = fights.candyFights;
			GameCache.user.UseCandy (2);
			break;
		}
        MissionManager.instance.CheckTasks(TaskType.PVP, 1, GameCache.FightType);
        Application.LoadLevel("Run");
	}
	public void Close() {
		fights = null;
		for (int i = 0; i < iconnotes.Length; i++) {
			iconnotes [i].gameObject.SetActive (false);
		}
		for (int i = 0; i < iconcandys.Length; i++) {
			iconcandys [i].gameObject.SetActive (false);
		}
		this.gameObject.SetActive (false);
	}
}
