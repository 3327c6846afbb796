/*
 * Shows one row of a live fight leaderboard and advances the score of the AIModel bound to it.
 * Open binds a model and resets the shown score. Add grows an AI entrant's gamePoint by a
 * curve-scaled amount and from time to time rolls whether it drops out. CheckLater rebinds the row
 * to whichever model now holds its rank and refreshes the text. The local player's model is not
 * scored by the curve: its gamePoint mirrors FightState's GamePoint, and its row uses colors[1]
 * and shows the yellow marker.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Fight_AI : MonoBehaviour
{
    [SerializeField]
    private Color[] colors;
    [SerializeField]
    private Text name;
    [SerializeField]
    private Text pointtext;
    [SerializeField]
    private GameObject yellow;
    [SerializeField]
    private AIModel user;
    private System.Random ran = new System.Random();

    public void Open(AIModel user,int rank)
    {      
        this.user = user;
        // The first death roll for this model is deferred until 60 seconds after the row opens.
        this.user.NextCheckDeadTime = Time.time + 60;
        if (user.uid == GameCache.user.id)
        {
            name.text = Tool.GetString("我");
            name.color = colors[1];
            pointtext.color = colors[1];
            yellow.SetActive(true);
        }
        else
        {
            name.text = user.name.ToString();
            name.color = colors[0];
            pointtext.color = colors[0];
            yellow.SetActive(false);
        }

        pointtext.text = "0";
    }

    public void Add(float gamePoint)
    {
        if (user.dead)
            return;
        if (user.uid == GameCache.user.id)
        {
            user.gamePoint = FightState.instance.GamePoint;
            return;
        }
        // Wraps Time.time into the curve's length, taken as the last key's time, so the multiplier
        // repeats. For example, with the last key at 10 and Time.time 25, the curve is sampled at
        // 5.
        float key = Time.time % user.ac.keys[user.ac.length - 1].time;
        key = user.ac.Evaluate(key);
        user.gamePoint += gamePoint * key;
        if (user.NextCheckDeadTime < Time.time)
        {
            user.NextCheckDeadTime = Time.time + UnityEngine.Random.Range(20f, 40f);
            //生成随机死亡率
            float value = 0;
            // The death chance in percent grows with time since startTime. At 30 s it is 0. At 90
            // s it is (3-1)*1.5 = 3, or 4 when FightType is 3. Values below 1 make a death
            // impossible.
            if (GameCache.FightType == 3)
                value = (((Time.time - user.startTime) / 30) - 1) * 2;
            else
                value = (((Time.time - user.startTime) / 30) - 1) * 1.5f;
            // roll is 0–99, so a truncated value of 100 or more makes death certain. Once dead,
            // later Add calls return at once.
            int roll = this.ran.Next(0, 100);
            TimeTick.instance.DEBUG("死亡随机：" + roll + "   死亡概率：" + (int)value, false);
            if (roll < (int)value)
            {
                user.dead = true;
            }
        }
    }

    public void CheckLater(AIModel user,int rank)
    {
        // Labels and colors are rebuilt only when this rank slot now holds a different model. For
        // the local player, the new rank is also written to FightState.
        if (user != this.user)
        {
            this.user = user;
            if (user.uid == GameCache.user.id)
            {
                FightState.instance.rank = rank;
                name.text = Tool.GetString("我");
                name.color = colors[1];
                pointtext.color = colors[1];
                yellow.SetActive(true);
            }
            else
            {
                name.text = user.name;
                name.color = colors[0];
                pointtext.color = colors[0];
                yellow.SetActive(false);
            }
        }
        if (user.uid == GameCache.user.id)
        {
            pointtext.text = ((int)FightState.instance.GamePoint).ToString();
        }
        else
            pointtext.text = ((int)user.gamePoint).ToString();
    }
}
/// <summary>
/// Serializable state for one entrant. The local player is the entry whose uid equals
/// GameCache.user.id.
/// </summary>
[Serializable]
public class AIModel : IComparable<AIModel>
{
    public int uid;
    public string name;
    public bool dead;
    public float startTime;
    public float gamePoint;
    public float NextCheckDeadTime;
    [SerializeField]
    public AnimationCurve ac;

    public AIModel(int uid,string name,AnimationCurve ac,float startTime)
    {
        this.uid = uid;
        this.name = name;
        this.ac = ac;
        this.startTime = startTime;
        this.dead = false;
    }
    /// <summary>
    /// Sorts by descending gamePoint, with ties ordered by descending uid; 0 only for the same uid.
    /// </summary>
    public int CompareTo(AIModel other)
    {
        if (other.gamePoint > this.gamePoint)
            return 1;
        else if (other.gamePoint < this.gamePoint)
            return -1;
        else if (other.uid > this.uid)
            return 1;
        else if (other.uid < this.uid)
            return -1;
        else
            return 0;
    }
}
