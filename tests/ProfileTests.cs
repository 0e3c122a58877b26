// J04-J06: rank and progress, the wallet header, statistics.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProfileTests
{
	/// <summary>
	/// Adds a T on a new child of parent, named "Text" unless a name is given. Shown reads children
	/// by index, so the order of these calls decides which text sits at which index.
	/// </summary>
	static T Child<T>(GameObject parent, string name = "Text") where T : Component
	{
		return Game.Add<T>(name, parent.transform);
	}

	/// <summary>
	/// Builds a level card for level `level` that opens at rank `rank`. Both state panels start
	/// inactive, so after a frame the test can see which one UIClosedLevel switched on.
	/// </summary>
	static UIClosedLevel Lock(int level, int rank)
	{
		UIClosedLevel l = Game.Add<UIClosedLevel>("Level" + level);
		l.curLevel = level;
		l.levelForOpen = rank;
		l.close = new GameObject("Close");
		l.opened = new GameObject("Opened");
		l.info = new GameObject("Info");
		l.close.SetActive(false);
		l.opened.SetActive(false);
		Child<Text>(l.close);
		Child<Text>(l.opened);
		Child<Text>(l.info);
		// A second text under info, at index 1. After a frame its "*" reads as the required rank
		// ("Reach rank 3" for Lock(2, 3)).
		Child<Text>(l.info).text = "Reach rank *";
		return l;
	}

	static string Shown(GameObject panel, int child = 0)
	{
		return panel.transform.GetChild(child).GetComponent<Text>().text;
	}

	[Fact]
	public void J04_RankAndProgress()
	{
		// The registration data and the device id are kept so that Relaunch can start the same
		// player again.
		string data = Game.Registered();
		string device = SystemInfo.deviceUniqueIdentifier;
		Player.changeCompletedMission(3);
		Assert.True(Player.UpdatePlayerRaiting());
		Assert.Equal(2, Player.raiting);
		Player.changeCompletedMission(1);
		// Three missions plus one give the stored count 4.
		Game.ServerHas("countMission", "4");

		// After the relaunch the rank comes back as 2, with 4 missions counted.
		Game.Relaunch(device, data);
		Assert.Equal(2, Player.raiting);
		UILevel level = Game.Add<UILevel>();
		level.line = Game.Add<Image>();
		level.value = Game.Add<Text>();
		UITrainig training = Game.Add<UITrainig>();
		training.countCompletedMission = Game.Add<Text>();
		training.procent = Game.Add<Text>();
		training.progress = Game.Add<Image>();
		Text rank = Game.Add<Text>("Rank");
		rank.text = "Rank ";
		rank.gameObject.AddComponent<UIRaiting>();
		// `locked` needs rank 3, above the player's 2; `unlockable` needs rank 2, already reached.
		UIClosedLevel locked = Lock(2, 3), unlockable = Lock(1, 2);
		EngineHost.Frame();
		Assert.Equal("2", level.value.text);
		// One mission of five towards the next rank: 1/5 gives a fill of 0.2 and "20%".
		Assert.Equal(0.2f, level.line.fillAmount, 3);
		Assert.Equal("1/5", training.countCompletedMission.text);
		Assert.Equal("20%", training.procent.text);
		Assert.Equal("Rank 2 (1/5)", rank.text);
		Assert.True(locked.close.activeSelf);
		Assert.Equal("3", Shown(locked.close));
		Assert.Equal("Reach rank 3", Shown(locked.info, 1));
		// A reached level shows its opened panel but stays closed until Open is called.
		Assert.True(unlockable.opened.activeSelf && !unlockable.open);

		EngineHost.Run(unlockable.Open);
		// Open on a level above the rank changes nothing and stores no OpenLevel key.
		EngineHost.Run(locked.Open);
		EngineHost.Frame();
		Assert.True(unlockable.open && !unlockable.opened.activeSelf && !unlockable.close.activeSelf);
		Assert.False(locked.open);
		Assert.Equal(1, PlayerPrefs.GetInt("OpenLevel 1"));
		Assert.False(PlayerPrefs.HasKey("OpenLevel 2"));
	}

	[Fact]
	public void Rank_RisesAtEachThreshold_GrantsAPoint_AndAnOpenedLevelStaysOpen()
	{
		Game.Registered();
		Assert.True(Player.UpdatePlayerRaiting());
		Assert.Equal(1, Player.raiting);
		// No rank gained yet, so there are no points to spend.
		Assert.Equal(0, Player.scoreUpdate);
		Player.changeCompletedMission(7);
		Assert.True(Player.UpdatePlayerRaiting());
		Assert.Equal(2, Player.raiting);
		Assert.Equal(1, Player.scoreUpdate);
		// Without new missions the rank is unchanged and the call returns false.
		Assert.False(Player.UpdatePlayerRaiting());
		Player.changeCompletedMission(1);
		Assert.True(Player.UpdatePlayerRaiting());
		Assert.Equal(3, Player.raiting);
		Assert.Equal(2, Player.scoreUpdate);

		UIClosedLevel level = Lock(2, 3);
		EngineHost.Frame();
		EngineHost.Run(level.Open);
		// The progress is reset: the rank falls, the level opened before stays open.
		Player.completedMission = 0;
		// A falling rank also returns false, yet raiting drops to 1.
		Assert.False(Player.UpdatePlayerRaiting());
		Assert.Equal(1, Player.raiting);
		EngineHost.Frames(2);
		Assert.True(level.open);
		Assert.False(level.close.activeSelf);
	}

	[Fact]
	public void J05_WalletHeader()
	{
		string data = Game.Registered();
		string device = SystemInfo.deviceUniqueIdentifier;
		UIHeader header = Game.Add<UIHeader>();
		header.UICash = Game.Add<Text>();
		header.UIGold = Game.Add<Text>();
		EngineHost.Frame();
		// A new player's wallet as the header shows it: 15000 cash, 3 gold.
		Assert.Equal("15000", header.UICash.text);
		Assert.Equal("3", header.UIGold.text);

		// A price above the balance is refused; the later 14000 shows nothing was taken.
		Assert.False(Player.buyItemByCash(15001));
		Assert.False(Player.buyItemByGold(4));
		Assert.True(Player.buyItemByCash(1000));
		Assert.True(Player.buyItemByGold(1));
		Game.ServerHas("cash", "14000");
		// DoubleCash bought: a reward counts twice.
		PlayerPrefs.SetString("DoubleCash", Crypt.Encrypt("yes"));
		// A negative price is a reward. With DoubleCash, -50 adds 100: 14000 becomes 14100.
		Assert.True(Player.buyItemByCash(-50));
		EngineHost.Frame();
		Assert.Equal("14100", header.UICash.text);
		Assert.Equal("2", header.UIGold.text);
		Game.ServerHas("cash", "14100");
		Game.ServerHas("gold", "2");

		Game.Relaunch(device, data);
		Assert.Equal(14100, Player.cash);
		Assert.Equal(2, Player.gold);
	}

	[Fact]
	public void J06_Statistics()
	{
		string data = Game.Registered();
		string device = SystemInfo.deviceUniqueIdentifier;
		Application.LoadLevel("City");
		EngineHost.Frames(50);
		// Two rides started (Restart counts a game), then a spend in the menu after the last ride.
		for (int i = 0; i < 2; i++)
		{
			// Each Restart added here counts one more game in the statistics.
			Restart ride = Game.Add<Restart>();
			ride.prefabTrigger = new[] { new GameObject("Triggers") };
			EngineHost.Frames(10);
		}
		Player.buyItemByCash(300);
		ShowsStats();
		// The same counts come back after a relaunch.
		Game.Relaunch(device, data);
		ShowsStats();
	}

	// UIStats shows the 2 games and 300 spent.
	static void ShowsStats()
	{
		UIStats stats = Game.Add<UIStats>();
		// UIStats fills eight labels: index 1 holds the games played, index 3 the cash spent.
		stats.txt = new Text[8];
		for (int i = 0; i < 8; i++) stats.txt[i] = Game.Add<Text>();
		EngineHost.Run(stats.UpdateValue);
		Assert.Equal("2", stats.txt[1].text);
		Assert.Equal("300", stats.txt[3].text);
	}
}
