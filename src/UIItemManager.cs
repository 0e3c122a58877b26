/*
 * Builds a scrolling strip of shop cards from the items array, tracks which cards are locked or
 * selected, and saves the player's choice in PlayerPrefs. When showModel is set the strip picks
 * bikes: clicks show a model and write the "Bike" pref through the index mappings. Otherwise
 * clicks preview a texture on the shared material and store the encrypted filename under the
 * item's type key. The article "70" item is bought through a flag: a BUY click or buy24Bmx sets
 * "BuyingBMX24", and Update finishes the unlock once the decrypted "BMX24" pref reads "yes". Start
 * runs createShop first, because it fills each item's select and lock references that every later
 * method uses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System;

public class UIItemManager: MonoBehaviour {
	public Swype swype;

	public GameObject itemPrefab;

	public item[] items;

	public Material material;

	public bool showModel;

	public PartNavigation partNav;

	public GameObject closedImage;

	/// <summary>
	/// Index of the last clicked card. itemClick deselects it when another card is clicked, and
	/// closeShop checks ownership against it.
	/// </summary>
	public int selectNow;

	/// <summary>
	/// Number of cards that fit in the viewport. It sizes the parent, and if the items fit within
	/// it, scrolling is turned off.
	/// </summary>
	public int visibleItemInRaw;

	public int lastBoughtThing;

	public GameObject msgVBIKE;

	/// <summary>
	/// Index of the article "70" item, which Update unlocks. It starts at 6 and is overwritten by
	/// the index of each BUY click on that item.
	/// </summary>
	private int VBikeNum;

	/// <summary>
	/// Written by ClampPos: the card the strip is snapping to.
	/// </summary>
	public int nearItem;

	public UIItemManager() {
		this.VBikeNum = 6;
	}

	public virtual void Start() {
		createShop();
		// Snapshot of the helmet type on opening, so closeShop can restore it after an unbought
		// helmet was previewed.
		PlayerPrefs.SetInt("LastTypeHelmet",PlayerPrefs.GetInt("TypeHelmet"));
	}

	public virtual void Update() {
		if (PlayerPrefs.HasKey("BuyingBMX24") && PlayerPrefs.HasKey("BMX24") && Crypt.Decrypt(PlayerPrefs.GetString("BMX24")) == "yes") {
			// A click with BMX24 already set has added "70", so it is added only when missing.
			if (!Player.checkBArticle("70")) Player.bArticle.Add("70");
			// Removing BuyingBMX24 below makes this block run once per completed purchase rather
			// than every frame.
			items[this.VBikeNum].@lock.SetActive(false);
			Player.buyItemByCash(0);
			Server.updateValue("articles", Player.getStringBArticle());
			PlayerPrefs.DeleteKey("BuyingBMX24");
			this.msgVBIKE.SetActive(false);
		}
		// While a swipe is active, the saved bike is highlighted again every frame.
		if (this.swype.swype != 0) EnableCurrentBike();
	}

	public virtual void EnableCurrentBike() {
		for (var i = 0; i < items.Length; i++) {
			items[i].forShowModel.SetActive(false);
			items[i].select.SetActive(false);
		}
		// Maps the stored Bike value back to a card index, e.g. Bike 7 gives card 5; unmapped
		// values give card 0.
		items[this.SwitchPrefsToShop(PlayerPrefs.GetInt("Bike"))].select.SetActive(true);
		items[this.SwitchPrefsToShop(PlayerPrefs.GetInt("Bike"))].forShowModel.SetActive(true);
		this.closedImage.SetActive(false);
	}

	public virtual void itemClick(string command) {
		// Command form is "ACTION_index", e.g. "BUY_3" splits into ["BUY","3"], giving index 3.
		// Any other action only selects. A command without a numeric second part throws in
		// int.Parse.
		var parts = command.Split("_"[0]);
		var index = int.Parse(parts[1]);
		// Any click on article "70", not only BUY, shows the VIP message and sends the analytics
		// event.
		if (items[index].article == "70") {
			this.msgVBIKE.SetActive(true);
			var eventData = new Dictionary<string, object>();
			eventData.Add("IAP", 1);
			Analytics.CustomEvent("Open vip bike", eventData);
		}
		else this.msgVBIKE.SetActive(false);
		// The else below binds to the inner if, so the cash purchase runs for BUY clicks on any
		// article other than "70".
		if (parts[0] == "BUY") if (items[int.Parse(parts[1])].article == "70") {
			this.VBikeNum = int.Parse(parts[1]);
			PlayerPrefs.SetInt("BuyingBMX24", 1);
			if (PlayerPrefs.HasKey("BMX24") && Crypt.Decrypt(PlayerPrefs.GetString("BMX24")) == "yes") {
				// Immediate unlock when BMX24 already reads "yes". BuyingBMX24 is also set, so
				// Update runs its own unlock on the next frame.
				Player.bArticle.Add(items[int.Parse(parts[1])].article);
				items[int.Parse(parts[1])].@lock.SetActive(false);
				Player.buyItemByCash(0);
				Server.updateValue("articles", Player.getStringBArticle());
			}
		}
		else if (Player.buyItemByCash(int.Parse(items[int.Parse(parts[1])].price))) {
			Debug.Log("BUY");
			// Reached only when buyItemByCash with the parsed price returns true. Like the other
			// purchase paths, it then calls buyItemByCash(0) and pushes the article list to the
			// server.
			Player.bArticle.Add(items[int.Parse(parts[1])].article);
			items[int.Parse(parts[1])].@lock.SetActive(false);
			Player.buyItemByCash(0);
			Server.updateValue("articles", Player.getStringBArticle());
			this.lastBoughtThing = int.Parse(parts[1]);
			// In texture mode a purchase also equips the item by saving its filename under its
			// type key.
			if (!(this.showModel)) PlayerPrefs.SetString(items[int.Parse(parts[1])].type, Crypt.Encrypt(items[int.Parse(parts[1])].filename));
			if (items[int.Parse(parts[1])].type == "helmet") PlayerPrefs.SetInt("TypeHelmet", 1);
			else if (items[int.Parse(parts[1])].type == "fullhelmet") {
				PlayerPrefs.SetInt("TypeHelmet", 2);
				Debug.Log("check ff");
			}
			// Updating the snapshot here keeps the bought helmet type when closeShop reverts.
			PlayerPrefs.SetInt("LastTypeHelmet", PlayerPrefs.GetInt("TypeHelmet"));

		}
		// Bike mode: only the clicked card shows its model. The choice is saved only if the item
		// is owned or is card 0. For example, card 5 saves Bike 7, and then partNav reloads the
		// colours.
		if (this.showModel) {
			for (var x = 0; x < items.Length; x++) {
				items[x].forShowModel.SetActive(false);
				items[x].select.SetActive(false);
			}
			items[int.Parse(parts[1])].forShowModel.SetActive(true);
			items[int.Parse(parts[1])].select.SetActive(true);
			if (Player.checkBArticle(items[int.Parse(parts[1])].article) || int.Parse(parts[1]) == 0) {
				PlayerPrefs.SetInt("Bike", SwitchShopToPrefs(int.Parse(parts[1])));
				this.partNav.loadColor();
				this.closedImage.SetActive(false);
			}
			else this.closedImage.SetActive(true);
		}
		else {
			// The texture is previewed even when the item is not owned. closeShop puts the saved
			// one back.
			this.material.mainTexture = items[int.Parse(parts[1])].forShowTexture;
			items[int.Parse(parts[1])].select.SetActive(true);
			// The previous card is deselected only if it differs, so clicking the same card again
			// keeps its highlight.
			if (this.selectNow != int.Parse(parts[1])) items[this.selectNow].select.SetActive(false);
			if (Player.checkBArticle(items[int.Parse(parts[1])].article) || int.Parse(parts[1]) == 0) {
				PlayerPrefs.SetString(items[int.Parse(parts[1])].type, Crypt.Encrypt(items[int.Parse(parts[1])].filename));
				this.closedImage.SetActive(false);
			}
			else this.closedImage.SetActive(true);
		}
		Debug.Log(PlayerPrefs.GetInt("Bike"));
		// selectNow is updated after the comparison above so that comparison sees the old
		// selection. The helmet type is also set for unbought previews; closeShop reverts it.
		this.selectNow = int.Parse(parts[1]);
		if (items[int.Parse(parts[1])].type == "helmet") PlayerPrefs.SetInt("TypeHelmet", 1);
		else if (items[int.Parse(parts[1])].type == "fullhelmet") PlayerPrefs.SetInt("TypeHelmet", 2);

	}

	public virtual void closeShop() {
		// Does nothing if the last clicked item is owned. If no filename is stored under the type
		// key, the material keeps the preview texture.
		if (!(Player.checkBArticle(items[this.selectNow].article))) {
			PlayerPrefs.SetInt("TypeHelmet", PlayerPrefs.GetInt("LastTypeHelmet"));
			if (PlayerPrefs.HasKey(items[this.selectNow].type)) {
				var filename = Crypt.Decrypt(PlayerPrefs.GetString(items[this.selectNow].type));
				this.material.mainTexture = Resources.Load("cshop/" + filename) as Texture;
			}
		}
	}

	private void createShop() {
		var itemWidth = this.itemPrefab.GetComponent<RectTransform>().rect.width;
		// Gap so that whole cards fill the container width. For example, a 550-wide container with
		// 100-wide cards fits floor(5.5)=5 cards, so the gap is 550/5-100=10.
		var spacing = GetComponent<RectTransform>().rect.width / Mathf.Floor(GetComponent<RectTransform>().rect.width / itemWidth) - itemWidth;


		for (var i = 0; i < items.Length; i++) {
			var item = Instantiate(this.itemPrefab);
			item.transform.SetParent(transform, true);
			item.GetComponent<RectTransform>().transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);

			// For example, itemWidth 100 and spacing 10 place card 2 at 2*109+65=283.
			item.GetComponent<RectTransform>().anchoredPosition = new Vector2((i * (itemWidth + spacing - 1)) + 65, 0);
			// num ties the button to the index that itemClick receives.
			item.transform.GetComponent<ItemButton>().num = i;

			item.transform.Find("title").GetComponent<Text>().text = items[i].name;
			item.transform.Find("bg").GetComponent<Image>().sprite = items[i].imageItem;

			item.transform.Find("lock/buy/price").GetComponent<Text>().text = items[i].price + "$";
		items[i].select = item.transform.Find("active").gameObject;
		items[i].@lock = item.transform.Find("lock").gameObject;

		// Article "10" is unlocked regardless of ownership.
		if (Player.checkBArticle(items[i].article) || items[i].article == "10") {
			items[i].@lock.SetActive(false);

			}

			var rect = this.gameObject.GetComponent<RectTransform>();
			// This sizing block sits inside the loop, so it repeats for each card with the same
			// result. For example, 5 visible cards make the parent 560 wide.
			this.gameObject.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(60 + 100 * this.visibleItemInRaw, 86.16f);
			if (items.Length > this.visibleItemInRaw) {
				// 110 per item. For example, 8 items give width 880 and x 435.
				rect.sizeDelta = new Vector2(110 * items.Length, 74);
				this.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(55 * items.Length - 5, 45);
			}
			else {
				var scroll = this.gameObject.transform.parent.parent.GetComponent<ScrollRect>();
				scroll.enabled = false;
			}
		}
		// In bike mode the saved bike is highlighted, and card 0 is unlocked whatever is owned.
		if (this.showModel) {
			items[this.SwitchPrefsToShop(PlayerPrefs.GetInt("Bike"))].select.SetActive(true);
			items[this.SwitchPrefsToShop(PlayerPrefs.GetInt("Bike"))].forShowModel.SetActive(true);

			items[0].@lock.SetActive(false);

		}
	}

	public virtual void ClampPos() {
		var res = 5000f;
		for (var i = 0; i < items.Length; i++) {
			// The target x for card i is 55-110*(i-5), plus 55 when the item count is even.
			// Distances in i fall and then rise, so the last i whose distance beat the previous
			// one (first compared with 5000) is the nearest card.
			if (Mathf.Abs(55 - (110 * (-5 + i)) - this.gameObject.GetComponent<RectTransform>().anchoredPosition.x + (items.Length % 2 - 1) * -55) < Mathf.Abs(res)) this.nearItem = i;
			res = Mathf.Abs(55 - (110 * (-5 + i)) - this.gameObject.GetComponent<RectTransform>().anchoredPosition.x + (items.Length % 2 - 1) * -55);
		}
		// Moves a fraction of the way toward the target each call, at rate 5*deltaTime. It must be
		// called every frame to settle.
		this.gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(this.gameObject.GetComponent<RectTransform>().anchoredPosition, new Vector2(55 - (110 * (-5 + this.nearItem)) - 5 + (items.Length % 2 - 1) * -55, 45), 5 * Time.deltaTime);
	}

	/// <summary>
	/// Card index to Bike pref value (0→2, 2→4, 4→5, 5→7; 1, 3 and 6 unchanged). Indices outside
	/// 0–6 give 0. It is the inverse of SwitchPrefsToShop.
	/// </summary>
	public virtual int SwitchShopToPrefs(int num) {
		var res = 0;
		switch (num) {
			case 0:
				res = 2;
				break;
			case 1:
				res = 1;
				break;
			case 2:
				res = 4;
				break;
			case 3:
				res = 3;
				break;
			case 4:
				res = 5;
				break;
			case 5:
				res = 7;
				break;
			case 6:
				res = 6;
				break;
		}
		return res;
	}

	/// <summary>
	/// Bike pref to card index. Values outside 1–7 give card 0.
	/// </summary>
	public virtual int SwitchPrefsToShop(int num) {
		var res = 0;
		switch (num) {
			case 2:
				res = 0;
				break;
			case 1:
				res = 1;
				break;
			case 4:
				res = 2;
				break;
			case 3:
				res = 3;
				break;
			case 5:
				res = 4;
				break;
			case 6:
				res = 6;
				break;
			case 7:
				res = 5;
				break;
		}

		return res;
	}

	public virtual void buy24Bmx() {
		// Only sets the flag; Update completes the unlock once BMX24 reads "yes".
		PlayerPrefs.SetInt("BuyingBMX24", 1);
	}
}
