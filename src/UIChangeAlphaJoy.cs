using UnityEngine;
using UnityEngine.UI;

//Данный класс управляет прозрачностью джойстика

public class UIChangeAlphaJoy : MonoBehaviour {

	public ControllerStates cont;
	public Image[] objJoy;
	public GameObject type;
	public AnimController anim;

	int i;
	int t;

	void Start () {
		if (PlayerPrefs.GetInt("GameControllers") == 0) {
			Destroy(type);
			enabled = false;
		}
	}
	
	public void ChangeType () //Смена типа управления
	{
        //Если тип управления "Джойстик", то джойстик станет 2, если "Стрелки" станет 1
		if (cont.typeControl == 1)
			cont.typeControl = 2;
		else if (cont.typeControl == 2)
			cont.typeControl = 1;
		anim.Enable(cont.typeControl-1);
	}

	void Update () {
		//Если возможно выполнить трюк
		if ((cont.trigger == 1) || ((((cont.FGround == true) && (cont.RGround == true)) || (((cont.FGround == false) && (cont.RGround == false) && (cont.currentFrame > 50) && (cont.Parse.result[cont.currentFrame-10].WheelFGround == 1))))))
		{
			i = 0;
			while (i < objJoy.Length)
			{
                //Увеличить прозрачность элементов
				Color color = objJoy[i].color;
				color.a = Mathf.Lerp (color.a, 1, Time.deltaTime*5);
				objJoy[i].color = color;
				i++;
			}
		}
		else
		{
			i = 0;
			while (i < objJoy.Length)
			{
				//Уменьшить прозрачность элементов
				Color color = objJoy[i].color;
				color.a = Mathf.Lerp (color.a, 0.3f, Time.deltaTime*5);
				objJoy[i].color = color;
				i++;
			}
		}
	}
}
