/*
 * Result screen for a friend PK match. Open orders the two rank rows by winner and shows the
 * counts collected in FightState. It grants a reward when the score is above 5000, then counts the
 * note total up over 30 frames. restart reloads the run scene, and GoMain returns through
 * Fight_UI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

class Fight_Friend : MonoBehaviour {
    [SerializeField]
    private GameObject win;
    [SerializeField]
    private GameObject lose;
    [SerializeField]
    private Text Add;
    [SerializeField]
    private Text note;
    [SerializeField]
    private Text candy;
    [SerializeField]
    private Text mysitical;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text music;
    [SerializeField]
    private Fight_RankItem[] rankitems;



    public void Open(bool selfwin)
    {
        if (selfwin)
        {
            win.SetActive(true);
            lose.SetActive(false);
            // The local player's row shows this match's score. The friend row passes 0, and
            // Fight_RankItem shows the friend's HighScore instead.
            rankitems[0].Open(GameCache.user, (int)FightState.instance.GamePoint);
            rankitems[1].Open(GameCache.Fight_Friend, 0);
        }
        else
        {
            rankitems[0].Open(GameCache.Fight_Friend, 0);
            rankitems[1].Open(GameCache.user, (int)FightState.instance.GamePoint);
            win.SetActive(false);
            lose.SetActive(true);
        }
        candy.text = "X" + FightState.instance.candy;
        mysitical.text = "X" + FightState.instance.tavern;
        music.text = "X" + FightState.instance.musicChip;
        if (FightState.instance.GamePoint > 5000)
        {
            if (selfwin)
            {
                RewardDTO dto = null;
                // Weighted draw: roll 0–10000, then subtract each Pkbonuss probability in order
                // until the roll is 0 or below. For example, with weights 6000 and 4000, a roll of
                // 7000 leaves 1000 and then -3000, which picks the second entry.
                int roll = new System.Random().Next(0, 10001 );
                for (int i = 0; i < GameData.Pkbonuss.Length; i++)
                {
                    roll -= GameData.Pkbonuss[i].probability;
                    if (roll <= 0)
                    {
                        dto = new RewardDTO();
                        dto.code = GameData.Pkbonuss[i].PkbonusID;
                        dto.count = GameData.Pkbonuss[i].number;
                        break;
                    }
                }
                // If the weights add up to less than the roll, the first entry is used.
                if (dto == null)
                {
                    dto = new RewardDTO();
                    dto.code = GameData.Pkbonuss[0].PkbonusID;
                    dto.count = GameData.Pkbonuss[0].number;
                }
                Add.text = dto.count.ToString();
                icon.sprite = ABLoader.LoadSprite(this, spriteType.Item, dto.code.ToString());
                GameCache.AddItem(dto, true, -1);
                GameCache.CheckGet(dto, "好友PK");
            }
            else
            {
                // A loser who scored above 5000 gets a fixed count of 100 of item 30007.
                RewardDTO dto = new RewardDTO() { code = 30007 , count = 100};
                Add.text = dto.count.ToString();
                icon.sprite = ABLoader.LoadSprite(this, spriteType.Item, dto.code.ToString());
                GameCache.AddItem(dto, true, -1);
                GameCache.CheckGet(dto, "好友PK");
            }
        }
        else
        {
            // At 5000 or below nothing is granted; the 30007 icon is shown with 0.
            Add.text = "0";
            icon.sprite = ABLoader.LoadSprite(this, spriteType.Item, "30007");
        }

        gameObject.SetActive(true);

        // The note count is the integer score divided by 64, so 6400 gives 100.
        StartCoroutine(laterShow((int)(FightState.instance.GamePoint) / 64));
    }
    private IEnumerator laterShow(int notenum)
    {
        // Each of the first 29 frames adds notenum/30, and the last frame jumps to the exact
        // total, which covers the remainder. For 100, the count rises by 3 up to 87 and then shows
        // 100.
        int addnum = notenum / 30;
        int currnote = 0;
        for (int i = 0; i < 30; i++)
        {
            if (i == 29)
                currnote = notenum;
            else
                currnote += addnum;
            note.text = "X" + currnote;
            yield return 0;
        }
    }

    public void restart()
    {
        Application.LoadLevelAsync("run");
    }
    public void GoMain()
    {
        Fight_UI.instance.GoMain();
    }
}
