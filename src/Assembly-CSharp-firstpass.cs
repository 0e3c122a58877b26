/*
 * Unity components for a shop and garage screen, level picking, a server search and saved clothing
 * textures. Shop fetches an XML catalog from Server, writes it under the persistent data path and
 * reloads it from there. AddItems builds one card per catalog slot from that file and hands ID,
 * image and price to ControlPrefabItem, which shows them on Start and sends the price to Player on
 * purchase. Garage switches between the character and bike editors and eases the camera back to
 * its starting pose when neither is active. XMLParse and loadClothes pass stored strings through
 * Crypt, and AnimUI and UIChangeLevel move UI elements frame by frame.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

/// <summary>
/// Slides objectAnimation toward endPosition in anchored UI coordinates once Enable is called, then
/// stops; with rectActive false the object is also hidden on arrival.
/// </summary>
[Serializable]
public class AnimUI : MonoBehaviour
{
	public RectTransform objectAnimation;

	public Vector2 endPosition;

	public float speed;

	public bool enable;

	public bool rectActive;

	public AnimUI()
	{
		this.speed = 1f;
		this.rectActive = true;
	}

	/// <summary>
	/// With no objectAnimation set, enable is left false, so Update never reads the null reference.
	/// </summary>
	public virtual void Enable()
	{
		this.enable = true;
		if (this.objectAnimation != null)
		{
			this.objectAnimation.gameObject.SetActive(true);
		}
		else
		{
			this.enable = false;
		}
	}

	public virtual void Update()
	{
		if (this.enable)
		{
			// Each axis moves by at most speed * 5 units per second, independently of the other:
			// with speed 1 at 60 fps a step is about 0.083 units on each axis.
			float x = Mathf.MoveTowards(this.objectAnimation.anchoredPosition.x, this.endPosition.x, this.speed * 5f * Time.deltaTime);
			Vector2 anchoredPosition = this.objectAnimation.anchoredPosition;
			Vector2 anchoredPosition2;
			float y;
			anchoredPosition.x = x;
			this.objectAnimation.anchoredPosition = anchoredPosition;
			y = Mathf.MoveTowards(this.objectAnimation.anchoredPosition.y, this.endPosition.y, this.speed * 5f * Time.deltaTime);
			anchoredPosition2 = this.objectAnimation.anchoredPosition;
			anchoredPosition2.y = y;
			this.objectAnimation.anchoredPosition = anchoredPosition2;
			// Arrival is tested on rounded values, so the slide stops within half a unit of the
			// target: x at 99.6 with end 100 both round to 100 and the slide ends there.
			if (Mathf.RoundToInt(this.objectAnimation.anchoredPosition.x) == Mathf.RoundToInt(this.endPosition.x) && Mathf.RoundToInt(this.objectAnimation.anchoredPosition.y) == Mathf.RoundToInt(this.endPosition.y))
			{
				this.enable = false;
				if (!this.rectActive)
				{
					this.objectAnimation.gameObject.SetActive(false);
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}

/// <summary>
/// Fills UITextResult and gob.resultSearch from a server search reply, one index per result.
/// </summary>
[Serializable]
public class UISearchPlayers : MonoBehaviour
{
	public GOB gob;

	[SerializeField]
	public Text[] UITextResult;

	public UISearchPlayers()
	{
	}

	/// <summary>
	/// The panel is hidden unless dataRoom[0] holds the local Player.login and dataRoom[3] has a
	/// non-empty login.
	/// </summary>
	public virtual void Start()
	{
		if (this.gob.dataRoom[0].login != Player.login || this.gob.dataRoom[3].login == string.Empty)
		{
			base.gameObject.SetActive(false);
		}
	}

	public virtual void CheckPlayer(int h)
	{
	}

	public virtual void search(string q)
	{
		// The reply is XML with /data/count and /data/login elements numbered by a num attribute;
		// with XmlResolver null the parse fetches no external resources.
		string response = Server.searchPlayer(q);
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		xmlDocument.LoadXml(response);
		int count = UnityBuiltins.parseInt(xmlDocument.SelectSingleNode("/data/count").InnerText);
		int i = 0;
		// The count comes from the server, and each index i is used directly in UITextResult and
		// resultSearch, so the loop stops at the end of either.
		while (i < count && i < this.UITextResult.Length && i < this.gob.resultSearch.Length)
		{
			// Each slot is cleared first, so when the entry at i is the local player's own login
			// the slot ends up blank; slots from count onward are not touched by this call.
			this.UITextResult[i].text = string.Empty;
			this.gob.resultSearch[i].login = string.Empty;
			this.gob.resultSearch[i].ID = string.Empty;
			// The XPath is built per index, e.g. i = 2 gives /data/login[@num="2"]; the same node
			// supplies the login text and its deviceID attribute.
			if (xmlDocument.SelectSingleNode((string)RuntimeServices.op_Addition((string)RuntimeServices.op_Addition("/data/login[@num=\"", i), "\"]")).InnerText != Player.login)
			{
				this.gob.resultSearch[i].login = xmlDocument.SelectSingleNode((string)RuntimeServices.op_Addition((string)RuntimeServices.op_Addition("/data/login[@num=\"", i), "\"]")).InnerText;
				this.UITextResult[i].text = this.gob.resultSearch[i].login;
				this.gob.resultSearch[i].ID = xmlDocument.SelectSingleNode((string)RuntimeServices.op_Addition((string)RuntimeServices.op_Addition("/data/login[@num=\"", i), "\"]")).Attributes["deviceID"].Value;
			}
			i++;
		}
	}

	public virtual void Main()
	{
	}
}

/// <summary>
/// Holds one XmlDocument that is filled from text passed through Crypt.Decrypt and written back
/// through Crypt.Encrypt; reads and writes address nodes by XPath.
/// </summary>
[Serializable]
public class XMLParse : MonoBehaviour
{
	private XmlDocument xml;

	public XMLParse()
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		this.xml = xmlDocument;
	}

	/// <summary>
	/// Loads content only when it begins with the five characters &lt;?xml, case-sensitive and with
	/// nothing before them; otherwise returns false and keeps the document already held.
	/// </summary>
	public virtual bool setXml(string content)
	{
		bool result = false;
		if (this.isXml(content))
		{
			this.xml.LoadXml(content);
			result = true;
		}
		return result;
	}

	public virtual void createXml()
	{
	}

	public virtual void loadXml(string path)
	{
		WWW www = new WWW(path);
		do
		{
		}
		while (!www.isDone);
		this.setXml(Crypt.Decrypt(www.text));
	}

	private bool isXml(string data)
	{
		if (data == null || data.Length < 5)
		{
			return false;
		}
		string left = data.Substring(0, 5);
		return left == "<?xml";
	}

	/// <summary>
	/// SelectSingleNode returns null when the path matches nothing, and reading InnerText then
	/// throws.
	/// </summary>
	public virtual string getValue(string path)
	{
		return (!RuntimeServices.EqualityOperator(this.xml, string.Empty)) ? this.xml.SelectSingleNode(path).InnerText : null;
	}

	public virtual string getAttributes(string path, string atrName)
	{
		return (!RuntimeServices.EqualityOperator(this.xml, string.Empty)) ? this.xml.SelectSingleNode(path).Attributes[atrName].Value : null;
	}

	public virtual void setValue(string path, string value)
	{
		if (!RuntimeServices.EqualityOperator(this.xml, string.Empty))
		{
			this.xml.SelectSingleNode(path).InnerText = value;
		}
	}

	/// <summary>
	/// The encrypted text is written as one line, replacing any file at path; WriteAllLines adds a
	/// line terminator after it.
	/// </summary>
	public virtual void Save(string path)
	{
		string[] contents = new string[]
		{
			Crypt.Encrypt(this.xml.OuterXml)
		};
		File.WriteAllLines(path, contents);
	}
}

/// <summary>
/// For each of the PlayerPrefs keys helmet, fullhelmet and tshirt that exists, the stored value is
/// decrypted into a name and loaded from Resources under cshop/ as the matching material's texture.
/// </summary>
[Serializable]
public class loadClothes : MonoBehaviour
{
	public Material helemet_mat;

	public Material fullface_mat;

	public Material tshirt_mat;

	public loadClothes()
	{
	}

	public virtual void Start()
	{
		if (PlayerPrefs.HasKey("helmet"))
		{
			string texName = Crypt.Decrypt(PlayerPrefs.GetString("helmet"));
			// An absent key leaves the material untouched; a name with no Texture under Resources
			// gives null, which clears the material's texture.
			this.helemet_mat.mainTexture = Resources.Load((string)RuntimeServices.op_Addition("cshop/", texName)) as Texture;
		}
		if (PlayerPrefs.HasKey("fullhelmet"))
		{
			string texName = Crypt.Decrypt(PlayerPrefs.GetString("fullhelmet"));
			this.fullface_mat.mainTexture = Resources.Load((string)RuntimeServices.op_Addition("cshop/", texName)) as Texture;
		}
		if (PlayerPrefs.HasKey("tshirt"))
		{
			Debug.Log("loadTSHIRT");
			string texName = Crypt.Decrypt(PlayerPrefs.GetString("tshirt"));
			Debug.Log(texName);
			this.tshirt_mat.mainTexture = Resources.Load((string)RuntimeServices.op_Addition("cshop/", texName)) as Texture;
		}
	}

	public virtual void Main()
	{
	}
}

[Serializable]
public class Items
{
	public int id;

	public Sprite sprite;

	public int price;

	public Items()
	{
	}
}

/// <summary>
/// Builds a grid of ControlPrefabItem cards, three per row under this transform, one per catalog
/// slot, then resizes this RectTransform for the row count.
/// </summary>
[Serializable]
public class AddItems : MonoBehaviour
{
	public Shop shop;

	public GameObject prefabItem;

	[NonSerialized]
	private RectTransform contentRect;

	public AddItems()
	{
	}

	public virtual void Start()
	{
		// Reads ShopCatalog.xml from disk, so the file written by Shop.updateCatalog must already
		// exist; the Items array is used only for its length, the catalog count.
		this.shop.loadLocalCatalog();
		Items[] items = new Items[this.shop.getCountItems()];
		ControlPrefabItem controlPrefabItem = null;
		this.contentRect = (RectTransform)this.transform.GetComponent(typeof(RectTransform));
		for (int j = 0; j < items.Length; j++)
		{
			GameObject itemObject = UnityEngine.Object.Instantiate<GameObject>(this.prefabItem);
			// Assigning parent keeps the world transform, which changes localScale under a scaled
			// parent; resetting it to 1 keeps the card at prefab size.
			itemObject.transform.parent = this.transform;
			itemObject.transform.localScale = new Vector3(1f, 1f, 1f);
			controlPrefabItem = (ControlPrefabItem)itemObject.GetComponent("ControlPrefabItem");
			// Catalog slots are numbered from 1 while j starts at 0. The slot number is mapped to
			// an item ID and the image is looked up by that ID; the price is looked up by the slot,
			// as getItemPrice reads it (asked with the ID, a card showed another item's price).
			string itemID = this.shop.getItemID((j + 1).ToString());
			controlPrefabItem.numItem = UnityBuiltins.parseInt(itemID);
			Texture2D texture = this.shop.getItemImage(itemID);
			controlPrefabItem.image = Sprite.Create(texture, new Rect(0f, 0f, (float)texture.width, (float)texture.height), new Vector2(0.5f, 0.5f));
			controlPrefabItem.price = UnityBuiltins.parseInt(this.shop.getItemPrice((j + 1).ToString()));
			RectTransform imageRect = (RectTransform)controlPrefabItem.imageBox.transform.GetComponent(typeof(RectTransform));
			Debug.Log(RuntimeServices.op_Addition(string.Empty, imageRect.rect.width));
			// Column j % 3 shifts the card by a margin of 0.088 of screen width plus one step per
			// column: on a 1000-pixel screen with a 200-unit image, columns 0, 1 and 2 get offsets
			// 88, 376 and 664.
			float x = itemObject.transform.position.x + ((float)Screen.width * 0.088f + ((float)Screen.width * 0.088f + imageRect.rect.width) * (float)(j % 3));
			Vector3 position = itemObject.transform.position;
			position.x = x;
			itemObject.transform.position = position;
			// Row j / 3 moves the card down 300 units per row, so j = 4 lands in column 1 of row
			// 1.
			float y = itemObject.transform.position.y - (float)(300 * (j / 3));
			Vector3 position2 = itemObject.transform.position;
			position2.y = y;
			itemObject.transform.position = position2;
			Debug.Log(RuntimeServices.op_Addition("ID slot shop: ", itemID));
		}
		// Three or fewer items keep the current size; otherwise height is 200 plus 160 per full
		// row, e.g. 7 items give 200 + 160 * 2 = 520.
		if (items.Length > 3)
		{
			this.contentRect.sizeDelta = new Vector2(0f, (float)(200 + 160 * (items.Length / 3)));
		}
	}

	public virtual void Main()
	{
	}
}

/// <summary>
/// While isEdit is true, eases cam toward person's position minus offsetPosition and toward a fixed
/// rotation.
/// </summary>
[Serializable]
public class CharacterEditor : MonoBehaviour
{
	public bool isEdit;

	public Vector3 offsetPosition;

	public Quaternion offsetRotation;

	public Transform cam;

	public Transform person;

	public CharacterEditor()
	{
		this.isEdit = true;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (this.isEdit)
		{
			// The blend factor is 9 * deltaTime, about 0.15 at 60 fps, so each frame closes that
			// share of the remaining gap; Slerp clamps it at 1 when a frame lasts over 1/9 s.
			this.cam.transform.position = Vector3.Slerp(this.cam.transform.position, this.person.transform.position - this.offsetPosition, 0.1f * Time.deltaTime * 90f);
			// Only the x, y and z of offsetRotation are used, read as Euler angles in degrees; its
			// w is ignored.
			this.cam.transform.rotation = Quaternion.Slerp(this.cam.transform.rotation, Quaternion.Euler(this.offsetRotation.x, this.offsetRotation.y, this.offsetRotation.z), 0.1f * Time.deltaTime * 90f);
		}
	}

	public virtual void Main()
	{
	}
}

/// <summary>
/// AddItems sets these fields right after Instantiate, before this component's Start runs, so Start
/// sees the final price and image.
/// </summary>
[Serializable]
public class ControlPrefabItem : MonoBehaviour
{
	public int numItem;

	public int price;

	public Sprite image;

	public Image imageBox;

	public Text text;

	public ControlPrefabItem()
	{
	}

	public virtual void Start()
	{
		// For a price of 250 the label reads buy 250$.
		this.text.text = (string)RuntimeServices.op_Addition((string)RuntimeServices.op_Addition("buy ", this.price), "$");
		this.imageBox.sprite = this.image;
	}

	public virtual void BuyItem()
	{
		Player.buyItemByCash(this.price);
	}

	public virtual void Main()
	{
	}
}

/// <summary>
/// Chooses which editor has isEdit set and returns the camera to the pose captured in Start when
/// neither does.
/// </summary>
[Serializable]
public class Garage : MonoBehaviour
{
	public PartNavigation bikeEditor;

	public CharacterEditor personEditor;

	public Shop Shop;

	private Quaternion camStartRotation;

	private Vector3 camStartPosition;

	public Transform cam;

	public Garage()
	{
	}

	public virtual void Start()
	{
		// Refreshes the stored catalog file, then records the camera pose that Update returns to.
		this.Shop.updateCatalog();
		this.camStartPosition = this.cam.transform.position;
		this.camStartRotation = this.cam.transform.rotation;
	}

	/// <summary>
	/// 1 selects the bike editor, 2 the character editor and 3 neither; any other value leaves both
	/// flags as they are.
	/// </summary>
	public virtual void setEdit(int type)
	{
		if (type == 1)
		{
			this.personEditor.isEdit = false;
			this.bikeEditor.isEdit = true;
		}
		else if (type == 2)
		{
			this.bikeEditor.isEdit = false;
			this.personEditor.isEdit = true;
		}
		else if (type == 3)
		{
			this.bikeEditor.isEdit = false;
			this.personEditor.isEdit = false;
		}
	}

	public virtual void Update()
	{
		if (!this.personEditor.isEdit && !this.bikeEditor.isEdit)
		{
			// Uses the same 9 * deltaTime easing as CharacterEditor.
			this.cam.transform.position = Vector3.Slerp(this.cam.transform.position, this.camStartPosition, 0.1f * Time.deltaTime * 90f);
			this.cam.transform.rotation = Quaternion.Slerp(this.cam.transform.rotation, this.camStartRotation, 0.1f * Time.deltaTime * 90f);
		}
	}

	public virtual void Main()
	{
	}
}

/// <summary>
/// Keeps the catalog as an XmlDocument read from ShopCatalog.xml under
/// Application.persistentDataPath. Items are found by their num attribute, slot 1 to count, for ID
/// and PRICE, and by their ID attribute for NAME, CATEGORY and FORMAT.
/// </summary>
[Serializable]
public class Shop : MonoBehaviour
{
	public XmlDocument xml;

	public Material mat;

	public Shop()
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		this.xml = xmlDocument;
	}

	public virtual IEnumerator Start()
	{
		Debug.Log(Application.persistentDataPath);
		// Both calls finish their work before returning null, so each yield only waits a frame;
		// the file must be written before it is loaded, which this order keeps.
		yield return this.updateCatalog();
		yield return this.loadLocalCatalog();
		this.mat.mainTexture = this.getItemSource("1");
		yield break;
	}

	public virtual object updateCatalog()
	{
		// The server reply is stored unparsed, overwriting the previous catalog, so malformed XML
		// fails only in loadLocalCatalog.
		string catalog = Server.ShopApi.updateCatalog();
		string[] lines = new string[]
		{
			catalog
		};
		File.WriteAllLines((string)RuntimeServices.op_Addition(Application.persistentDataPath, "/ShopCatalog.xml"), lines);
		return null;
	}

	public virtual object loadLocalCatalog()
	{
		this.xml.Load((string)RuntimeServices.op_Addition(Application.persistentDataPath, "/ShopCatalog.xml"));
		return null;
	}

	public virtual int getCountItems()
	{
		string innerText = this.xml.SelectSingleNode("/data/info/count").InnerText;
		return UnityBuiltins.parseInt(innerText);
	}

	public virtual string getItemID(string num)
	{
		// Maps a slot to its item ID, e.g. num 1 reads the ID attribute of
		// /data/items/item[@num="1"].
		return this.xml.SelectSingleNode((string)RuntimeServices.op_Addition((string)RuntimeServices.op_Addition("/data/items/item[@num=\"", num), "\"]")).Attributes["ID"].Value;
	}

	public virtual Texture2D getItemSource(string id)
	{
		string category = this.xml.SelectSingleNode((string)RuntimeServices.op_Addition((string)RuntimeServices.op_Addition("/data/items/item[@ID=\"", id), "\"]")).Attributes["CATEGORY"].Value;
		string format = this.xml.SelectSingleNode((string)RuntimeServices.op_Addition((string)RuntimeServices.op_Addition("/data/items/item[@ID=\"", id), "\"]")).Attributes["FORMAT"].Value;
		// FORMAT is appended right after texture, so it carries its own dot: CATEGORY a, ID 7 and
		// FORMAT .png give /data/Shop/items/a/7/texture.png.
		return Server.getTexture((string)RuntimeServices.op_Addition((string)RuntimeServices.op_Addition((string)RuntimeServices.op_Addition((string)RuntimeServices.op_Addition((string)RuntimeServices.op_Addition("/data/Shop/items/", category), "/"), id), "/texture"), format));
	}

	public virtual string getItemPrice(string num)
	{
		return this.xml.SelectSingleNode((string)RuntimeServices.op_Addition((string)RuntimeServices.op_Addition("/data/items/item[@num=\"", num), "\"]")).Attributes["PRICE"].Value;
	}

	public virtual string getItemName(string id)
	{
		return this.xml.SelectSingleNode((string)RuntimeServices.op_Addition((string)RuntimeServices.op_Addition("/data/items/item[@ID=\"", id), "\"]")).Attributes["NAME"].Value;
	}

	public virtual Texture2D getItemImage(string id)
	{
		string category = this.xml.SelectSingleNode((string)RuntimeServices.op_Addition((string)RuntimeServices.op_Addition("/data/items/item[@ID=\"", id), "\"]")).Attributes["CATEGORY"].Value;
		return Server.getTexture((string)RuntimeServices.op_Addition((string)RuntimeServices.op_Addition((string)RuntimeServices.op_Addition((string)RuntimeServices.op_Addition("/data/Shop/items/", category), "/"), id), "/card.png"));
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}

/// <summary>
/// Tracks the selected level index curObject, moves it on swipe or click, and saves it as
/// CurrentLevel when that level is marked open.
/// </summary>
[Serializable]
public class UIChangeLevel : MonoBehaviour
{
	public Swype swype;

	public SliderMenu sl;

	public int curObject;

	public int count;

	public UIChangeLevel()
	{
		this.count = 6;
	}

	public virtual void Check()
	{
		// The key is OpenLevel, a space and the index, e.g. OpenLevel 3; without it CurrentLevel
		// stays unchanged.
		if (PlayerPrefs.HasKey((string)RuntimeServices.op_Addition("OpenLevel ", this.curObject)))
		{
			PlayerPrefs.SetInt("CurrentLevel", this.curObject);
		}
	}

	public virtual void Update()
	{
		// A swype value of 4 steps forward and 3 steps back, and it is reset to 0 so one gesture
		// moves one step. Forward stops once curObject reaches count + 1, 7 by default; back stops
		// at 0; -1 turns swipe handling off.
		if (this.swype.swype == 4 && this.curObject < this.count + 1 && this.curObject != -1)
		{
			this.curObject++;
			this.sl.NextButton();
			this.swype.swype = 0;
		}
		else if (this.swype.swype == 3 && this.curObject > 0 && this.curObject != -1)
		{
			this.curObject--;
			this.sl.PreviousButton();
			this.swype.swype = 0;
		}
	}

	public virtual void Click(int num)
	{
		// One step call is made however far num is, then curObject jumps to num: from 1, Click(4)
		// calls NextButton once and sets 4; an equal num calls neither.
		if (num > this.curObject)
		{
			this.sl.NextButton();
		}
		else if (num < this.curObject)
		{
			this.sl.PreviousButton();
		}
		this.curObject = num;
	}

	public virtual void Main()
	{
	}
}
