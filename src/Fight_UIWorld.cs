/*
 * Runs a four-runner race panel. Open builds three AI opponents from GameCache.PVP_Users, using
 * curves from the "ai" model, adds the local player, and binds all four to Fight_AI slots. Every
 * 0.2 s while running, LateUpdate passes the player's summed points to each slot, sorts users by
 * gamePoint from high to low and rebinds the slots by rank. When the player dies, PlayerDead
 * either reports that all four are dead or starts a coroutine that keeps the others advancing
 * until they are, then calls Fight_UI.ResurgenceOpen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Fight_UIWorld : MonoBehaviour {
    public static Fight_UIWorld instance;
    [SerializeField]
    private Fight_AI[] grid;
    /// <summary>
    /// Shared list that is reordered in place by rank, so index 0 is always the current leader
    /// after a sort.
    /// </summary>
    public static List<AIModel> users;
    float time;
    float point;
    public void Open()
    {
        AICurve curve = ABLoader.LoadModel(this, "ai").GetComponent<AICurve>();
        List<AnimationCurve> curves = curve.GetCurvers();
        instance = this;
        users = new List<AIModel>();
        // Fixed negative ids, which the AIModel entries below reuse, so the two lists refer to the
        // same runners.
        GameCache.PVP_Users[0].id = -10;
        GameCache.PVP_Users[1].id = -11;
        GameCache.PVP_Users[2].id = -12;
        users.Add(new AIModel(-10, GameCache.PVP_Users[0].name,curves[0], Time.time));
        users.Add(new AIModel(-11, GameCache.PVP_Users[1].name, curves[1], Time.time));
        users.Add(new AIModel(-12, GameCache.PVP_Users[2].name, curves[2], Time.time));

        users.Add(new AIModel(GameCache.user.id, GameCache.user.name, null, Time.time));
        // The player starts ranked fourth, matching its position last in users.
        FightState.instance.rank = 4;

        for (int i = 0; i < 4; i++)
        {
            grid[i].Open(users[i], i + 1);
        }
        gameObject.SetActive(true);
    }

    public void AddPoint(float point)
    {
        this.point += point;
    }
    void LateUpdate()
    {
        if (FightState.instance.gameState != GameState.Run)
            return;
        time += Time.deltaTime;
        // Slots and ranks update at most every 0.2 s, and points added in between are summed into
        // one Add.
        if (time < 0.2f)
            return;
        for (int i = 0; i < grid.Length; i++)
        {
            grid[i].Add(point);
        }
        point = 0;
        time = 0;
        // Swap sort from high to low, for example gamePoint [10, 30, 20, 5] becomes [30, 20, 10,
        // 5].
        for (int i=0;i<users.Count;i++)
        {
            for (int j = i+1; j < users.Count; j++)
            {
                if (users[i].gamePoint < users[j].gamePoint)
                {
                    AIModel temp = users[j];
                    users[j] = users[i];
                    users[i] = temp;
                }
            }
        }

        for (int i = 0; i < 4; i++)
        {
            grid[i].CheckLater(users[i] , i + 1);
        }
    }

    public bool PlayerDead()
    {
        int deadCount = 0;
        for (int i = 0; i < users.Count; i++)
        {
            if (users[i].uid == GameCache.user.id)
                users[i].dead = true;
            if (users[i].dead)
                deadCount++;
        }
        // All four dead ends the race, and the caller opens the resurgence page at once.
        if (deadCount == 4)
        {
            return true;
        }
        StartCoroutine(laterUpPoint());
        return false;
    }

    IEnumerator laterUpPoint()
    {
        while(true)//防止加速用户页面没跑一截距离停止
        {
            int deadCount = 0;
            for (int i = 0; i < grid.Length; i++)
            {
                // Each 0.2 s tick adds 33 to every slot until all four runners are dead.
                grid[i].Add(33);
            }
            for (int i = 0; i < users.Count; i++)
            {
                for (int j = i + 1; j < users.Count; j++)
                {
                    if (users[i].gamePoint < users[j].gamePoint)
                    {
                        AIModel temp = users[j];
                        users[j] = users[i];
                        users[i] = temp;
                    }
                }
            }

            for (int i = 0; i < 4; i++)
            {
                if (users[i].dead)
                    deadCount++;
                grid[i].CheckLater(users[i], i + 1);
            }

            if (deadCount==4)
            {
                Fight_UI.instance.ResurgenceOpen();
                yield break;
            }
            yield return new WaitForSeconds(0.2f);
        }
        
    }

    public void SetAllDead()
    {
        for (int i = 0; i < users.Count; i++)
        {
            if (users[i].dead)
                continue;
            users[i].dead = true;
            // Runners still alive are marked dead with their score raised by 30%, for example 200
            // becomes 260, before the final ranking.
            users[i].gamePoint *= 1.3f;
        }

        for (int i = 0; i < users.Count; i++)
        {
            for (int j = i + 1; j < users.Count; j++)
            {
                if (users[i].gamePoint < users[j].gamePoint)
                {
                    AIModel temp = users[j];
                    users[j] = users[i];
                    users[i] = temp;
                }
            }
        }

        for (int i = 0; i < 4; i++)
        {
            grid[i].CheckLater(users[i], i + 1);
        }
        Fight_UI.instance.ResurgenceOpen();
    }
}
