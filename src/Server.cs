/*
 * Sends the game's HTTP requests to a single server. Each URL is protocol plus host plus a path,
 * and the query is built from the device's unique identifier, PlayerPrefs values and
 * Escape-encoded arguments. Send and getTexture poll until the request is done, copying progress
 * into loading, and return null on error; voidSend only starts the request. checkConnect,
 * DescribeUpdateNotification and two contest lookups poll against a TickCount timeout instead.
 * Apart from getBotSettings and createRoom, the GOBApi calls read the room id from the RoomID
 * PlayerPref, so it must be stored before they run.
 */
using UnityEngine;
using System;





public class Server : MonoBehaviour
{
	//Куда подключаться
    public static string host = "203.0.113.10";

	/// <summary>
	/// Every request is prefixed with protocol and host, so changing either static field redirects
	/// all later calls.
	/// </summary>
	public static string protocol = "http://";

	//Информация о загрузке
	public static float loading = 0;
	/// <summary>
	/// Set only by checkConnect, and true only when the response body is exactly "true".
	/// </summary>
	public static bool isConnect = false;
	public static bool isSet = false;

	//Загрузить список методов
	private static void loadMethodList()
	{
		
	}

	//Отправить и ждать ответ
	public static string Send(string data)
	{
		// Polls isDone in a loop. The result is the body text, or null when WWW reports an error,
		// so callers must handle null.
		WWW w = new WWW(protocol+host+data);
		while (!w.isDone) wait(w.progress);
		Debug.Log ("Send");
		return w.error == null ? w.text : null;
	}
	
	//Отправить и ждать отправки
	public static void voidSend(string data)
	{
		Debug.Log ("void Send");
		// The response is never read, so the caller gets neither a result nor an error.
		WWW w = new WWW(protocol+host+data);
	}
	
	//Ожидание загрузки
	private static object wait(float load)
	{
		// Publishes the current request progress through the static loading field.
		loading = load;
		return null;
	}

	//Кодирование значения параметра запроса
	private static string Escape(string value)
	{
		// Null becomes an empty string. Other values are percent-encoded so they cannot split the
		// query: "a&b" becomes "a%26b".
		return value == null ? "" : Uri.EscapeDataString(value);
	}
	
	//Проверка подключения
	public static int checkConnect()
	{
		String path = "/checkConnect.php";
		Debug.Log("Start check "+System.Environment.TickCount);
		WWW w = new WWW(protocol+host+path);
		//Проверка на 10 секунд

		int timer = System.Environment.TickCount;

		while (!w.isDone)
		{
			wait(w.progress);
			// If more than 10000 ms pass since the request started, the check ends with isConnect
			// false.
			if ((System.Environment.TickCount-timer) > 10000)//Timeout
			{
				isConnect = false;
				return 0;
			}
		}
		Debug.Log("connect res "+w.text);
		// The comparison is exact, so a body such as "true\n" counts as not connected.
		if (w.text == "true") isConnect = true;
		else isConnect = false;
		Debug.Log("Send");
		Debug.Log("End check "+System.Environment.TickCount);

		// The return value is always 0, so callers must read isConnect instead.
		return 0;
	}


	//Обнавление статуса онлайн
	public static void setOnline()
	{
		
		String path =  "/player/online.php?deviceID=" + SystemInfo.deviceUniqueIdentifier;
		voidSend(path);
	}
	
	 public static  string DescribeUpdateNotification(){
		string language;
		// A Launguage pref of 0 selects ru, and any other value selects en.
		if(PlayerPrefs.GetInt("Launguage")==0)language="ru";
		else language="en";
		String path =  "/player/getVersion.php?language="+ language;
		WWW w = new WWW(protocol+host+path);
		int timer = System.Environment.TickCount;
		Debug.Log ("Send");
		
		while (!w.isDone)
		{
			wait(w.progress);
			// After 3000 ms it returns "default", which lets callers tell a timeout apart from an
			// error (null).
			if ((System.Environment.TickCount-timer) > 3000)//Timeout
			{
					return "default";
			}
		}
		return w.error == null ? w.text : null;
		
	}
	
	
	
	public static string checkLoginByDeviceID()
	{
		String path =  "/player/getLoginByDeviceID.php?deviceID=" + SystemInfo.deviceUniqueIdentifier + "&version=" + Application.version;
		return Send(path);
	}

	/// <summary>
	/// Fire-and-forget: dataName and value are escaped, and nothing reports whether the update was
	/// stored.
	/// </summary>
	public static void updateValue(string dataName, string value)
	{
		String path =  "/player/updateValue.php?"
			+ "DeviceID=" + SystemInfo.deviceUniqueIdentifier
				+ "&data=" + Escape(dataName)
				+ "&value=" + Escape(value);
		voidSend(path);
	}
	
    public static string regPlayer(string login, string gcm)
    {

        // Application.platform is concatenated as its RuntimePlatform enum name.
        String path = "/player/regPlayer.php?"
            + "deviceID=" + SystemInfo.deviceUniqueIdentifier
            + "&platform=" + Application.platform
            + "&login=" + Escape(login)
            + "&gcm_id=" + Escape(gcm);
        return Send(path);
    }

	//Загрузить базу ников
	public static string downloadBaseOfBotName ()
	{
		String path =  "/data/Championships/bot_name_base_local.xml";
		return Send(path);
	}

	//Поиск игрока
	public static string searchPlayer (string q)
	{
		String path = "/player/searchPlayers.php?q="+Escape(q);
		
		return Send(path);
	}

	//Загрузить текстуру
	public static Texture2D getTexture(object data)
	{
		// data is concatenated as an object, so its ToString supplies the path; the texture is
		// null on error.
		WWW w = new WWW(protocol+host+data);
		while (!w.isDone) wait(w.progress);
		return w.error == null ? w.texture : null;
	}
	
    [System.Serializable]
    public class InternationalContest
    {
        public static string checkContest(string id)
        {
			// The literal string "null" is returned unchanged, and no request is made.
			if (id == "null") {
				return id;
			}
            String path = "/contest/getInfo.php?id=" + Escape(id) + "&deviceID=" + SystemInfo.deviceUniqueIdentifier;
            WWW w = new WWW(protocol + host + path);
			int timer = System.Environment.TickCount;
            Debug.Log("Send");
			while (!w.isDone)
			{
				wait(w.progress);
				// A 10000 ms timeout returns "default" instead of null.
				if ((System.Environment.TickCount-timer) > 10000)//Timeout
				{
					return "default";
				}
			}
            return w.error == null ? w.text : null;
        }

        public static void sendResult(int id, int result)
        {
            // id and result are ints, so they need no escaping.
            String path = "/contest/sendResult.php?id=" + id + "&result=" + result + "&deviceID=" + SystemInfo.deviceUniqueIdentifier;
            voidSend(path);
        }

        public static string getCurrentContest()
        {
            String path = "/contest/currentContest.php";
            WWW w = new WWW(protocol + host + path);
			int timer = System.Environment.TickCount;
			while (!w.isDone)
			{
				wait(w.progress);
				if ((System.Environment.TickCount-timer) > 10000)//Timeout
				{
					return "default";
				}
			}
            Debug.Log("Send");
            return w.error == null ? w.text : null;
        }

        public static void getTopList()
        {

        }
    }

    [System.Serializable]
    public class GOBApi 
    {
        public static string getBotSettings()
        {
			String path = "/GOB/BotSet.xml";
            return Send(path);
        }

        public static string createRoom(string enemy, string location)
        {
            String path = "/GOB/createRoom.php?deviceID=" + SystemInfo.deviceUniqueIdentifier + "&enemy=" + Escape(enemy) + "&location=" + Escape(location);
            Debug.Log(path);
            return Send(path);
        }

        public static void deletePlayer(string deviceID)
        {
            String path = "/GOB/deletePlayer.php?id=" + Escape(PlayerPrefs.GetString("RoomID")) + "&deviceID=" + Escape(deviceID);
            // The call waits for the reply but then discards it.
            Send(path);
        }

        public static string getInfo()
        {
            String path = "/GOB/getInfo.php?id=" + Escape(PlayerPrefs.GetString("RoomID"));
            return Send(path);
        }

        public static string deleteRoom()
        {
			String path = "/GOB/deleteRoom.php?devideID=" + SystemInfo.deviceUniqueIdentifier +"&id=" + Escape(PlayerPrefs.GetString("RoomID"));
            return Send(path);
        }

        public static void setAgree(int agree)
        {
			String path = "/GOB/setAgree.php?deviceID=" + SystemInfo.deviceUniqueIdentifier + "&agree=" + agree + "&id=" + Escape(PlayerPrefs.GetString("RoomID"));
            voidSend(path);
        }

        public static void addPlayer(string enemy)
        {
			String path = "/GOB/invitePlayer.php?deviceID=" + SystemInfo.deviceUniqueIdentifier + "&enemy=" + Escape(enemy) + "&id=" + Escape(PlayerPrefs.GetString("RoomID"));
            voidSend(path);
        }

        public static void sendResult(int result)
        {
            String path = "/GOB/sendResult.php?deviceID=" + SystemInfo.deviceUniqueIdentifier + "&result=" + result + "&id=" + Escape(PlayerPrefs.GetString("RoomID"));
            String reply = "null";
			int timer = System.Environment.TickCount;
            // Repeats Send until the reply is exactly "true" or more than 10000 ms have passed. An
            // error reply (null) simply retries, and because each Send waits, the total can exceed
            // 10 s by one request.
            while (reply != "true" && (System.Environment.TickCount-timer) <= 10000)//Timeout
                reply = Send(path);
        }

        public static string setTrick(string trick)
        {
            String path = "/GOB/setCurrentTrick.php?deviceID=" + SystemInfo.deviceUniqueIdentifier + "&trick=" + Escape(trick) + "&id=" + Escape(PlayerPrefs.GetString("RoomID"));
            return Send(path);
        }

        public static string checkAgree(string player)
        {
            // The given player is sent as deviceID, not this device's identifier.
            String path = "/GOB/checkAgree.php?deviceID=" + Escape(player) + "&id=" + Escape(PlayerPrefs.GetString("RoomID"));
            Debug.Log(path);
            return Send(path);
        }
    }

    [System.Serializable]
    public class ShopApi
    {
        public static string updateCatalog()
        {
            // Returns the catalog XML as raw text, or null on error.
            String path = "/data/Shop/catalog.xml";
            return Send(path);
        }
    }
}
