/*
 * Fills one contest card from server XML and shows the player's outcome. createContest parses the
 * data, fills the card's labels, caches best result and place in PlayerPrefs, fills the
 * leaderboard rows and starts a countdown. It then picks an end state: waiting for results, a
 * prize through showAdward, or an ended panel. checkContest refetches the contest by id and reruns
 * createContest, and Play saves the contest's settings before loading the splash scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using UnityScript.Lang;

/// <summary>
/// One leaderboard row: position, login and score labels, filled by createContest.
/// </summary>
[System.Serializable]
public class member : object
{
	public Text login;
	public Text score;
	public Text number;
}

[System.Serializable]
public class IContest : MonoBehaviour
{
	public string idContest;
	/// <summary>
	/// Indexed by leaderboard position minus one, so it must hold at least as many rows as the
	/// players count in the contest data.
	/// </summary>
	public member[] players;
	public int prgs;
	public int target;
	public string location;
	public int id;
	public GameObject disconnect;
	public Text waitResultText;
	public bool waitResult;
	/// <summary>
	/// Taken from the contest data; 1 together with an expired timer lets a prize be shown.
	/// </summary>
	public int awarded;
	public Text waitResultBusy;
	public GameObject resultPanel;
	public GameObject endedPanel;
	public bool finish;
	public UITimer timer;
	/// <summary>
	/// Counts fixed steps for the dot animation and advances only while waitResult is true.
	/// </summary>
	private int fr;

	public virtual void Start()
	{
		// With no server connection, the disconnect overlay is shown when the card starts.
		if (!Server.isConnect)
		{
			disconnect.SetActive(true);
		}
	}

	public virtual bool createContest( string data, int numContest )
	{
		XMLParse xml = new XMLParse();
		// If the XML does not parse, this returns false before any label is changed.
		if (!xml.setXml(data))
		{
			return false;
		}
		((Text) transform.Find("title/Text").GetComponent(typeof(Text))).text = xml.getValue("/data/NAME");
		id = UnityBuiltins.parseInt(xml.getValue("/data/ID"));
		int first = UnityBuiltins.parseInt(xml.getValue("/data/F_PRIZE"));
		int second = UnityBuiltins.parseInt(xml.getValue("/data/S_PRIZE"));
		int third = UnityBuiltins.parseInt(xml.getValue("/data/T_PRIZE"));
		int fourth = UnityBuiltins.parseInt(xml.getValue("/data/FS_PRIZE"));
		int fifth = UnityBuiltins.parseInt(xml.getValue("/data/SS_PRIZE"));
		int sixth = UnityBuiltins.parseInt(xml.getValue("/data/TS_PRIZE"));
		((Text) transform.Find("podium/1/cash/value").GetComponent(typeof(Text))).text = xml.getValue("/data/F_PRIZE");
		((Text) transform.Find("podium/2/cash/value").GetComponent(typeof(Text))).text = xml.getValue("/data/S_PRIZE");
		((Text) transform.Find("podium/3/cash/value").GetComponent(typeof(Text))).text = xml.getValue("/data/T_PRIZE");
		((Text) transform.Find("podium/second/1/prize_value").GetComponent(typeof(Text))).text = xml.getValue("/data/FS_PRIZE");
		((Text) transform.Find("podium/second/2/prize_value").GetComponent(typeof(Text))).text = xml.getValue("/data/SS_PRIZE");
		((Text) transform.Find("podium/second/3/prize_value").GetComponent(typeof(Text))).text = xml.getValue("/data/TS_PRIZE");
		((Text) transform.Find("result/name").GetComponent(typeof(Text))).text = xml.getValue("/data/bestResult") + " SCORES";
		// Keyed per contest id: id 7 writes IContest_7_BESTRESULT and, further down,
		// IContest_7_PLACE.
		PlayerPrefs.SetInt("IContest_" + id + "_BESTRESULT", UnityBuiltins.parseInt(xml.getValue("/data/bestResult")));
		// An empty countGames value shows a dash instead of a blank label.
		if (xml.getValue("/data/countGames") != string.Empty)
		{
			((Text) transform.Find("count_games/name").GetComponent(typeof(Text))).text = xml.getValue("/data/countGames");
		}
		else
		{
			((Text) transform.Find("count_games/name").GetComponent(typeof(Text))).text = "-";
		}
		int selfplace = UnityBuiltins.parseInt(xml.getAttributes("/data/players", "selfplace"));
		((Text) transform.Find("player_place/name").GetComponent(typeof(Text))).text = selfplace + string.Empty;
		// A place of 0 is shown as a dash, and the next preference write saves that dash.
		if (selfplace == 0)
		{
			((Text) transform.Find("player_place/name").GetComponent(typeof(Text))).text = "-";
		}
		PlayerPrefs.SetString("IContest_" + id + "_PLACE", ((Text) transform.Find("player_place/name").GetComponent(typeof(Text))).text);
		location = xml.getValue("/data/LOCATION");
		((Text) transform.Find("location/name").GetComponent(typeof(Text))).text = location;
		string count = xml.getAttributes("/data/players", "count");
		int i;
		// Row i shows position i+1, using the login element whose num attribute is i+1. Colours
		// are set on every pass, so a rebuilt card does not keep an old green highlight.
		for (i = 0; i < UnityBuiltins.parseInt(count); i++)
		{
			string login = xml.getAttributes("/data/players/login[@num=\"" + (i+1) + "\"]", "login");
			if (login == Player.login)
			{
				players[i].login.color = new Color32(154, 222, 40, 255);
				players[i].score.color = new Color32(154, 222, 40, 255);
			}
			else
			{
				players[i].login.color = new Color32(255, 255, 255, 255);
				players[i].score.color = new Color32(255, 255, 255, 255);
			}
			players[i].number.text = string.Empty + (i+1);
			players[i].login.text = login;
			players[i].score.text = xml.getAttributes("/data/players/login[@num=\"" + (i+1) + "\"]", "result");
		}
		RectTransform rect;
		// The rows' container sits three levels above a login label; 10 players make it 170.7
		// high, at a fixed width of 388.
		rect = (RectTransform) players[0].login.gameObject.transform.parent.parent.parent.gameObject.GetComponent(typeof(RectTransform));
		rect.sizeDelta = new Vector2(388, 17.07f*UnityBuiltins.parseInt(count));
		int time = UnityBuiltins.parseInt(xml.getValue("/data/time"));
		// The timer type is offset by the contest id: id 5 gives type 125.
		timer.type = 120+id;
		timer.startTimerType(time);
		awarded = UnityBuiltins.parseInt(xml.getValue("/data/awarded"));
		int prize = 0;
		// A time below 1 means the contest is over. If it is not yet awarded, the card waits; once
		// awarded it shows either a prize or the ended panel. Any other case leaves the result
		// panel unchanged.
		if (time < 1 && awarded == 0)
		{
			waitResult = true;
			resultPanel.transform.Find("WaitResult").gameObject.active = true;
			resultPanel.transform.Find("bg (1)").gameObject.active = true;
		}
		else if (awarded == 1 && time < 1 && selfplace > 0)
		{
			// Prize tiers by place: 1 to 3 get the first, second or third prize; 4 to 10 the
			// fourth; 11 to 50 the fifth; 51 to 100 the sixth; above 100 nothing. Place 27, for
			// example, gets SS_PRIZE.
			if (selfplace < 4)
			{
				int place = selfplace;
				if (place == 1)
				{
					prize = first;
				}
				else if (place == 2)
				{
					prize = second;
				}
				else if (place == 3)
				{
					prize = third;
				}
				showAdward(prize, selfplace);
			}
			else if (selfplace > 3 && selfplace < 11)
			{
				prize = fourth;
				showAdward(prize, selfplace);
			}
			else if (selfplace > 10 && selfplace < 51)
			{
				prize = fifth;
				showAdward(prize, selfplace);
			}
			else if (selfplace > 50 && selfplace < 101)
			{
				prize = sixth;
				showAdward(prize, selfplace);
			}
			else if (selfplace > 100)
			{
				showAdward(0, selfplace);
			}
		}
		else if (selfplace == 0 && awarded == 1 && time < 1)
		{
			// An awarded contest with no place for the player shows only the ended panel and its
			// background.
			endedPanel.active = true;
			Debug.Log("ХЕР");
			resultPanel.transform.Find("bg (1)").gameObject.active = true;
		}
		return false;
	}

	public virtual void setPlayers()
	{
	}

	public virtual void showAdward( int prize, int place )
	{
		// Stops the waiting animation, then picks a layout: above 100 shows a lose marker, 1 to 3
		// each have their own award object, and other places show one medal with the place number.
		resultPanel.SetActive(true);
		resultPanel.transform.Find("results").gameObject.active = true;
		resultPanel.transform.Find("bg (1)").gameObject.active = true;
		waitResult = false;
		resultPanel.transform.Find("WaitResult").gameObject.active = false;
		if (place > 100)
		{
			((Text) resultPanel.transform.Find("results/Award/medal/place").GetComponent(typeof(Text))).text = place + string.Empty;
			resultPanel.transform.Find("results/podium/lose").gameObject.active = true;
			resultPanel.transform.Find("results").gameObject.active = true;
			waitResult = false;
		}
		else if (place < 4)
		{
			resultPanel.transform.Find("results").gameObject.active = true;
			resultPanel.transform.Find("results/Award/" + place).gameObject.active = true;
			resultPanel.transform.Find("results/podium/prize").gameObject.active = true;
			((Text) resultPanel.transform.Find("results/podium/prize").GetComponent(typeof(Text))).text = prize + string.Empty;
			Player.check();
			waitResult = false;
		}
		else
		{
			resultPanel.transform.Find("results").gameObject.active = true;
			resultPanel.transform.Find("results/Award/medal").gameObject.active = true;
			resultPanel.transform.Find("results/Award/medal/place").gameObject.active = true;
			((Text) resultPanel.transform.Find("results/Award/medal/place").GetComponent(typeof(Text))).text = place + string.Empty;
			resultPanel.transform.Find("results/podium/prize").gameObject.active = true;
			((Text) resultPanel.transform.Find("results/podium/prize").GetComponent(typeof(Text))).text = prize + string.Empty;
			Player.check();
			waitResult = false;
		}
	}

	public virtual void Play()
	{
		// All values are written before the scene load starts; LevelForLoad is the level number
		// resolved from the location name.
		PlayerPrefs.SetInt("IContestID", id);
		PlayerPrefs.SetInt("IContest_" + id + "_PROGRESS", prgs);
		PlayerPrefs.SetInt("LevelForLoad", Locations.getNumByName(location));
		PlayerPrefs.SetInt("ResetDeath", 0);
		PlayerPrefs.SetInt("NumContestInMenu", 3);
		Application.LoadLevelAsync("splash");
	}

	public virtual void FixedUpdate()
	{
		if (waitResult)
		{
			// Every 25 fixed steps the dots go from . to .. to ... and back to .; any other text
			// stays as it is.
			if (fr%25 == 0)
			{
				string busy = waitResultBusy.text;
				if (busy == ".")
				{
					waitResultBusy.text = "..";
				}
				else if (busy == "..")
				{
					waitResultBusy.text = "...";
				}
				else if (busy == "...")
				{
					waitResultBusy.text = ".";
				}
			}
			fr++;
		}
	}

	public virtual void checkContest()
	{
		Debug.Log("Здрасьте");
		// Fetches this contest's data by id and rebuilds the card, which refreshes the rows, the
		// timer and the result state.
		string contest = Server.InternationalContest.checkContest(id + string.Empty);
		createContest(contest, id);
	}

	public virtual void Main()
	{
	}
}
