// Stand-in for the game's server: a small HTTP server on 127.0.0.1 answering the paths that
// src/Server.cs and its callers ask for, keeping players, GOB rooms and contest results in memory.
// Alone: dotnet run --project stubs/GameServer -- PORT (default 8080).
// In-process: var s = new GameServer.ServerStandIn(); s.Start(0); Server.host = "127.0.0.1:" + s.Port; ... s.Stop();
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace GameServer
{
	public class ServerStandIn
	{
		private class Player
		{
			public string Login, Gcm = string.Empty;
			public bool Online;
			public Dictionary<string, string> Values = new Dictionary<string, string>(NewPlayer);
		}

		private class Seat
		{
			public string Device;
			public int Score, Agree;
		}

		private class Room
		{
			public string Location, Trick = "NULL";
			public int Run;
			public List<Seat> Seats = new List<Seat>();
			public HashSet<string> Done = new HashSet<string>();
		}

		// A new player holds what Settings.DeleteData gives and the skills Skills.createConfig sends;
		// update 1 says the server holds gold and skills (Player.check). updateValue sets these names.
		private static readonly Dictionary<string, string> NewPlayer = new Dictionary<string, string>
		{
			{ "cash", "15000" }, { "gold", "3" }, { "articles", "61|51" }, { "countMission", "0" },
			{ "scoreOnLevelMission", "400" }, { "bestScoreMission", "100" },
			{ "skills", "0|0|0|0|0|1|1|0|0|0|1|0|0|1|1|0|1|0|0|0" }, { "update", "1" }, { "language", "en" }
		};

		// Server settings sent with every profile: seconds between free-gold videos and regular ads,
		// store link and the in-app prices UICostIAP shows.
		private static readonly Dictionary<string, string> Settings = new Dictionary<string, string>
		{
			{ "deltaGoldAds", "600" }, { "regularAdsDelta", "180" }, { "gpLink", string.Empty },
			{ "iap_cash_tent", "0.99" }, { "iap_cash_oht", "4.99" }, { "iap_gold_ohat", "1.99" }, { "iap_gold_otath", "9.99" },
			{ "iap_cash_ft", "2.99" }, { "iap_gold_f", "0.99" }, { "iap_cash_fht", "9.99" }, { "iap_gold_fh", "4.99" },
			{ "iap_noads", "1.99" }, { "iap_doublecash", "2.99" }, { "iap_norepair", "2.99" },
			{ "iap_openallmaps", "3.99" }, { "iap_bmxtwentyfour", "1.99" }
		};

		private static readonly XElement Catalog = XElement.Parse(
			"<data><info><count>3</count></info><items>"
			+ "<item num=\"1\" ID=\"1\" PRICE=\"500\" CATEGORY=\"paint\" FORMAT=\".png\" NAME=\"Black frame\" />"
			+ "<item num=\"2\" ID=\"3\" PRICE=\"1200\" CATEGORY=\"paint\" FORMAT=\".png\" NAME=\"Red frame\" />"
			+ "<item num=\"3\" ID=\"2\" PRICE=\"800\" CATEGORY=\"paint\" FORMAT=\".png\" NAME=\"Blue frame\" />"
			+ "</items></data>");

		private static readonly XElement BotSet = XElement.Parse(
			"<root><deltaWR>4</deltaWR><chanceBOTWin>30</chanceBOTWin><maxSkill>5</maxSkill><QmaxSP>1.5</QmaxSP></root>");

		private static readonly Dictionary<string, string[]> Notice = new Dictionary<string, string[]>
		{
			{ "en", new[] { "A new version of the game is out! ", "Update it from the store ", "to get the new levels and bikes." } },
			{ "ru", new[] { "Вышла новая версия игры! ", "Обновите её в магазине, ", "чтобы получить новые уровни и байки." } }
		};

		// GOBot.cs draws name num 1..2331 and UILocalContest 0..count-1, so the base holds 2332 names.
		private static readonly string[] First = { "Red", "Fast", "Wild", "Dark", "Lucky", "Crazy", "Silent", "Iron", "Flying", "Little", "Big", "Mad" };
		private static readonly string[] Second = { "Fox", "Rider", "Wolf", "Hawk", "Jumper", "Wheel", "Rocket", "Tiger", "Spoke", "Pedal", "Ghost", "Bear" };

		private static readonly XElement Names = new XElement("data", new XElement("info", new XElement("count", 2332)),
			new XElement("login", Enumerable.Range(0, 2332).Select(k => new XElement("name", new XAttribute("num", k),
				First[k % 12] + Second[k / 12 % 12] + (k < 144 ? string.Empty : (k / 144).ToString())))));

		// A blank 1x1 PNG for every catalog image.
		private static readonly byte[] Blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGP4DwQACfsD/fteaysAAAAASUVORK5CYII=");

		// The version the profile and CheckUpdateApplication compare with Application.version.
		public string CurrentVersion = Environment.GetEnvironmentVariable("GAME_VERSION") ?? "1.0";

		public int Port { get; private set; }

		private readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
		private readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
		private readonly Dictionary<string, int[]> contest = new Dictionary<string, int[]>();
		private readonly Dictionary<string, Queue<string>> pushes = new Dictionary<string, Queue<string>>();
		private readonly DateTime contestEnd = DateTime.UtcNow.AddDays(7);
		private int lastRoom;
		private HttpListener listener;

		public static void Main(string[] args)
		{
			ServerStandIn server = new ServerStandIn();
			server.Start(args.Length > 0 ? int.Parse(args[0]) : 8080);
			Console.WriteLine("Game server stand-in on http://127.0.0.1:" + server.Port + "/");
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>Listens on 127.0.0.1:port; port 0 picks a free one, read back from Port.</summary>
		public void Start(int port)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Port = port;
			Task.Run(Loop);
		}

		public void Stop()
		{
			listener.Close();
		}

		/// <summary>
		/// Takes the next message the server pushed to a device ("IG_room_login" on an invite), which the
		/// push plugin would write into PlayerPrefs "Smsg"; null when there is none.
		/// </summary>
		public string TakeMessage(string deviceID)
		{
			lock (this) return pushes.TryGetValue(deviceID, out Queue<string> q) && q.Count > 0 ? q.Dequeue() : null;
		}

		private async Task Loop()
		{
			while (true)
			{
				HttpListenerContext c;
				try { c = await listener.GetContextAsync(); }
				catch (Exception) { return; }
				byte[] body = null;
				try
				{
					string path = c.Request.Url.AbsolutePath;
					lock (this) body = path.StartsWith("/data/Shop/items/") ? Image(path)
						: Answer(path, c.Request.QueryString) is string text ? Encoding.UTF8.GetBytes(text) : null;
					c.Response.StatusCode = body == null ? 404 : 200;
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(e);
					c.Response.StatusCode = 500;
				}
				try
				{
					if (body != null) c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				}
				catch (Exception) { } // the client stopped waiting
			}
		}

		private static string Xml(XElement e)
		{
			return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + e.ToString(SaveOptions.DisableFormatting);
		}

		private Player Get(string deviceID)
		{
			if (!players.TryGetValue(deviceID ?? string.Empty, out Player p)) players[deviceID ?? string.Empty] = p = new Player();
			return p;
		}

		private string LoginOf(string deviceID)
		{
			return players.TryGetValue(deviceID, out Player p) && p.Login != null ? p.Login : string.Empty;
		}

		private Room RoomOf(NameValueCollection q)
		{
			return rooms.TryGetValue(q["id"] ?? string.Empty, out Room r) ? r : null;
		}

		private string Answer(string path, NameValueCollection q)
		{
			string dev = q["deviceID"] ?? string.Empty;
			Room room = RoomOf(q);
			Seat seat = room?.Seats.Find(s => s.Device == dev);
			switch (path)
			{
				case "/checkConnect.php":
					return "true";
				case "/player/online.php":
					Get(dev).Online = true;
					return "true";
				case "/player/regPlayer.php":
					string login = q["login"] ?? string.Empty;
					if (!Regex.IsMatch(login, "^[A-Za-z0-9_]+\\z")) return "ERR_LOGIN_NO_CORR";
					if (players.Values.Any(p => p.Login == login)) return "ERR_USER_IS_BE";
					Get(dev).Login = login;
					Get(dev).Gcm = q["gcm_id"] ?? string.Empty;
					return "true";
				case "/player/getLoginByDeviceID.php":
					if (!players.TryGetValue(dev, out Player player) || player.Login == null) return "ERR_NO_FOUND_USER";
					return Xml(new XElement("data", new XElement("LOGIN", player.Login), new XElement("gcm_id", player.Gcm),
						new XElement("currentVersion", CurrentVersion),
						player.Values.Concat(Settings).Select(v => new XElement(v.Key, v.Value))));
				case "/player/updateValue.php":
					Player sender = Get(q["DeviceID"]);
					if (!sender.Values.ContainsKey(q["data"] ?? string.Empty)) return "NULL";
					sender.Values[q["data"]] = q["value"] ?? string.Empty;
					return "true";
				case "/player/getVersion.php":
					string[] items = Notice[q["language"] == "ru" ? "ru" : "en"];
					return Xml(new XElement("data", items.Select((t, i) => new XElement("item", new XAttribute("num", i), t))));
				case "/player/searchPlayers.php":
					var found = players.Where(p => p.Value.Login != null && p.Value.Login.Contains(q["q"] ?? string.Empty, StringComparison.OrdinalIgnoreCase))
						.OrderBy(p => p.Value.Login, StringComparer.Ordinal).ToList();
					if (found.Count == 0) return "NULL";
					return Xml(new XElement("data", new XElement("count", found.Count), found.Select((p, i) => new XElement("login",
						new XAttribute("num", i), new XAttribute("deviceID", p.Key), new XAttribute("online", p.Value.Online ? 1 : 0), p.Value.Login))));
				case "/data/Shop/catalog.xml":
					return Xml(Catalog);
				case "/data/Championships/bot_name_base_local.xml":
					return Xml(Names);
				case "/GOB/BotSet.xml":
					return Xml(BotSet);
				case "/contest/currentContest.php":
					return Xml(new XElement("data", new XElement("contestID", 1)));
				case "/contest/sendResult.php":
					if (q["id"] != "1") return "NULL";
					if (!contest.TryGetValue(dev, out int[] mine)) contest[dev] = mine = new int[2];
					mine[0] = Math.Max(mine[0], int.Parse(q["result"]));
					mine[1]++;
					return "true";
				case "/contest/getInfo.php":
					return q["id"] == "1" ? ContestInfo(dev) : "NULL";
				case "/GOB/createRoom.php":
					rooms[(++lastRoom).ToString()] = new Room { Location = q["location"], Seats = { new Seat { Device = dev, Agree = 1 } } };
					return lastRoom.ToString();
				case "/GOB/invitePlayer.php":
					string enemy = q["enemy"] ?? string.Empty;
					if (room == null || room.Seats.Count > 3 || room.Seats.Exists(s => s.Device == enemy)) return "NULL";
					room.Seats.Add(new Seat { Device = enemy });
					if (!pushes.ContainsKey(enemy)) pushes[enemy] = new Queue<string>();
					pushes[enemy].Enqueue("IG_" + q["id"] + "_" + LoginOf(dev));
					return "true";
				case "/GOB/getInfo.php":
					if (room == null) return "NULL";
					return Xml(new XElement("data", new XElement("count", room.Seats.Count), new XElement("run", room.Run),
						new XElement("location", room.Location), new XElement("currentTrick", room.Trick),
						new XElement("players", room.Seats.Select((s, i) => new XElement("login", new XAttribute("num", i),
							new XAttribute("deviceID", s.Device), new XAttribute("score", s.Score), new XAttribute("agree", s.Agree), LoginOf(s.Device))))));
				case "/GOB/checkAgree.php":
					return seat == null ? "NULL" : seat.Agree.ToString();
				case "/GOB/setAgree.php":
					if (seat == null) return "NULL";
					seat.Agree = q["agree"] == "1" ? 1 : 0;
					// An invite declined leaves the room.
					if (seat.Agree == 0) Leave(room, seat);
					return "true";
				case "/GOB/deletePlayer.php":
					if (seat != null) Leave(room, seat);
					return "true";
				case "/GOB/deleteRoom.php":
					rooms.Remove(q["id"] ?? string.Empty);
					return "true";
				case "/GOB/setCurrentTrick.php":
					if (room == null) return "NULL";
					// "0": the setter landed no trick, so the turn passes on; the setter needs no result.
					if (q["trick"] == "0") NextRun(room);
					else
					{
						room.Trick = q["trick"];
						room.Done.Add(dev);
					}
					return "true";
				case "/GOB/sendResult.php":
					// Always true: the client repeats the call until it reads true.
					if (seat == null || room.Trick == "NULL" || !room.Done.Add(dev)) return "true";
					// Result 1 is a failed repeat and earns a letter of B.I.K.E.; four letters are out.
					if (q["result"] == "1") seat.Score++;
					if (room.Seats.All(s => s.Score > 3 || room.Done.Contains(s.Device))) NextRun(room);
					return "true";
			}
			return null;
		}

		private string ContestInfo(string dev)
		{
			var ranked = contest.OrderByDescending(r => r.Value[0]).ToList();
			int time = Math.Max(0, (int)(contestEnd - DateTime.UtcNow).TotalSeconds);
			contest.TryGetValue(dev, out int[] mine);
			return Xml(new XElement("data", new XAttribute("count", 1), new XElement("ID", 1), new XElement("NAME", "Weekly Contest"),
				new XElement("LOCATION", "New York City"), new XElement("F_PRIZE", 5000), new XElement("S_PRIZE", 3000),
				new XElement("T_PRIZE", 2000), new XElement("FS_PRIZE", 1000), new XElement("SS_PRIZE", 500), new XElement("TS_PRIZE", 200),
				new XElement("bestResult", mine == null ? 0 : mine[0]), new XElement("countGames", mine == null ? string.Empty : mine[1].ToString()),
				new XElement("players", new XAttribute("selfplace", ranked.FindIndex(r => r.Key == dev) + 1), new XAttribute("count", Math.Min(10, ranked.Count)),
					ranked.Take(10).Select((r, i) => new XElement("login", new XAttribute("num", i + 1), new XAttribute("login", LoginOf(r.Key)), new XAttribute("result", r.Value[0])))),
				new XElement("time", time), new XElement("awarded", time < 1 ? 1 : 0)));
		}

		private static void Leave(Room room, Seat seat)
		{
			int i = room.Seats.IndexOf(seat);
			room.Seats.RemoveAt(i);
			room.Done.Remove(seat.Device);
			if (i < room.Run) room.Run--;
			else if (room.Run >= room.Seats.Count) room.Run = 0;
		}

		// The turn goes to the next seat with fewer than four letters; the new round has no trick yet.
		private static void NextRun(Room room)
		{
			for (int k = 1; k <= room.Seats.Count; k++)
			{
				int next = (room.Run + k) % room.Seats.Count;
				if (room.Seats[next].Score < 4)
				{
					room.Run = next;
					break;
				}
			}
			room.Trick = "NULL";
			room.Done.Clear();
		}

		private static byte[] Image(string path)
		{
			// /data/Shop/items/<CATEGORY>/<ID>/card.png or texture<FORMAT> of a catalog item.
			string[] p = path.Substring("/data/Shop/items/".Length).Split('/');
			bool known = p.Length == 3 && Catalog.Descendants("item").Any(i => (string)i.Attribute("CATEGORY") == p[0]
				&& (string)i.Attribute("ID") == p[1] && (p[2] == "card.png" || p[2] == "texture" + (string)i.Attribute("FORMAT")));
			return known ? Blank : null;
		}
	}
}
