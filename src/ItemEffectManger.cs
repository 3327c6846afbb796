using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The runner's pickup effects. Each one sets the FightState flags and timers it drives, the timed
/// ones show a HUD timer that drains with them, and each ends by itself when its time runs out.
/// It sits on its own object under the runner with the magnet's trigger collider, whose contacts
/// the engine reports to OnTriggerEnter.
/// </summary>
public class ItemEffectManger : MonoBehaviour
{
    /// <summary>
    /// Seconds of invincibility after a revival and after landing from a flight.
    /// </summary>
    const float ResurWudiTime = 3f;
    const float FlyDownWudiTime = 2f;
    /// <summary>
    /// Speed added while invincible.
    /// </summary>
    const float WudiSpeedUp = 50f;
    /// <summary>
    /// The runner's scale while bigger.
    /// </summary>
    const float BigScale = 2f;
    /// <summary>
    /// Seconds over which a speed strip's push wears off.
    /// </summary>
    const float SpeedStripTime = 1f;
    /// <summary>
    /// The HUD icon (item id) of each effect that has a HUD timer.
    /// </summary>
    static readonly Dictionary<GameItemType, int> icons = new Dictionary<GameItemType, int>
    {
        { GameItemType.Magnet, (int)ItemCode.maget },
        { GameItemType.SuperShoe, (int)ItemCode.supershoe },
        { GameItemType.Wudi, (int)ItemCode.wudi },
    };
    private Dictionary<GameItemType, Fight_EffectGrid> grids = new Dictionary<GameItemType, Fight_EffectGrid>();
    private Dictionary<GameItemType, float> lengths = new Dictionary<GameItemType, float>();
    private float bigTime;
    private float speedTime;

    /// <summary>
    /// Ends every running effect. Wudi.isresur is left as it is: a revival sets it just before.
    /// </summary>
    public void init()
    {
        Close(GameItemType.Magnet);
        Close(GameItemType.SuperShoe);
        Close(GameItemType.Wudi);
        Close(GameItemType.ToBig);
        Close(GameItemType.S_Speed);
        Close(GameItemType.Shield);
        Close(GameItemType.Lianji);
    }

    /// <summary>
    /// Starts the effect as OpenNoGrid does and shows its HUD timer; picking up one that is still
    /// running starts its time again on the same timer.
    /// </summary>
    public void Open(GameItemType type, int value)
    {
        OpenNoGrid(type, value);
        if (!icons.ContainsKey(type))
        {
            return;
        }
        if (!grids.ContainsKey(type))
        {
            grids.Add(type, Fight_UI.instance.GetEffectGrid());
        }
        grids[type].Open(icons[type]);
    }

    /// <summary>
    /// value is the item's effctnum: seconds for the timed effects (magnet, super shoe, invincible,
    /// bigger), charges for the shield and the combo shield, the push of a speed strip. Invincibility
    /// after a revival or a flight lasts its own time instead.
    /// </summary>
    public void OpenNoGrid(GameItemType type, int value)
    {
        FightState state = FightState.instance;
        switch (type)
        {
            case GameItemType.Magnet:
                state.magnetTime = lengths[type] = value;
                break;
            case GameItemType.SuperShoe:
                state.JumpHigh = true;
                state.superShoesTime = lengths[type] = value;
                break;
            case GameItemType.Wudi:
                state.Invincible = true;
                SpeedScript.instance.SpeedUpByWudi = WudiSpeedUp;
                state.wudiTime = lengths[type] = Wudi.isresur ? ResurWudiTime : Wudi.flydown ? FlyDownWudiTime : value;
                Wudi.isresur = false;
                Wudi.flydown = false;
                break;
            case GameItemType.ToBig:
                state.Bigger = true;
                PlayerController_Fight.instance.transform.localScale = Vector3.one * BigScale;
                bigTime = lengths[type] = value;
                break;
            case GameItemType.S_Speed:
                SpeedScript.instance.speedUpSp = value;
                SpeedScript.instance.SpeedUpBySpeed = value;
                speedTime = lengths[type] = SpeedStripTime;
                break;
            case GameItemType.Shield:
                state.Shield = value;
                break;
            case GameItemType.Lianji:
                state.lianji_shield = value;
                break;
        }
    }

    /// <summary>
    /// Ends the effect at once and takes down its HUD timer.
    /// </summary>
    public void Close(GameItemType type)
    {
        FightState state = FightState.instance;
        switch (type)
        {
            case GameItemType.Magnet:
                state.magnetTime = 0;
                break;
            case GameItemType.SuperShoe:
                state.JumpHigh = false;
                state.superShoesTime = 0;
                break;
            case GameItemType.Wudi:
                state.Invincible = false;
                state.wudiTime = 0;
                SpeedScript.instance.SpeedUpByWudi = 0;
                break;
            case GameItemType.ToBig:
                state.Bigger = false;
                PlayerController_Fight.instance.transform.localScale = Vector3.one;
                bigTime = 0;
                break;
            case GameItemType.S_Speed:
                SpeedScript.instance.speedUpSp = 0;
                SpeedScript.instance.SpeedUpBySpeed = 0;
                speedTime = 0;
                break;
            case GameItemType.Shield:
                state.Shield = 0;
                break;
            case GameItemType.Lianji:
                state.lianji_shield = 0;
                break;
        }
        if (grids.ContainsKey(type))
        {
            grids[type].Over();
            grids.Remove(type);
        }
    }

    /// <summary>
    /// Counts the timed effects down on game time, so they hold while the run is paused.
    /// </summary>
    void Update()
    {
        FightState state = FightState.instance;
        Tick(GameItemType.Magnet, ref state.magnetTime);
        Tick(GameItemType.SuperShoe, ref state.superShoesTime);
        Tick(GameItemType.Wudi, ref state.wudiTime);
        Tick(GameItemType.ToBig, ref bigTime);
        if (Tick(GameItemType.S_Speed, ref speedTime))
        {
            SpeedScript.instance.SpeedUpBySpeed = SpeedScript.instance.speedUpSp * speedTime / SpeedStripTime;
        }
    }

    /// <summary>
    /// Returns whether the effect is still running after this frame.
    /// </summary>
    bool Tick(GameItemType type, ref float left)
    {
        if (left <= 0)
        {
            return false;
        }
        left -= Time.deltaTime;
        if (left <= 0)
        {
            Close(type);
            return false;
        }
        if (grids.ContainsKey(type))
        {
            grids[type].fileimage.fillAmount = left / lengths[type];
        }
        return true;
    }

    /// <summary>
    /// The magnet's reach: while the magnet runs, the notes that come into it are pulled to the
    /// runner.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (FightState.instance.magnetTime <= 0)
        {
            return;
        }
        GameItem item = other.GetComponent<GameItem>();
        if (item != null)
        {
            item.HitByMagnet(PlayerController_Fight.instance.transform);
        }
    }
}
