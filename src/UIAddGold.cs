using UnityEngine;

public class UIAddGold : MonoBehaviour {

	public UnityAds ad;
	private bool startShow;

	void Awake () {
		//Если бонус уже был выдан сегодня, закрываю объект
		if (PlayerPrefs.GetInt("FreeGoldPerDay") == 1)
			Destroy(gameObject);
	}

	// The reward is taken once the video has been watched to the end, as FreedGold takes its own.
	void Update () {
		if (startShow && ad.stateAd) {
			ad.stateAd = false;
			Player.buyItemByGold(-1);
			Destroy(gameObject);
		}
	}

	public void Show()
	{
        //Проверка соединения
		Server.checkConnect();
		if (Server.isConnect) {
			ad.ShowRewardedAd();
            //Чтоб бонус выдавался один раз в день
			PlayerPrefs.SetInt("FreeGoldPerDay", 1);
			startShow = true;
		}
	}
}
