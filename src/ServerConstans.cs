/*
 * Holds the server base address, the keys under which models are saved locally, and the data
 * shapes exchanged with the server.
 */
using RenleRo.JSON;

public class ServerConstans
{
    /// <summary>
    /// Read once at class initialisation: the GAME_SERVER_ADDRESS environment variable wins, else a
    /// fixed default. NetIO appends request paths directly, so the value needs its trailing slash.
    /// </summary>
    public readonly static string GAME_SERVER_ADDRESS = System.Environment.GetEnvironmentVariable("GAME_SERVER_ADDRESS") ?? "http://203.0.113.10:8080/KittyServerNew/";
}

/// <summary>
/// Storage keys; BuyGrid saves the user under User, and Tool writes the same literal.
/// </summary>
public class StringConst {
    public const string User = "User";
    public const string RoleIDS = "RoleIDS";
    public const string Role_ = "Role_";
    public const string suitWing = "suitWing";
    public const string Items = "Items";
    public const string Item_ = "Item_";
    /// <summary>
    /// The stored key is onceBuy_new, not onceBuy.
    /// </summary>
    public const string onceBuy = "onceBuy_new";
    public const string daymissions = "Day_Mission";
    public const string Day_Mission_com = "Day_Mission_com";
    public const string Over_Achieve = "Over_Achieve";
    public const string MissionState = "Mission_Id_";
    public const string giftReward = "giftReward";
}

public class FriendMessage
{
    public User[] applys;
    public string[] messages;
    public PresentModel[] rewards;
}

/// <summary>
/// Login reply carrying the user, session, server time and the owned wings, items, roles and
/// missions.
/// </summary>
public class LoginDTO
{
    public User user;
    public string session;
    public string servertime;
    public int[] suitWing;
    public int[] onceBuy;

    public UserItem[] items;
    public Role[] roles;

    public UserMission[] missions;

    public int create;
    public long createtime;
}

public class MissionDTO
{
    public int id;
	public int count;
}

public class PVPFights
{
    public User[] noteFights;
    public User[] candyFights;
}

public class PresentModel {
	public int friendid;
	public int code;
	public int count;
}

public class UserMission
{
    public int id;
    public int missionId;
    public int count;
    public int complete;
}

public class WorldRankDTO
{
    public int myRank;
    public User[] list;
}
