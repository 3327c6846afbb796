using UnityEngine;

/// <summary>
/// A music section on the road (its collider is in layer "music"). The runner enters it
/// (PlayerController_Fight.OnTriggerEnter opens it), then each of its notes is graded: a swipe of
/// the asked kind near the next note scores it by its distance (CheckNextMusic: under 10 perfect,
/// under 20 good, else bad) and feeds the combo; a wrong swipe, or passing a note by more than
/// MissDistance, misses it and breaks the combo. After the last note the section lets the runner go
/// (ExitMusic).
/// </summary>
public class MusicTrigger : MonoBehaviour
{
    /// <summary>
    /// How far past a note the runner may be before it counts as missed.
    /// </summary>
    const float MissDistance = 20f;
    /// <summary>
    /// The swipe the notes ask for, as a TouchState value (1 up, 2 down, 3 left, 4 right). 6 is a long
    /// note: the runner rides it with MusicEffect shown, no swipe needed, and each note passed adds to
    /// the combo (LongMusicPoint), the last one as a perfect.
    /// </summary>
    public int clicktype;
    /// <summary>
    /// The notes, in running order.
    /// </summary>
    [SerializeField]
    private Transform[] points;
    private PlayerController_Fight player;
    private int next;

    public void Open(PlayerController_Fight player)
    {
        this.player = player;
        next = 0;
    }

    public void Check(TouchState state)
    {
        if (clicktype == 6)
        {
            return;
        }
        if ((int)state == clicktype)
        {
            player.CheckNextMusic(true, Mathf.Abs(points[next].position.z - player.transform.position.z));
        }
        else
        {
            player.CheckNextMusic(false);
        }
        Next();
    }

    void Update()
    {
        if (player == null)
        {
            return;
        }
        float z = player.transform.position.z;
        if (clicktype == 6)
        {
            while (player != null && z >= points[next].position.z)
            {
                player.LongMusicPoint(next + 1, next + 1 == points.Length);
                Next();
            }
        }
        else if (z > points[next].position.z + MissDistance)
        {
            player.CheckNextMusic(false);
            Next();
        }
    }

    void Next()
    {
        next++;
        if (next == points.Length)
        {
            Exit(false);
        }
    }

    void Exit(bool lose)
    {
        PlayerController_Fight p = player;
        player = null;
        p.ExitMusic(lose);
    }

    /// <summary>
    /// Hidden with the runner still in it (the runner died), the section lets the runner go and the
    /// combo is lost.
    /// </summary>
    void OnDisable()
    {
        if (player != null)
        {
            Exit(true);
        }
    }
}
