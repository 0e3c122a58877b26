using UnityEngine;
using UnityEngine.UI;

//Данный класс проверяет, готов ли байк игрока к заезду

public class UIBikeDontReady : MonoBehaviour {

	public GameObject dialog; //Сообщение игроку

	public GameObject timerRepair; //Таймер

	public Localization localization; //Локализация

	public bool Check () //Проверка
	{
		if (PlayerPrefs.GetString("NoRepair") == Crypt.Encrypt("yes")) {
			return true;
		}
        //Если текущие показатели < 6
		if ((Player.GetCurrentStrength() < 6) || (timerRepair.activeSelf)) {
			Text text = (Text) dialog.transform.GetChild(0).GetComponent(typeof(Text));
			if (timerRepair.activeSelf)
				text.text = localization.mng.GetTextValue("Your_bile_repaired");
			else
				text.text = localization.mng.GetTextValue("Your_bike_notready");
			dialog.SetActive(true); //Активация сообщения
			return false;
		}
		return true;
	}
}
