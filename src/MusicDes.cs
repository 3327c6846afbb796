/*
 * Shows the detail panel for one instrument and lets the player assemble it from fragments.
 * Data(id) must run first: it loads the instrument definition into the instruments field, fills
 * the texts and sprite, and picks which of the two buttons to show. TogetherItem then reads that
 * same field to check ownership, spend fragment item 30010, add the instrument to GameCache.items,
 * save the inventory through LocalServer and refresh the bonus totals via time(). Clicks outside a
 * fixed screen rectangle hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Text;

public class MusicDes : MonoBehaviour, IPointerClickHandler {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null whenever no panel exists.
	/// </summary>
	public static MusicDes instance;
	public Instruments instruments;
	public Text musicDescription;
	public Text jifen;
	public Text Name;
	public Image sprite;
	[SerializeField]
	private Text suiPian;
	[SerializeField]
	private Text tallSuiPian;
	private float pointRate;
	private float startTime;
	[SerializeField]
	private Button hechenganniu;
	[SerializeField]
	private Button yihecheng;
	void Awake() {
		instance = this;
	}
	void Start() {
		
	}

	void OnDestroy() {
		instance = null;
	}
	void Update() {
		
	}

	public void Data(int id) {
		GameData.musicMap.TryGetValue(id, out instruments);
		// Type 1 instruments show a percentage score bonus, with zynumber divided by 100 before
		// formatting; other types show a flight bonus in seconds.
		if (instruments.type == 1) {
			jifen.text = Tool.GetString("积分加成+{0}%", instruments.zynumber / 100);
		} else {
			jifen.text = Tool.GetString("飞行加成+{0}S", instruments.zynumber);
		}
		musicDescription.text = Tool.GetString(instruments.explain);
		tallSuiPian.text ="/"+ instruments.number;
		// Item 30010 holds the fragment count; an absent entry shows as 0.
		if (GameCache.items.ContainsKey(30010)) {
			suiPian.text = GameCache.items[30010].Count.ToString();
		} else {
			suiPian.text = "0";
		}
		sprite.sprite = ABLoader.LoadSprite(this, spriteType.Music, instruments.id.ToString());
		Name.text = Tool.GetString(instruments.name);
		sprite.sprite = ABLoader.LoadSprite(this, spriteType.Music, instruments.id.ToString());
		// An owned item whose itemId equals the instrument id marks it as assembled: the count
		// shows as full and the assembled button replaces the assemble button. If GameCache.items
		// is empty the loop never runs and both buttons keep their previous state.
		foreach (int key in GameCache.items.Keys) {
			if (GameCache.items[key].itemId == instruments.id) {
				suiPian.text = instruments.number.ToString();
				hechenganniu.gameObject.SetActive(false);
				yihecheng.gameObject.SetActive(true);
				break;
			} else {
				hechenganniu.gameObject.SetActive(true);
				yihecheng.gameObject.SetActive(false);
			}
		}
	}
	public void OnPointerClick(PointerEventData eventData) {
		if (eventData.dragging) {
			return;
		}
		// Screen coordinates: a click at (500, 300) fails the x test and hides the panel, while
		// one at (100, 300) lies inside and changes nothing.
		if (eventData.position.x > 39 && eventData.position.x < 472) {
			if (eventData.position.y > 280 && eventData.position.y < 624) {

			} else {
				this.gameObject.SetActive(false);
			}
		} else {
			this.gameObject.SetActive(false);
		}
	}
	public void TogetherItem() {
		// An instrument that is already owned opens message 13 and nothing is spent.
		foreach (int key in GameCache.items.Keys) {
			if (GameCache.items[key].itemId == instruments.id) {
				ImageShow.instance.Open(13);
				return;
			}
		}
		// Needs at least instruments.number fragments; with 12 owned and 10 needed, 2 remain.
		if (GameCache.items.ContainsKey(30010) && GameCache.items[30010].Count >= instruments.number) {
            GameCache.items[30010].Count -= instruments.number;
            InstrumentsChild.instance.gameSuiPianNumer.text = GameCache.items[30010].Count.ToString();
			ImageShow.instance.Open(12);
			UserItem Item = new UserItem();
			Item.itemId = instruments.id;
			Item.Count = 1;
			GameCache.items.Add(instruments.id, Item);
			InstrumentsChild.instance.indexChange();
			time();
			MissionManager.instance.CheckTasks(TaskType.CompMusic, 1, -1);
			StringBuilder sb = new StringBuilder();
			int index = 0;
			// Writes every item key with a comma after each key but the last, so three keys give
			// two commas; this list is saved under "Items" beside each item model.
			foreach (int key in GameCache.items.Keys) {
				sb.Append(key);
				index++;
				if (index < GameCache.items.Count) {
					sb.Append(",");
				}
			}
			hechenganniu.gameObject.SetActive(false);
			yihecheng.gameObject.SetActive(true);
			LocalServer.Instance.SetString("Items", sb.ToString());
			LocalServer.Instance.SetModel("Item_" + 30010, GameCache.items[30010]);
			LocalServer.Instance.SetModel("Item_" + instruments.id, GameCache.items[instruments.id]);
			SDKUnityCore.DP_UseItem("Music", GameData.item[30010].name, instruments.number);
			SDKUnityCore.DP_GetItem("Music", instruments.name, 1);
		} else {
			ImageShow.instance.Open(8);
		}
	}
	/// <summary>
	/// Recomputes bonus totals from the owned instruments. The returned jifen is added to the
	/// running score rate, while run replaces the start time.
	/// </summary>
	public void time() {
		int jifen = 0;
		int run = 0;
		GameCache.RefreshInstrumentsChild(ref jifen, ref run);
        pointRate += jifen;
        startTime = run;
        // The panel texts show the cumulative rate with a percent sign and the start time in
        // seconds.
        InstrumentsChild.instance.jifenText.text = pointRate + "%";
        InstrumentsChild.instance.runText.text = startTime + "S";
	}
	void Musicerror() {
		ImageShow.instance.Open(8);
	}
}
