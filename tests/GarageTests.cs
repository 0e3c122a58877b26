// J15-J21: the garage, the shops, repair, skills, purchases delivered and ads.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests
{
	// The card prefab of the bike, clothes and paint shops, and the scrolled list holding the cards.
	static T ShopList<T>() where T : Component
	{
		// The card is a UI object with a RectTransform, sized 100 by 74, holding title, bg,
		// lock/buy/price and active children; J15 reads the price text through the path buy/price
		// under lock.
		GameObject card = Game.Object("card", null, true, true);
		((RectTransform)card.transform).sizeDelta = new Vector2(100, 74);
		card.AddComponent<ItemButton>();
		Game.Add<Text>("title", card.transform);
		Game.Add<Image>("bg", card.transform);
		Game.Add<Text>("price", Game.Object("buy", Game.Object("lock", card.transform).transform).transform);
		Game.Object("active", card.transform);
		var scroll = Game.Add<ScrollRect>("Scroll");
		// The list sits two levels below the ScrollRect (Scroll, then View, then List) and is 700
		// wide, with three cards to a row.
		GameObject list = Game.Object("List", Game.Object("View", scroll.transform, true, true).transform, true, true);
		((RectTransform)list.transform).sizeDelta = new Vector2(700, 74);
		T shop = list.AddComponent<T>();
		// T is only constrained to Component, so the fields both shop types share are set by name
		// through reflection; a type without a public field of that name makes GetField return
		// null, and the call throws.
		shop.GetType().GetField("itemPrefab").SetValue(shop, card);
		shop.GetType().GetField("visibleItemInRaw").SetValue(shop, 3);
		shop.GetType().GetField("swype").SetValue(shop, Game.Add<Swype>());
		return shop;
	}

	static PartNavigation Nav()
	{
		PartNavigation nav = Game.Add<PartNavigation>();
		// Seven bikes with two parts each, every part with its own Material, so painting one part
		// can be checked against its sibling staying bare.
		nav.bikes = Enumerable.Range(0, 7).Select(b => new BikeParts { parts = new[] { new BikePart { material = new Material() }, new BikePart { material = new Material() } } }).ToArray();
		return nav;
	}

	// The garage's bike shop: seven bikes, the sixth (article 70) the VIP bike.
	static UIItemManager BikeShop()
	{
		UIItemManager shop = ShopList<UIItemManager>();
		shop.showModel = true;
		shop.partNav = Nav();
		shop.closedImage = Game.Object("closed");
		shop.msgVBIKE = Game.Object("vip");
		// Bike i has article "5"+i (bike 2 is 52) and price 5000*i (bike 2 costs 10000, shown as
		// "10000$"); only index 6 has article 70.
		shop.items = Enumerable.Range(0, 7).Select(i => new item { name = "bike " + i, article = i == 6 ? "70" : "5" + i, price = (5000 * i).ToString(), forShowModel = Game.Object("model " + i) }).ToArray();
		return shop;
	}

	// The T-shirt shop: the black one every rider has and a red one.
	static UIItemManager ShirtShop(Material shirt)
	{
		UIItemManager shop = ShopList<UIItemManager>();
		shop.material = shirt;
		shop.closedImage = Game.Object("closed");
		shop.msgVBIKE = Game.Object("vip");
		// The articles are "6"+(1+2*i), giving 61 for black and 63 for red, and the prices are 0
		// and 2000.
		shop.items = new[] { "tshirt_black", "tshirt_red" }.Select((f, i) => new item { name = f, type = "tshirt", filename = f, article = "6" + (1 + 2 * i), price = (2000 * i).ToString(), forShowTexture = new Texture2D(1, 1) }).ToArray();
		return shop;
	}

	/// <summary>
	/// The card is found from the item's select object: its parent carries the ItemButton.
	/// </summary>
	static ItemButton Card(UIItemManager shop, int n) { return shop.items[n].select.transform.parent.GetComponent<ItemButton>(); }
	/// <summary>
	/// Counts every entry equal to the article, so a duplicate counts twice; the tests use it to
	/// check an article is held exactly once.
	/// </summary>
	static int Owned(string article) { return Player.bArticle.Cast<object>().Count(a => Equals(a, article)); }

	[Fact]
	public void J15_BikeAndClothesShop()
	{
		string data = Game.Registered();
		UIItemManager bikes = BikeShop();
		var shirt = new Material();
		UIItemManager shirts = ShirtShop(shirt);
		UIItemManager free = ShirtShop(new Material());
		// With article 10 on the red shirt, this third shop checks that an item can be open
		// without being bought.
		free.items[1].article = "10";
		// One frame lets the shops set up their cards before the locks are read.
		EngineHost.Frame();
		Assert.False(bikes.items[1].@lock.activeSelf);
		Assert.True(bikes.items[2].@lock.activeSelf);
		// Article 10 is free: open though not bought.
		Assert.False(free.items[1].@lock.activeSelf);
		Assert.Equal("10000$", bikes.items[2].@lock.transform.Find("buy/price").GetComponent<Text>().text);

		EngineHost.Run(() => Card(bikes, 2).click("BUY"));
		// 15000 less the bike's 10000 leaves 5000.
		Assert.Equal(5000, Player.cash);
		Assert.Equal(1, Owned("52"));
		Assert.False(bikes.items[2].@lock.activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("Bike"));
		// The expected list is the starting articles 61 and 51 with the bought 52 appended.
		Game.ServerHas("articles", "61|51|52");
		EngineHost.Run(() => Card(bikes, 1).click("SELECT"));
		Assert.Equal(1, PlayerPrefs.GetInt("Bike"));

		EngineHost.Run(() => Card(shirts, 1).click("BUY"));
		// The red shirt's 2000 leaves 3000 of the 5000.
		Assert.Equal(3000, Player.cash);
		Assert.Equal("tshirt_red", Crypt.Decrypt(PlayerPrefs.GetString("tshirt")));
		Assert.Same(shirts.items[1].forShowTexture, shirt.mainTexture);

		// The next start puts the bought T-shirt on the rider.
		Game.Launch(SystemInfo.deviceUniqueIdentifier, data);
		loadClothes clothes = Game.Add<loadClothes>();
		clothes.helemet_mat = new Material();
		clothes.fullface_mat = new Material();
		clothes.tshirt_mat = new Material();
		var helmet = Game.Object("helmet");
		var fullface = Game.Object("fullface");
		ChangeHelmet change = Game.Add<ChangeHelmet>();
		change.helmet = helmet;
		change.fullface = fullface;
		EngineHost.Frame();
		Assert.Equal("tshirt_red", clothes.tshirt_mat.mainTexture.name);
		Assert.Equal("helmet_black", clothes.helemet_mat.mainTexture.name);
		Assert.Null(clothes.fullface_mat.mainTexture);
		Assert.True(helmet.activeSelf && !fullface.activeSelf);
		// Each ChangeType flips TypeHelmet between 2 (full face shown) and 1 (helmet shown).
		EngineHost.Run(change.ChangeType);
		Assert.Equal(2, PlayerPrefs.GetInt("TypeHelmet"));
		Assert.True(fullface.activeSelf && !helmet.activeSelf);
		EngineHost.Run(change.ChangeType);
		Assert.Equal(1, PlayerPrefs.GetInt("TypeHelmet"));
	}

	[Fact]
	public void Shop_TooLittleCashBuysNothing_TriedOnRevertsOnClose()
	{
		Game.Registered();
		UIItemManager bikes = BikeShop();
		var shirt = new Material();
		UIItemManager shirts = ShirtShop(shirt);
		EngineHost.Frame();
		// 9000 is below the 10000 the bike costs.
		Player.cash = 9000;
		EngineHost.Run(() => Card(bikes, 2).click("BUY"));
		Assert.Equal(9000, Player.cash);
		Assert.Equal(0, Owned("52"));
		Assert.True(bikes.items[2].@lock.activeSelf && bikes.closedImage.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("Bike"));

		// A T-shirt only tried on shows in the shop and goes back to the rider's own when it closes.
		EngineHost.Run(() => Card(shirts, 1).click("SELECT"));
		Assert.Same(shirts.items[1].forShowTexture, shirt.mainTexture);
		Assert.Equal("tshirt_black", Crypt.Decrypt(PlayerPrefs.GetString("tshirt")));
		EngineHost.Run(shirts.closeShop);
		Assert.Equal("tshirt_black", shirt.mainTexture.name);
	}

	[Fact]
	public void Shop_VipBikeLockedWithoutBMX24_UnlockedOnceWithIt()
	{
		Game.Registered();
		UIItemManager bikes = BikeShop();
		EngineHost.Frame();
		EngineHost.Run(() => Card(bikes, 6).click("BUY"));
		// Two frames let the click's VIP offer open before it is checked.
		EngineHost.Frames(2);
		Assert.True(bikes.msgVBIKE.activeSelf && bikes.items[6].@lock.activeSelf);
		Assert.Equal(0, Owned("70"));
		Assert.Equal(15000, Player.cash);
		Assert.False(PlayerPrefs.HasKey("BMX24"));

		// The purchase delivered while the offer is open unlocks the bike.
		PlayerPrefs.SetString("BMX24", Crypt.Encrypt("yes"));
		EngineHost.Frames(2);
		Assert.Equal(1, Owned("70"));
		Assert.False(bikes.items[6].@lock.activeSelf || bikes.msgVBIKE.activeSelf);

		// Bought before: the click unlocks it, and it is kept once.
		Game.Registered();
		PlayerPrefs.SetString("BMX24", Crypt.Encrypt("yes"));
		bikes = BikeShop();
		EngineHost.Frame();
		EngineHost.Run(() => Card(bikes, 6).click("BUY"));
		EngineHost.Frames(2);
		Assert.Equal(1, Owned("70"));
		Assert.False(bikes.msgVBIKE.activeSelf);
		Assert.Equal(6, PlayerPrefs.GetInt("Bike"));
		Assert.Equal(15000, Player.cash);
	}

	// The garage scene: the camera, the bike's paint editor with a part collider named "1" before it,
	// the rider's editor, the shop and the paint list.
	static UICustomPaint PaintGarage(out Garage garage)
	{
		// PaintGarage places part collider "1" at z 5 with a 100 by 100 by 1 box; a touch at the
		// screen centre gives ScreenPointToRay the direction (0, 0, 1) before the camera's
		// rotation.
		Camera cam = Game.Add<Camera>("Camera");
		GameObject part = Game.Object("1");
		part.tag = "partCollider";
		part.transform.position = new Vector3(0, 0, 5);
		part.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		garage = Game.Add<Garage>();
		garage.cam = cam.transform;
		garage.bikeEditor = Nav();
		garage.personEditor = Game.Add<CharacterEditor>();
		garage.personEditor.cam = cam.transform;
		garage.personEditor.person = Game.Object("Rider").transform;
		// The rider stands at z -10; J16 expects the camera to move below z -5 while the rider's
		// editor is on.
		garage.personEditor.person.position = new Vector3(0, 0, -10);
		garage.Shop = Game.Add<Shop>();
		garage.Shop.mat = new Material();
		RaycastNavigationOnBike ray = Game.Add<RaycastNavigationOnBike>();
		ray.cam = cam;
		ray.prtNav = garage.bikeEditor;
		UICustomPaint paints = ShopList<UICustomPaint>();
		paints.part = garage.bikeEditor;
		paints.items = new[] { new paint { name = "Red", filename = "paint_red", article = "80", price = "2", texture = new Texture2D(1, 1) },
			new paint { name = "Gold", filename = "paint_gold", article = "81", price = "10", texture = new Texture2D(1, 1) } };
		return paints;
	}

	/// <summary>
	/// The touch lasts exactly one frame: the array is emptied after it, so later frames see no
	/// touch.
	/// </summary>
	static void Touch(float x, TouchPhase phase = TouchPhase.Began)
	{
		Input.touches = new[] { new Touch { position = new Vector2(x, Screen.height / 2), phase = phase } };
		EngineHost.Frame();
		Input.touches = new Touch[0];
	}

	static ItemButton Card(UICustomPaint shop, int n) { return shop.items[n].select.transform.parent.GetComponent<ItemButton>(); }

	[Fact]
	public void J16_PaintShop()
	{
		string data = Game.Registered();
		UICustomPaint paints = PaintGarage(out Garage garage);
		PartNavigation nav = garage.bikeEditor;
		// setEdit(1) turns on the bike editor, and the next frame lets it settle before the touch.
		EngineHost.Run(() => garage.setEdit(1));
		EngineHost.Frame();
		Touch(Screen.width / 2);
		Assert.Equal(1, nav.NumberOfPart);
		BikePart part = nav.bikes[1].parts[1];
		// The part is tinted red first so the purchase can be seen resetting the colour to white.
		part.material.color = Color.red;
		EngineHost.Run(() => Card(paints, 0).clickPaint("BUY"));
		// The paint costs 2 of the starting 3 gold.
		Assert.Equal(1, Player.gold);
		Assert.Equal(1, Owned("80"));
		Assert.Same(paints.items[0].texture, part.material.mainTexture);
		Assert.Equal(Color.white, part.material.color);
		// The key's numbers match the part checked, bikes[1].parts[1].
		Assert.Equal("paint_red", PlayerPrefs.GetString("Paint_1_1"));

		// The rider's editor moves the camera to the rider; with both off it goes back.
		EngineHost.Run(() => garage.setEdit(2));
		Assert.True(garage.personEditor.isEdit && !nav.isEdit);
		EngineHost.Frames(20);
		Assert.True(garage.cam.position.z < -5);
		// setEdit(3) leaves both editors off; a hundred frames give the camera time to come back
		// within 0.1 of the origin.
		EngineHost.Run(() => garage.setEdit(3));
		Assert.False(garage.personEditor.isEdit || nav.isEdit);
		EngineHost.Frames(100);
		Assert.True(garage.cam.position.magnitude < 0.1f);

		// The next start paints the part again.
		Game.Launch(SystemInfo.deviceUniqueIdentifier, data);
		// A fresh PartNavigation after the relaunch must take the saved paint file and texture for
		// bike 1, part 1 only.
		nav = Nav();
		EngineHost.Frame();
		Assert.Equal("paint_red", nav.bikes[1].parts[1].textureFilename);
		Assert.Equal("paint_red", nav.bikes[1].parts[1].material.mainTexture.name);
		Assert.Null(nav.bikes[1].parts[0].material.mainTexture);
	}

	[Fact]
	public void PaintRoom_EachTabLightsItsButtonAndShowsItsPanelAlone()
	{
		Game.Launch();
		UIPaintRoom room = Game.Add<UIPaintRoom>();
		room.LMButtons = new[] { Game.Object("colors"), Game.Object("clothes", null, false) };
		room.colorArea = Game.Object("colorArea");
		room.clothesArea = Game.Object("clothesArea", null, false);
		room.LMSelect = 1;
		// Tabs are numbered from 1: LMClick(2) lights the second button, hides the first and shows
		// only the clothes area.
		EngineHost.Run(() => room.LMClick(2));
		Assert.Equal((2, false, true, false, true), (room.LMSelect, room.LMButtons[0].activeSelf, room.LMButtons[1].activeSelf, room.colorArea.activeSelf, room.clothesArea.activeSelf));
		EngineHost.Run(() => room.LMClick(1));
		Assert.Equal((1, true, false, true, false), (room.LMSelect, room.LMButtons[0].activeSelf, room.LMButtons[1].activeSelf, room.colorArea.activeSelf, room.clothesArea.activeSelf));
	}

	[Fact]
	public void Paint_PartPickedOnlyInBikeEditByATouchInTheFrame_TooLittleGoldBuysNothing()
	{
		Game.Registered();
		UICustomPaint paints = PaintGarage(out Garage garage);
		PartNavigation nav = garage.bikeEditor;
		EngineHost.Frame();
		EngineHost.Run(() => garage.setEdit(2));
		// A touch during the rider's editor must not pick a part.
		Touch(Screen.width / 2);
		EngineHost.Run(() => garage.setEdit(1));
		// In the bike editor, a touch beginning off centre and then moving over the part, with no
		// new Began, leaves the part unpicked.
		Touch(Screen.width / 10);
		Touch(Screen.width / 2, TouchPhase.Moved);
		Assert.Equal(0, nav.NumberOfPart);

		// Gold paint costs 10, more than the 3 gold held.
		EngineHost.Run(() => Card(paints, 1).clickPaint("BUY"));
		Assert.Equal(3, Player.gold);
		Assert.Equal(0, Owned("81"));
		Assert.Null(nav.bikes[1].parts[0].material.mainTexture);
		Assert.False(PlayerPrefs.HasKey("Paint_1_0"));
	}

	[Fact]
	public void J17_ServerCatalog()
	{
		string data = Game.Registered();
		PaintGarage(out Garage garage);
		ControlPrefabItem prefab = Game.Add<ControlPrefabItem>("cardPrefab");
		prefab.imageBox = Game.Object("image", prefab.transform, true, true).AddComponent<Image>();
		prefab.text = Game.Add<Text>("text", prefab.transform);
		AddItems items = Game.Object("Content", null, true, true).AddComponent<AddItems>();
		items.shop = garage.Shop;
		items.prefabItem = prefab.gameObject;
		// Three frames let the catalog be fetched, saved and turned into cards.
		EngineHost.Frames(3);
		Assert.Equal(Server.ShopApi.updateCatalog(), File.ReadAllText(data + "/ShopCatalog.xml").Trim());
		ControlPrefabItem[] cards = items.GetComponentsInChildren<ControlPrefabItem>();
		// Cards follow the catalog order, so numItem reads 1, 3, 2 rather than sorted.
		Assert.Equal(new[] { 1, 3, 2 }, cards.Select(c => c.numItem));
		Assert.Equal(new[] { 500, 1200, 800 }, cards.Select(c => c.price));
		Assert.Equal("buy 1200$", cards[1].text.text);
		Assert.Equal(1, cards[1].imageBox.sprite.texture.width);
		Assert.NotNull(garage.Shop.mat.mainTexture);
		EngineHost.Run(cards[1].BuyItem);
		// The second card's 1200 leaves 13800 of 15000; with only 1000 the same buy leaves cash
		// unchanged.
		Assert.Equal(13800, Player.cash);
		Player.cash = 1000;
		EngineHost.Run(cards[1].BuyItem);
		Assert.Equal(1000, Player.cash);
	}

	/// <summary>
	/// A timer shows hours, minutes and seconds in its H, M and S texts, each a child of the panel.
	/// </summary>
	static UITimer Timer(GameObject panel)
	{
		UITimer t = panel.AddComponent<UITimer>();
		t.H = Game.Add<Text>("H", panel.transform);
		t.M = Game.Add<Text>("M", panel.transform);
		t.S = Game.Add<Text>("S", panel.transform);
		return t;
	}

	static UIRepair RepairPanel()
	{
		UIRepair repair = Game.Add<UIRepair>();
		repair.costText = Game.Add<Text>("cost");
		repair.goldCost = Game.Add<Text>("goldCost");
		repair.timerPanel = Game.Object("TimerPanel");
		repair.timer = Timer(repair.timerPanel);
		return repair;
	}

	/// <summary>
	/// Joins the three texts as HH:MM:SS.
	/// </summary>
	static string Shown(UITimer t) { return t.H.text + ":" + t.M.text + ":" + t.S.text; }

	[Fact]
	public void J18_Repair()
	{
		Game.Registered();
		EngineHost.Run(() => Player.changeBikeStatus(20));
		UIRepair repair = RepairPanel();
		UIStrengthRect rect = Game.Add<UIStrengthRect>();
		rect.namedBike = Game.Add<Text>("name");
		rect.rect = (RectTransform)Game.Object("bar", null, true, true).transform;
		rect.buttonRepair = Game.Object("repairButton");
		rect.@lock = Game.Object("lock");
		rect.@lock.SetActive(false);
		rect.repair = repair;
		GameObject panel = Game.Object("panel", rect.transform);
		EngineHost.Frame();
		Assert.Equal("Repair bike: 250?", repair.costText.text);
		Assert.Equal("3", repair.goldCost.text);
		Assert.Equal("BMX", rect.namedBike.text);
		Assert.True(panel.activeSelf);

		EngineHost.Run(repair.Repair);
		// The 250 repair leaves 14750 of 15000.
		Assert.Equal(14750, Player.cash);
		Assert.Equal(100, Player.GetCurrentStrength());
		Assert.Equal(398, PlayerPrefs.GetInt("timer_2_interval"));
		EngineHost.Frame();
		// 398 seconds is 6 minutes 38 seconds, shown as 00:06:38.
		Assert.Equal("00:06:38", Shown(repair.timer));
		EngineHost.Run(repair.buyByGold);
		// Finishing by gold spends all 3 gold, ends the timer and removes its saved interval.
		Assert.Equal(0, Player.gold);
		Assert.True(repair.timer.isEnd && !repair.timer.active);
		Assert.False(PlayerPrefs.HasKey("timer_2_interval"));

		// Another bike chosen: the panel names it and prices its repair.
		PlayerPrefs.SetInt("Bike", 1);
		EngineHost.Frame();
		Assert.Equal("MTB", rect.namedBike.text);
		Assert.Equal("Repair bike: 0?", repair.costText.text);
		rect.@lock.SetActive(true);
		EngineHost.Frame();
		// With the lock active, the panel under the strength rect is hidden.
		Assert.False(panel.activeSelf);
	}

	[Fact]
	public void Repair_TooLittleCashOrGoldChangesNothing_StrengthBarRunsItsTimer()
	{
		Game.Registered();
		Application.LoadLevel(1);
		EngineHost.Run(() => Player.changeBikeStatus(40));
		UIRepair repair = RepairPanel();
		UIStrength bar = Game.Add<UIStrength>();
		bar.line_elements = Enumerable.Range(0, 8).Select(i => Game.Object("line " + i)).ToArray();
		bar.repair_btn = Game.Object("repair");
		bar.timer_panel = Game.Object("barTimer");
		UITimer barTimer = Timer(bar.timer_panel);
		bar.timer_panel.SetActive(false);
		EngineHost.Frame();
		// Strength 60 lights four of the eight bar elements.
		Assert.Equal(4, bar.line_elements.Count(l => l.activeSelf));
		Assert.True(bar.repair_btn.activeSelf);
		Assert.Equal("5", repair.goldCost.text);

		// 600 cash does not cover the repair: cash, strength and timer all stay as they were.
		Player.cash = 600;
		EngineHost.Run(repair.Repair);
		Assert.Equal(600, Player.cash);
		Assert.Equal(60, Player.GetCurrentStrength());
		Assert.False(repair.timer.active);

		// The bar's own repair button starts its timer.
		EngineHost.Run(bar.repair);
		Assert.True(bar.timer_panel.activeSelf);
		EngineHost.Frames(2);
		Assert.Equal("00", barTimer.H.text);
		// The range allows the frames already run to have taken up to a second off 1200.
		Assert.InRange(barTimer.interval, 1199, 1200);

		Player.cash = 15000;
		EngineHost.Run(repair.Repair);
		// The gold price shown is 5 and only 3 gold are held, so buyByGold leaves the gold and the
		// timer running.
		EngineHost.Run(repair.buyByGold);
		Assert.Equal(3, Player.gold);
		Assert.True(repair.timer.active);
	}

	static UISkills SkillsPanel()
	{
		UISkills ui = Game.Add<UISkills>();
		ui.curPoints = Game.Add<Text>("points");
		// Twenty value slots, though only the first two rows are built; each row holds value,
		// name, plus and a lock Image.
		ui.value = new Text[20];
		for (int i = 0; i < 2; i++)
		{
			Transform row = Game.Object("row " + i).transform;
			ui.value[i] = Game.Add<Text>("value", row);
			Game.Object("name", row);
			Game.Object("plus", row);
			Game.Add<Image>("lock", row);
		}
		return ui;
	}

	[Fact]
	public void J19_Skills()
	{
		string data = Game.Registered();
		UISkills ui = SkillsPanel();
		EngineHost.Frame();
		Assert.Equal("0", ui.curPoints.text);
		// A negative amount adds gold, enough for BuyPoint to leave 3 gold.
		EngineHost.Run(() => Player.buyItemByGold(-5));
		EngineHost.Run(ui.BuyPoint);
		Assert.Equal(3, Player.gold);
		Assert.Equal("1", ui.curPoints.text);
		EngineHost.Run(() => ui.UpdateTrick(0));
		// Spending the point raises skill 0 to "1" and leaves no point.
		Assert.Equal(0, Player.scoreUpdate);
		Assert.Equal("1", ui.value[0].text);
		// Twenty levels, joined with "|", as the skills file and the server hold them.
		string skills = "1|0|0|0|0|1|1|0|0|0|1|0|0|1|1|0|1|0|0|0";
		Assert.Contains("<skills>" + skills + "</skills>", Crypt.Decrypt(File.ReadAllText(data + "/skills.kod").Trim()));
		Game.ServerHas("skills", skills);
		// A new skills file reads back the levels it sends.
		Skills.createConfig();
		Skills.LoadConfig();
		Assert.Equal(0, Skills.skills[0]);

		// The ride applies the levels: a flat spin at level 5 costs 40% less and scores 30% more, once.
		GameObject gui = Game.Object("GUI");
		gui.tag = "GUI";
		ControllerStates cont = gui.AddComponent<ControllerStates>();
		// The controller, trick and score are disabled, so across the frames run only SkillOnGame
		// changes the values read.
		cont.enabled = false;
		cont.tr = Game.Object("Trick").AddComponent<Trick>();
		cont.tr.enabled = false;
		cont.tr.flatSpinEnergy = 10;
		SkillOnGame skill = Game.Add<SkillOnGame>();
		skill.sc = Game.Object("Score").AddComponent<Score>();
		skill.sc.enabled = false;
		skill.sc.countScore = Enumerable.Repeat(100f, 22).ToArray();
		skill.flatspin = 5;
		EngineHost.Frames(2);
		// Two frames and still one change: flat spin energy 10 becomes 6 (40% less) and score slot
		// 4 goes from 100 to 130, while slot 2 stays 100.
		Assert.Equal(6f, cont.tr.flatSpinEnergy, 3);
		Assert.Equal(130f, skill.sc.countScore[4], 3);
		Assert.Equal(100f, skill.sc.countScore[2]);
	}

	[Fact]
	public void Skills_NoGoldNoPoint_LevelStopsAtSix()
	{
		Game.Registered();
		UISkills ui = SkillsPanel();
		EngineHost.Frame();
		// With 3 gold no point is bought, so UpdateTrick(0) finds none to spend.
		EngineHost.Run(ui.BuyPoint);
		EngineHost.Run(() => ui.UpdateTrick(0));
		Assert.Equal(3, Player.gold);
		Assert.Equal(0, Player.scoreUpdate);
		Assert.Equal("0", ui.value[0].text);

		Skills.skills[1] = 6;
		EngineHost.Run(() => Player.buyItemByGold(-2));
		EngineHost.Run(ui.BuyPoint);
		// A level already at 6 does not rise: the bought point (3+2 gold paid 5) stays unspent.
		EngineHost.Run(() => ui.UpdateTrick(1));
		Assert.Equal("6", ui.value[1].text);
		Assert.Equal(1, Player.scoreUpdate);
	}

	[Fact]
	public void J20_PurchasesDelivered()
	{
		Game.Registered();
		// What the store's purchase leaves; billing is not stood in.
		PlayerPrefs.SetInt("GoldIAP", 10);
		PlayerPrefs.SetInt("CashIAP", 1000);
		foreach (string flag in new[] { "NoAds", "DoubleCash", "NoRepair", "BMX24" }) PlayerPrefs.SetInt(flag, 1);
		Game.Add<IAPcompleted>();
		UICostIAP cost = Game.Add<UICostIAP>();
		cost.price = Enumerable.Range(0, 13).Select(i => Game.Add<Text>("price " + i)).ToArray();
		EngineHost.Frames(2);
		Assert.Equal(13, Player.gold);
		Assert.Equal(16000, Player.cash);
		Assert.False(PlayerPrefs.HasKey("GoldIAP") || PlayerPrefs.HasKey("CashIAP"));
		Game.ServerHas("gold", "13");
		Game.ServerHas("cash", "16000");
		Assert.Equal(new[] { "$0.99", "$4.99", "$1.99", "$9.99", "$2.99", "$0.99", "$9.99", "$4.99", "$1.99", "$2.99", "$2.99", "$3.99", "$1.99" }, cost.price.Select(t => t.text));
		Assert.Equal(Crypt.Encrypt("yes"), PlayerPrefs.GetString("BMX24"));

		// The flags where the code reads them.
		EngineHost.Run(() => Player.buyItemByCash(-500));
		Assert.Equal(17000, Player.cash);
		UIStrength bar = Game.Add<UIStrength>();
		bar.line_elements = Enumerable.Repeat(Game.Object("line"), 8).ToArray();
		ShowRegularAds ads = Game.Add<ShowRegularAds>();
		UIDeletePrice price = Game.Add<UIDeletePrice>();
		EngineHost.Frames(2);
		// The strength bar, regular ads and price remover are expected to be gone after two frames
		// while the flags are set.
		Assert.True(bar == null && ads == null && price == null);
		Assert.True(Game.Add<UIBikeDontReady>().Check());
	}

	static UnityAds Ads()
	{
		// The ads component and its manager sit on the same object.
		GameObject go = Game.Object("Ads");
		UnityAds ads = go.AddComponent<UnityAds>();
		ads.manager = go.AddComponent<AdsManager>();
		return ads;
	}

	[Fact]
	public void J21_Ads()
	{
		Game.Registered();
		FreedGold free = Game.Add<FreedGold>();
		free.ads = Ads();
		free.goldTimer = Timer(Game.Object("Timer", Game.Object("GoldTimer").transform));
		free.goldTimer.type = 1;
		free.goldTimer.transform.parent.gameObject.SetActive(false);
		EngineHost.Frame();
		EngineHost.Run(() => free.OpenVideo(0));
		EngineHost.Frame();
		// The first video adds one gold (3 to 4) and starts the type 1 timer at 600 seconds,
		// showing its parent.
		Assert.Equal(4, Player.gold);
		Assert.True(free.goldTimer.active && free.goldTimer.transform.parent.gameObject.activeSelf);
		Assert.Equal(600, PlayerPrefs.GetInt("timer_1_interval"));
		EngineHost.Run(() => free.OpenVideo(1));
		EngineHost.Frames(2);
		// The second video adds 500 cash instead and leaves the gold at 4.
		Assert.Equal(15500, Player.cash);
		Assert.Equal(4, Player.gold);

		UIAddGold add = Game.Add<UIAddGold>();
		add.ad = free.ads;
		EngineHost.Frame();
		EngineHost.Run(add.Show);
		EngineHost.Frames(2);
		Assert.Equal(5, Player.gold);
		Game.ServerHas("gold", "5");
		// After granting its gold, the UIAddGold component is expected to be gone; a new one
		// created afterwards goes within one frame.
		Assert.True(add == null);
		add = Game.Add<UIAddGold>();
		EngineHost.Frame();
		Assert.True(add == null);
	}

	[Fact]
	public void Ads_InterstitialOnlyAfterTheDelayAndFiveGames_NeverWithNoAds()
	{
		Game.Registered();
		Application.LoadLevel(1);
		Stats.gamePlayed = 5;
		float frame = EngineHost.frameTime;
		try
		{
			// With one second per frame, 150 frames are too soon for an ad and 200 are enough with
			// five games played.
			EngineHost.frameTime = 1;
			EngineHost.Frames(150);
			Game.Add<ShowRegularAds>().ads = Ads();
			EngineHost.Frame();
			Assert.False(PlayerPrefs.HasKey("lastTimeAd"));
			EngineHost.Frames(50);
			Game.Add<ShowRegularAds>().ads = Ads();
			EngineHost.Frame();
			float shown = PlayerPrefs.GetFloat("lastTimeAd");
			// The shown time is one frame's second behind Time.time after the frame it was taken
			// in.
			Assert.Equal(Time.time - 1, shown);
			// Not again within the delay, nor before five games.
			EngineHost.Frames(100);
			Game.Add<ShowRegularAds>().ads = Ads();
			EngineHost.Frame();
			Stats.gamePlayed = 4;
			EngineHost.Frames(100);
			Game.Add<ShowRegularAds>().ads = Ads();
			EngineHost.Frame();
			// The frame time is engine state shared by all tests, so finally restores it even when
			// an assert fails.
			Assert.Equal(shown, PlayerPrefs.GetFloat("lastTimeAd"));
		}
		finally { EngineHost.frameTime = frame; }
	}
}
