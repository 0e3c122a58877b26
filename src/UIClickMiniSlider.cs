using UnityEngine;
using UnityEngine.UI;

//Данный класс управляет миниатюрой уровня на экране "Сеть уровней"

public class UIClickMiniSlider : MonoBehaviour {

	public int numObject; //Порядковый номер мнинегры
	public UISlides scriptSlides; //Класс, управляющий отрисовкой миниигр карусели
	public Image active; //Выделенность кнопки
	public AudioMenu clickAudio;

	void Start () {
		scriptSlides = (UISlides) GameObject.Find("Slides").GetComponent("UISlides");
		clickAudio = (AudioMenu) GameObject.Find("AudioController").GetComponent("AudioMenu");
	}
	
	public void Click () //Нажатие на кнопку
	{
		scriptSlides.ChangeObject(numObject); //Вывод текущей миниигры
		clickAudio.PlayClickSound();
	}
}
