// Stand-in of the game server that the game's NetIO.Post talks to. It listens on 127.0.0.1, takes
// the url-encoded forms the game posts (always with platformId) on the paths of Mapping.cs, and
// answers each with the ResultDTO envelope {state, result} (state 0 = success) from its own
// in-memory store of players (with their best score), friendships, friend requests, daily gifts,
// PK results and used gift codes, built up by what the game posts. The gift codes and the daily
// friend present are in gifts.json.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public class GameServer
{
    class Player
    {
        public int id, head, highScore;
        public string platformId, name;
        public HashSet<int> friends = new HashSet<int>();
        /// <summary>Ids of the players who asked to be my friend.</summary>
        public HashSet<int> requests = new HashSet<int>();
        /// <summary>The day I last sent a present to each friend.</summary>
        public Dictionary<int, DateTime> sent = new Dictionary<int, DateTime>();
        /// <summary>Unclaimed presents, one per sender (a second one adds to the count).</summary>
        public Dictionary<int, Present> presents = new Dictionary<int, Present>();
        public HashSet<string> usedCodes = new HashSet<string>();
        /// <summary>
        /// PK results sent to me ("name成功"/"name失败") and the day each came. getFriendMessage hands
        /// that day's ones each time: the lobby's poll asks it too, for its badge, before the inbox.
        /// </summary>
        public Dictionary<string, DateTime> messages = new Dictionary<string, DateTime>();
    }

    public class Present { public int friendid, code, count; }
    public class Reward { public int code, count; }
    public class Gifts { public Reward present; public Dictionary<string, Reward[]> codes; }

    static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
    readonly Gifts gifts;

    /// <summary>The address to set as GAME_SERVER_ADDRESS.</summary>
    public string Address { get; private set; }
    /// <summary>"path state" of every post answered, in order.</summary>
    public readonly List<string> Posts = new List<string>();

    public static void Main(string[] args)
    {
        GameServer server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 8080);
        server.Start();
        Console.WriteLine("Game server stand-in at " + server.Address + " (Ctrl+C stops it)");
        Thread.Sleep(Timeout.Infinite);
    }

    public GameServer(int port)
    {
        gifts = JsonSerializer.Deserialize<Gifts>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "gifts.json")), json);
        Address = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Address);
    }

    public static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    public void Start()
    {
        listener.Start();
        Task.Run(Serve);
    }

    public void Stop()
    {
        listener.Close();
    }

    async Task Serve()
    {
        while (true)
        {
            HttpListenerContext ctx;
            try { ctx = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            Reply(ctx);
        }
    }

    /// <summary>The path is the last segment of the URL, so any base path works.</summary>
    void Reply(HttpListenerContext ctx)
    {
        NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(ctx.Request.InputStream).ReadToEnd());
        string path = ctx.Request.Url.Segments.Last();
        int state;
        object result;
        byte[] body = new byte[0];
        if (Answer(path, form, out state, out result))
        {
            lock (Posts) Posts.Add(path + " " + state);
            Console.WriteLine(form["platformId"] + " " + path + " " + state);
            body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { state, result }, json));
            ctx.Response.ContentType = "application/json";
        }
        else ctx.Response.StatusCode = 404;
        ctx.Response.ContentLength64 = body.Length;
        ctx.Response.OutputStream.Write(body, 0, body.Length);
        ctx.Response.Close();
    }

    static object Show(Player p)
    {
        return new { p.id, p.name, p.head, p.highScore };
    }

    IEnumerable<Player> ByScore(IEnumerable<Player> list)
    {
        return list.OrderByDescending(p => p.highScore).ThenBy(p => p.id);
    }

    Player ById(int id)
    {
        return players.Values.FirstOrDefault(p => p.id == id);
    }

    /// <summary>
    /// False for a path the server does not have. A player not logged in yet gets -1; so does a uid
    /// that is no player.
    /// </summary>
    bool Answer(string path, NameValueCollection form, out int state, out object result)
    {
        state = 0;
        result = null;
        Player me;
        players.TryGetValue(form["platformId"] ?? "", out me);
        int uid;
        int.TryParse(form["uid"] ?? form["id"], out uid);
        Player other = ById(uid);
        if (path == "login")
        {
            if (me == null)
            {
                me = new Player { id = players.Count + 1, platformId = form["platformId"], name = form["name"] };
                int.TryParse(form["head"], out me.head);
                int.TryParse(form["highScore"], out me.highScore);
                players.Add(me.platformId, me);
            }
            result = me.id;
            return true;
        }
        string[] paths = { "worldRank", "friendRank", "getSendedList", "sendFriend", "deleteFriend", "recommend", "addFriend",
            "getAddFriend", "agreeFriend", "disagree", "getFriendMessage", "getPresent", "reName", "getGift",
            "fightOver", "sendFriendMessage" };
        if (!paths.Contains(path))
            return false;
        if (me == null)
        {
            state = -1;
            return true;
        }
        DateTime today = DateTime.Today;
        switch (path)
        {
            case "worldRank":
                List<Player> all = ByScore(players.Values).ToList();
                result = new { myRank = all.IndexOf(me) + 1, list = all.Take(50).Select(Show).ToArray() };
                break;
            case "friendRank":
                result = ByScore(me.friends.Select(ById).Append(me)).Select(Show).ToArray();
                break;
            case "getSendedList":
                result = me.sent.Where(s => s.Value == today).Select(s => s.Key).ToArray();
                break;
            case "sendFriend":
                DateTime day;
                if (!me.friends.Contains(uid))
                    state = -1;
                else if (me.sent.TryGetValue(uid, out day) && day == today)
                    state = -2;
                else
                {
                    me.sent[uid] = today;
                    Present p;
                    if (!other.presents.TryGetValue(me.id, out p))
                        other.presents[me.id] = p = new Present { friendid = me.id, code = gifts.present.code };
                    p.count += gifts.present.count;
                }
                break;
            case "deleteFriend":
                me.friends.Remove(uid);
                if (other != null)
                    other.friends.Remove(me.id);
                break;
            case "recommend":
                result = ByScore(players.Values.Where(p => p != me && !me.friends.Contains(p.id))).Take(10).Select(Show).ToArray();
                break;
            case "addFriend":
                if (other == null || other == me)
                    state = -1;
                else
                    other.requests.Add(me.id);
                break;
            case "getAddFriend":
                result = me.requests.Select(ById).Select(Show).ToArray();
                break;
            case "agreeFriend":
                if (!me.requests.Remove(uid))
                    state = -1;
                else
                {
                    me.friends.Add(uid);
                    other.friends.Add(me.id);
                    other.requests.Remove(me.id);
                }
                break;
            case "disagree":
                me.requests.Remove(uid);
                break;
            case "getFriendMessage":
                result = new
                {
                    applys = me.requests.Select(ById).Select(Show).ToArray(),
                    messages = me.messages.Where(m => m.Value == today).Select(m => m.Key).ToArray(),
                    rewards = me.presents.Values.ToArray()
                };
                break;
            case "getPresent":
                Present got;
                if (!me.presents.Remove(uid, out got))
                    state = -1;
                else
                    result = new Reward { code = got.code, count = got.count };
                break;
            case "reName":
                me.name = form["name"];
                break;
            case "fightOver":
                int score;
                int.TryParse(form["score"], out score);
                me.highScore = Math.Max(me.highScore, score);
                break;
            case "sendFriendMessage":
                if (!me.friends.Contains(uid))
                    state = -1;
                else
                    other.messages[form["message"]] = today;
                break;
            case "getGift":
                Reward[] rewards;
                if (!gifts.codes.TryGetValue(form["giftId"] ?? "", out rewards))
                    state = -1;
                else if (!me.usedCodes.Add(form["giftId"]))
                    state = -2;
                else
                    result = rewards;
                break;
        }
        return true;
    }
}
