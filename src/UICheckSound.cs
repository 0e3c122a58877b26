using UnityEngine;
using UnityEngine.UI;

//Данный сценарий управляет проигрывателем музыки


public class UICheckSound : MonoBehaviour {

	public GameObject on;
	public GameObject off;

	void Start () //Запуск
	{
        //Если музыка включена
		if (PlayerPrefs.GetInt("Music") == 1)
		{
            //Будет отображатся кнопка "Включить"
			on.SetActive(true);
			off.SetActive(false);
		}
        //Если музыка выключена
		else
		{
            //Будет отображатся кнопка "Выключить"
			off.SetActive(true);
			on.SetActive(false);
		}
	}
}
