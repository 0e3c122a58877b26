using UnityEngine;
using System.Collections.Generic;

//Данный класс управляет переходом по ссылке на сайт

public class Riders : MonoBehaviour {

	public void Click () //Нажатие на кнопку
	{
        //Переход на сайт
		Application.OpenURL("https://riders.co/");
        //Это для статистики
		var parametrs = new Dictionary<string, object>();
		parametrs.Add("Riders", 1);
		UnityEngine.Analytics.Analytics.CustomEvent("Advertisment partner", parametrs);
	}
}
