/*
 * Shared game constants and callback signatures: enums for sprite categories, game states, level
 * item kinds, shop item codes, item movement, swipe directions, task kinds and player states, plus
 * delegates for column, money, grid and generic callbacks.
 */
using UnityEngine;

public enum spriteType
{
    Base = 0,
    Item = 1,
    RoomItem = 2,
    Head = 3,
    Name = 4,
    Music = 5
}
public enum GameState
{
    Start = 0,
    Pause = 1,
    Run = 10,
    Dead = 11
}
public enum GameItemType
{
    Note = 0,
    Candy = 1,
    Floor = 2,
    Block = 3,
    Speed = 4,
    JumpTwo = 5,
    Roll = 6,
    SuperShoe = 7,
    Shield = 8,
    Magnet = 9,
    Wudi = 10,
    TimePoint = 11,
    /// <summary>
    /// NoteDraw has no explicit value, so it takes 12 and each later member counts up by one,
    /// ending with GuindFly at 34; inserting a member here shifts every value after it.
    /// </summary>
    NoteDraw,
    CandyDraw,
    Tavern,
    ITEMPOSITION,
    NextPosition,
    FriendPoint,
    S_Jump,
    S_Speed,
    S_TurnRight,
    S_TurnLeft,
    S_Wudi,
    DownBlock,
    Fly,
    shadow,
    Item ,
    ToBig,
    Music,
    FlyNote,
    MusicTrigger,
    GuindOver,
    Baxiang,
    Lianji,
    GuindFly,
}
public enum ItemCode
{
    wudi = 30006,
    Double = 30003,
    maget = 30005,
    Candy = 30008,
    Note = 30007,
    Tarvern = 31015,
    supershoe = 30004,
    None = 0,
    /// <summary>
    /// Role shares 30005 with maget, and Suit shares 30006 with wudi, so each pair compares equal
    /// and a number cast back gives only one name.
    /// </summary>
    Role = 30005 ,
    Suit = 30006,
    board = 30010,
    Paint = 30011,
    nail = 30012,
    Item = 30013,
    Room = 30014,
    Swing = 30015,
    music = 30016
}
public enum DeadType
{
    type1 = 1,
    type2 = 2
}
public enum ItemMoveType
{
    RollMove = 0,
    Down = 1,
    Move = 2,
    Enter = 3,
    Start = 4,
    GuindLeft = 5,
    GuindRight = 6,
    GuindUp = 7,
    GuindDown = 8,
    /// <summary>
    /// MusicDown and MusicOut become 9 and 10, following GuindDown.
    /// </summary>
    MusicDown,
    MusicOut,
}
public enum MotionType
{
    Up = 1,
    Down = 2,
    Left = 3,
    Right = 4
}
/// <summary>
/// Up, Down, Left and Right have the same values 1 to 4 as in MotionType, so an int cast between
/// them keeps the direction; None adds 0.
/// </summary>
public enum TouchState
{
    None = 0,
    Up = 1,
    Down = 2,
    Left = 3,
    Right = 4
}
public enum TaskType
{
    Run = 1,
    Collect = 2,
    Motion = 3,
    Use = 4,
    ReSurgence = 6,//复活次数
    Tarven = 7,
    Party = 8,
    RefreshRecond = 9,
    Buy = 10,
    OwnCoat = 12,
    AddFirend = 13,
    TavernGetNote = 14,
    OwnItem = 15,
    PVP = 18,
    SendPresent = 19,
    FriendPVP = 20,
    OwnMusic = 21,
    CompMusic = 22,
    OwnWing = 23,
    TavernGetItem = 24,
    ComboContinue = 25,//连击
    Combo = 26,//Combo
    
}
public enum PlayerState
{
    None = 0,
    None_ver = 1,
    Jump = 2,
    Roll = 3,
    Drop = 4,
    Curve_ver = 5,
    None_Hor = 6,
    Left = 7,
    Right = 8,
    Fly = 9
}
public delegate void ColStop(int col);
//notify hall refresh;
public delegate void MoneyRefresh();
//gridpanel  callback
public delegate void GridClick(int value,Vector3 pos);

public delegate void CallBack();
public delegate void CallBack<T>(T value);
public delegate void ErrorCallBack(string error);
