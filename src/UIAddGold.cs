using UnityEngine;

public class UIAddGold : MonoBehaviour {

	public UnityAds ad;

	void Awake () {
		//Если бонус уже был выдан сегодня, закрываю объект
		if (PlayerPrefs.GetInt("FreeGoldPerDay") == 1)
			Destroy(gameObject);
	}

	public void Show()
	{
        //Проверка соединения
		Server.checkConnect();
		if (Server.isConnect) {
			ad.ShowRewardedAd();
            //Чтоб бонус выдавался один раз в день
			PlayerPrefs.SetInt("FreeGoldPerDay", 1);
			Destroy(gameObject);
		}
	}
}
