/// <summary>
/// Screen codes opened as (int)UIType.X; the same values as UICode (GameUIFinal.cs).
/// </summary>
public enum UIType
{
    PLAYER = UICode.PLAYER,
    RANK = UICode.RANK,
    MISSION = UICode.MISSION,
    Reward = UICode.REWARD,
    PLAY = UICode.FIGHT_READY,
    PAY = UICode.PAY,
    HTML = UICode.FIRST_PAY,
    HouseMusic = UICode.Music,
    SIGN = UICode.Sign,
    Friends = UICode.Friends,
    PVP = UICode.PVP,
    SetUpMusic = UICode.SetUpMusic,
    FIRST = UICode.FIRST,
    Gift = UICode.Gift,
    TITLE_LOGIN = UICode.GameTips,
    InfoPanel = UICode.InfoPanel,
}
