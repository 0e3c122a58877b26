/*
 * Boots the game: it sets the Server host, checks connection and player state, and seeds default
 * preferences. Update then fades in a logo and spinner. Once the logo is opaque it starts music
 * and, every frame, shows registration or the disconnect panel or releases the held scene. Its
 * first pass starts an async load of the menu, or of the tutorial when Tutor is unset.
 */
using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;
using UnityScript.Lang;
using Boo.Lang;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

[Serializable]
public class FirstSplash : MonoBehaviour {
	public bool check;
	public Text progres;
	private AsyncOperation async;
	public string host;
	public GameObject DisconnectRect;
	public GameObject reg;
	public GameObject splash;
	public Text errorText;
	public GameObject errorRect;
	public Image companyLogo;
	public Image busy;
	public Text loadText;
	public GameObject companyLogoRoot;
	public bool isCompanyLogo = false;
	public InputField UIInputLogin;
	public GameObject MusicPrefab;
	public TestNotif GCM;
	private GameObject mucicInstate;
	private bool firstInit;
	
	public void  Start (){
		Server.host = host;
		// EnableBot and GOBPlay are forced to 0 on every launch, unlike the defaults in
		// FirstSetPrefs, which are set only when missing.
		PlayerPrefs.SetInt("EnableBot", 0);
		PlayerPrefs.SetInt("GOBPlay", 0);
		PlayerPrefs.DeleteKey("lastTimeAd");
		Server.checkConnect();
		Player.check();
		FirstSetPrefs();
	}
	
	public void  Update (){
		if (isCompanyLogo){
			// Alpha rises by 0.5 per second, so the logo is fully opaque about 2 seconds after
			// starting from 0. The spinner copies that alpha.
			float alpha = companyLogo.color.a + 0.5f  * Time.deltaTime;
			Color color = companyLogo.color;
			color.a = alpha;
			companyLogo.color = color;
			float logoAlpha = companyLogo.color.a;
			color = busy.color;
			color.a = logoAlpha;
			busy.color = color;
			var angleZ = busy.transform.localRotation.eulerAngles.z - 100 * Time.deltaTime;
			var rotation = busy.transform.localRotation;
			Vector3 angles = rotation.eulerAngles;
			angles.z = angleZ;
			rotation.eulerAngles = angles;
			busy.transform.localRotation = rotation;
			loadText.text = ((Server.loading * 100) + "%");
			if(companyLogo.color.a >= 1){
				isCompanyLogo = true;
				// Runs every frame once the logo is opaque. Music starts when Music is 1 or was
				// never set, and the null check stops a second instance.
				if (PlayerPrefs.GetInt("Music") == 1 && mucicInstate == null || !PlayerPrefs.HasKey("Music") && mucicInstate == null)
					mucicInstate = Instantiate<GameObject>(MusicPrefab);
				if (Player.isReg){
					if (Server.isConnect)
						reg.SetActive(true);
					else
						DisconnectRect.SetActive(true);
					splash.SetActive(false);
					companyLogoRoot.active = false;
				}else{
					// When isSet is false and the disconnect panel is not due, nothing
					// happens and the scene stays held back.
					if (!File.Exists(Application.persistentDataPath + "/game.kod") && Server.isConnect == false || 
						!File.Exists(Application.persistentDataPath + "/game.kod") && !Server.isConnect){
						// Without the game.kod file in persistent data and with no connection,
						// only the disconnect panel appears.
						DisconnectRect.SetActive(true);
					}else if (Player.isSet){
						async.allowSceneActivation = true;
					}
				}
			}
			// First pass only: LoadMenu or LoadTutor sets check, so the async load starts once.
			// Activation stays held until the opaque-logo logic or registration releases it.
			if (!check){
				if (Player.isSet)
					Server.setOnline();
				if(PlayerPrefs.HasKey("Tutor"))
					LoadMenu();
				else	
					LoadTutor();
				async.allowSceneActivation = false;
				if(async != null)
					progres.text = Mathf.RoundToInt(async.progress * 100) + " %";
			}
		}
	}
	
	public void  LoadMenu (){
		async = Application.LoadLevelAsync(1);
		PlayerPrefs.SetInt("NumTrack", 0);
		Debug.Log("Load Menu");
		check = true;
	}
	
	/// <summary>
	/// Marks the tutorial as seen and presets LevelForLoad 4, the bike, the leg and the level
	/// before loading scene 4.
	/// </summary>
	public void  LoadTutor (){
		Debug.Log("Load tutor");
		PlayerPrefs.SetInt("Tutor", 1);
		PlayerPrefs.SetInt("LevelForLoad", 4);
		PlayerPrefs.SetInt("Bike", 2);
		PlayerPrefs.SetInt("Leg", 1);
		PlayerPrefs.SetInt("CurrentLevel", 1);
		PlayerPrefs.SetInt("NumTrack", 0);
		async = Application.LoadLevelAsync(4);
		check = true;
	}
	
	/// <summary>
	/// Registers with the given login and the GCM id, showing any reply other than "true" in
	/// errorText. It returns null in every case.
	/// </summary>
	public object regPlayer (string login){
		string str = Player.regPlayer(login, GCM.GCMid);
		if (str != "true"){
			errorText.text = str;
			return null;
		}
		return null;
	}
	
	/// <summary>
	/// Registers with the input field text. On failure the error panel opens; on success isReg
	/// clears and the held scene may activate. Tutor is set to 1 either way, so later launches take
	/// LoadMenu at the Tutor check.
	/// </summary>
	public void zaebal (){	
		string str = Player.regPlayer(UIInputLogin.text, GCM.GCMid);
		
		Debug.Log("Reg return: " + str);
		if (str != "true"){
			errorText.text = str;
			errorRect.active = true;
		}
		else{
			Player.isReg = false;
			Debug.Log(Player.login);
			async.allowSceneActivation = true;

		}
		PlayerPrefs.SetInt("Tutor", 1);
	}
	
	/// <summary>
	/// Seeds each preference only if it is missing, so the player's choices survive restarts.
	/// LevelForLoad, OpenLevel 0, Leg and AuthGP are instead overwritten on every call.
	/// </summary>
	public void FirstSetPrefs (){
		if (!PlayerPrefs.HasKey("CreateTrickGOB"))
			PlayerPrefs.SetInt("CreateTrickGOB", 0);
			
		if (!PlayerPrefs.HasKey("GOBPlay"))
			PlayerPrefs.SetInt("GOBPlay", 0);
			
		if (!PlayerPrefs.HasKey("RoomID"))
			PlayerPrefs.SetInt("RoomID", 0);
			
		if (!PlayerPrefs.HasKey("GOBRun"))
			PlayerPrefs.SetInt("GOBRun", -1);
			
		PlayerPrefs.DeleteKey("lastTimeAd");
		
		PlayerPrefs.SetInt("LevelForLoad", 2);
		if (!PlayerPrefs.HasKey("Bike"))
			PlayerPrefs.SetInt("Bike", 2);
			
		if (!PlayerPrefs.HasKey("Leg"))
			PlayerPrefs.SetInt("Leg", 1);
		if (!PlayerPrefs.HasKey("CurrentLevel"))
			PlayerPrefs.SetInt("CurrentLevel", 1);	
			
		if (!PlayerPrefs.HasKey("BGMusic"))
			PlayerPrefs.SetInt("BGMusic", 1);
			
		if (!PlayerPrefs.HasKey("Music"))
			PlayerPrefs.SetInt("Music", 1);
			
		if (!PlayerPrefs.HasKey("TypeHelmet"))
			PlayerPrefs.SetInt("TypeHelmet", 1);	
		
		if (!PlayerPrefs.HasKey("Quallity"))
			PlayerPrefs.SetInt("Quallity", 1);
			
		if (!PlayerPrefs.HasKey("GameControllers"))
			PlayerPrefs.SetInt("GameControllers", 1);
			
		if (!PlayerPrefs.HasKey("Launguage"))
			if(Application.systemLanguage == SystemLanguage.Russian)
				PlayerPrefs.SetInt("Launguage", 0);
			else
				PlayerPrefs.SetInt("Launguage", 1);
				
		PlayerPrefs.SetInt("OpenLevel 0", 1);
		PlayerPrefs.SetInt("Leg", 1);	
		if ( !PlayerPrefs.HasKey("BIKE_7") )			
		{
			PlayerPrefs.SetString("BIKE_7", Crypt.Encrypt( "100"));
		}
		if ( !PlayerPrefs.HasKey("RateUs") )
			PlayerPrefs.SetInt("RateUs", 1);
		for (var i = 0; i <= 9; i++)
		{
			if ( !PlayerPrefs.HasKey("BestResults_"+i) )
			{
				PlayerPrefs.SetInt("BestResults_"+i, 0);
			}
		}	
		PlayerPrefs.SetInt("AuthGP", 0);	
	}
}
