/*
 * Controls two audio sources: background plays the level music, and otherAS, loaded with a fixed
 * clip, plays while the background is paused. Awake also preloads several effect clips through
 * ABLoader.
 */
using System.Collections;
using UnityEngine;

public class Fight_SoundManger : MonoBehaviour
{
    [SerializeField]
    private AudioSource background;
    [SerializeField]
    private AudioSource otherAS;
    public static Fight_SoundManger instance;
    void Awake()
    {
        instance = this;
        otherAS.clip = ABLoader.LoadFx(this, "70014");
        otherAS.Stop();
        ABLoader.LoadFx(this, "70006");
        ABLoader.LoadFx(this, "70005");
        ABLoader.LoadFx(this, "70007");
        ABLoader.LoadFx(this, "70030");
        ABLoader.LoadFx(this, "dimian_1");
    }
    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// With down, priority drops by 10 each frame for one second before the new music loads. If
    /// GameItemRule.musicName has no clip, music1 is used only when no clip is set yet. Priority
    /// then climbs by 10 per frame until it reaches 128; Unity treats 0 as the highest priority and
    /// 256 as the lowest.
    /// </summary>
    IEnumerator musicdown(bool down)
    {
        if (down)
        {
            float mytime = 0;
            while (mytime < 1)
            {
                mytime += Time.deltaTime;
                background.priority -= 10;
                yield return 0;
            }
        }
        background.priority = 0;
        AudioClip ac = ABLoader.LoadFx(this, GameItemRule.musicName);
        if (ac == null)
        {
            if (background.clip == null)
            {
                ac = ABLoader.LoadFx(this, "music1");
            }
            background.priority = 128;
        }
        background.clip = ac;
        background.Stop();
        if (GameCache.MusicOn)
            background.Play();
        while (background.priority < 128)
        {
            background.priority += 10;
            yield return 0;
        }
    }
    /// <summary>
    /// otherAS is played only when music is on, but the background is paused either way.
    /// </summary>
    public void Stop()
    {
        if (GameCache.MusicOn)
            otherAS.Play();
        background.Pause();
    }

    public void StopAll()
    {
        otherAS.Pause();
    }

    public void Go()
    {
        otherAS.Pause();
        if (GameCache.MusicOn)
            background.Play();
    }

    public void NormalMusic()
    {
        if (!GameCache.MusicOn)
        {
            return;
        }
        StartCoroutine(musicdown(false));

    }


    /// <summary>
    /// Plays a one-shot clip at this object's position; it is skipped when effects are off or the
    /// clip cannot be loaded.
    /// </summary>
    public void SubFx(string name)
    {
        if (!GameCache.FXOn)
        {
            return;
        }
        AudioClip ac = ABLoader.LoadFx(this, name);
        if (ac == null)
        {
            return;
        }
        AudioSource.PlayClipAtPoint(ac, transform.position);
    }
}
