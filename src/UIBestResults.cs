using UnityEngine;
using UnityEngine.UI;

public class UIBestResults : MonoBehaviour {

//Данный сценарий выводит лучший результат прыжка

	public Text text;
	
	void Start () {
		UpdateValue();
	}

	public void UpdateValue () //Обновление информации в поле
	{
		text.text = "Best: " + PlayerPrefs.GetInt("BestResults_" + PlayerPrefs.GetInt("CurrentLevel"));
	}
}
