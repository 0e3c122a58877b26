/*
 * Generates the local contests, saves them as XML to contest.kod, then reads the file back and
 * places one card per contest. Start marks the first count slides as type 1, then checkOLD loads
 * the existing file or creates a new one. Each contest gets three stage targets from getTarget and
 * a list of 11 bots. loadContest regenerates the set when every contest is played or one of the
 * first three is at "Dirtpark".
 */
using UnityEngine;
using System.IO;

public class UILocalContest: MonoBehaviour {
	public UISlides slides;

	public GameObject prefab;

	public int count;

	private int rnd;

	public UILocalContest() {
	}

	public virtual void Start() {
		for (var i = 0; i < this.count; i++) this.slides.contest[i].type = 1;
		this.checkOLD();
	}

	public virtual void Awake() {
	}

	private string genName() {
		return "Contest";
	}

	public virtual void createContest() {
		var content = new string[this.count];

		for (var i = 0; i < this.count; i++) {
			var numContest = i + 1;
			var nameLocation = Locations.getRandomLocation();
			// Shared field set before the three getTarget calls, so all stages of one contest use
			// the same offset from 0 to 9.
			this.rnd = Random.Range(0, 10);
			var qual = this.getTarget(1, Locations.getNumByName(nameLocation));
			var semi = this.getTarget(2, Locations.getNumByName(nameLocation));
			var final = this.getTarget(3, Locations.getNumByName(nameLocation));
			var botList = this.createBotList(11, final);
			content[i] = "<contest id=\"" + numContest + "\"><isPlayed>false</isPlayed>" + "<qTarget>" + qual + "</qTarget>" + "<sTarget>" + semi + "</sTarget>" + "<fTarget>" + final + "</fTarget>" + "<nameLocation>" + nameLocation + "</nameLocation>" + "<progress>1</progress>" + "<BotList>" + botList + "</BotList></contest>";
		}
		string result = null;
		int n;
		for (n = 0; n < content.Length; n++) result += content[n];
		var xml = new XMLParse();
		// loadContest reads this file back and passes its text through Crypt.Decrypt before
		// parsing.
		xml.setXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?><data count=\"" + this.count + "\">" + result + "</data>");
		xml.Save(Application.persistentDataPath + "/contest.kod");
		this.loadContest();
	}

	private string createBotList(int countBots, int maxTarget) {
		TextAsset names = Resources.Load("bot_name_base_local") as TextAsset;
		var xml = new XMLParse();
		string content = null;
		var prizeBase = Random.Range(1000, 1500);
		// If the names XML fails to parse, the method returns null and BotList is left empty.
		if (xml.setXml(names.text)) {
			var countNames = int.Parse(xml.getValue("/data/info/count"));
			var targetPlus = new int[20];
			targetPlus[0] = maxTarget + Random.Range(-70, 100);
			for (var i = 0; i < countBots; i++) {
				var nameIndex = Random.Range(0, countNames);
				// Integer division, then noise, then rounding down to tens. For example, base 1200
				// at i=2 gives 400+37=437, which becomes 430.
				var prize = (int) Mathf.Abs(Mathf.Floor(prizeBase / (i + 1)) + Random.Range(-80, 80));
				prize = prize / 10;
				prize = prize * 10;
				// Each bot scores the previous score minus a countBots-th of it, plus noise. For
				// example, with 11 bots 1100 becomes about 1000. targetPlus holds at most 20 bots.
				if (i > 0) targetPlus[i] = targetPlus[i - 1] - targetPlus[i - 1] / countBots + Random.Range(-50, 50);
				var score = targetPlus[i];
				content += "<login num=\"" + i + "\" prize=\"" + prize + "\" score=\"" + score + "\">" + xml.getValue("/data/login/name[@num=\"" + nameIndex + "\"]") + "</login>";
			}
		}
		return content;
	}

	private int getTarget(int stage, int numLocation) {
		// Location numbers outside 2–5 leave baseScore at 0, so the target is 0. For example,
		// raiting 2 gives lvl 4 and time (2*11+3)/100=0.25 with rnd 3. With base 10000 that is
		// 1000+6000*0.25=2500, giving semifinal 2120 and qualification 1750 after rounding.
		var lvl = Player.raiting + 2;
        float baseScore = default;
		switch (numLocation) {
			case 2:
				baseScore = 7000;
				break;
			case 3:
				baseScore = 10000;
				break;
			case 4:
				baseScore = 17000;
				break;
			case 5:
				baseScore = 10000;
				break;
		}
		var multpl = baseScore * 0.6f;
		var time = (Mathf.Sqrt(lvl) * 11 + this.rnd) / 100;
		var target = (int) (baseScore * 0.1f + multpl * time);
		switch (stage) {
			case 1:
				target = (int) (target * 0.7f);
				break;
			case 2:
				target = (int) (target * 0.85f);
				break;
			case 3:
				break;
		}
		target = target / 10;
		target = target * 10;
		return target;
	}

	public virtual void loadContest() {
		var www = new WWW("file:///" + Application.persistentDataPath + "/contest.kod");
		// Spins until the file read finishes, blocking the frame.
		do {
		} while (!www.isDone);
		var doc = new XMLParse();
	   Debug.Log(www.text);
		doc.setXml(Crypt.Decrypt(www.text));
		this.count = int.Parse(doc.getAttributes("/data", "count"));
		
		var playedCount = 0;
		int n;
		// Counts contests whose isPlayed value is "true".
		for (n = 0; n < this.count; n++) if (doc.getValue("/data/contest[@id=\"" + (n + 1) + "\"]/isPlayed") == "true") playedCount++;
		var doc2 = new XMLParse();
		doc2.setXml(Crypt.Decrypt(www.text));
		if (playedCount == this.count || doc2.getValue("/data/contest[@id=\"" + 1 + "\"]/nameLocation") == "Dirtpark" || doc2.getValue("/data/contest[@id=\"" + 2 + "\"]/nameLocation") == "Dirtpark" || doc2.getValue("/data/contest[@id=\"" + 3 + "\"]/nameLocation") == "Dirtpark") this.createContest();
		else {
			for (var i = 0; i < this.count; i++) {
				var card = Instantiate(this.prefab);
				card.transform.SetParent(transform, true);
				// Cards sit 800 apart starting at x 610.
				card.GetComponent<RectTransform>().anchoredPosition = new Vector2(i * 800 + 610, 0);
				card.GetComponent<RectTransform>().transform.localScale = new Vector3(1.361471f, 1.361471f, 1.361471f);
				// Each card gets the whole decrypted XML and its 1-based id.
				card.GetComponent<Contest>().createContest(Crypt.Decrypt(www.text), i + 1);

			}
		}
	}

	public virtual void Result(int id, int scores) {
	}

	public virtual void checkOLD() {
		if (File.Exists(Application.persistentDataPath + "/contest.kod")) {
			Debug.Log("load");
			this.loadContest();
		}
		else {
			Debug.Log("create");
			// createContest ends in loadContest; a second call here made every card twice.
			this.createContest();
		}
	}

	public virtual void Update() {
	}
}
