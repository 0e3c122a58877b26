using UnityEngine;
using UnityEngine.UI;

//Данный сценарий проверяет миссии на выполненность

public class UICheckMission : MonoBehaviour {
    
	public MissionOnLevel script; //Класс, хранящий данные о миссиях(выполнено/не выполнено)
	public Image[] img; //Элементы, отвечающие за показ статуса миссии(выполнено/не выполнено)
	public Score scr;

	void Start () {
		Check();
	}

	void OnEnable () {
		Check();
	}

	public void Check () //Проверка
	{
		for (int i = 0; i < script.completedMission.Length; i++)
		{
            //Если миссия выполнена
            if (script.completedMission[i] == true)
            {
                //Элемент становится ярким
				Color color = img[i].color;
				color.a = 1;
				img[i].color = color;
            }
            //Если миссия не выполнена
            else
            {
                //Элемент становится полупрозрачным
				Color color = img[i].color;
				color.a = 0.3f;
				img[i].color = color;
            }
			if (scr != null)
				if (scr.completedOnGame[i])
				{
					Color color = img[i].color;
					color.a = 1;
					img[i].color = color;
				}
		}
	}
}
