/*
 * Runs a sliding menu of pages driven by swipes and Escape. Update eases the panel toward page
 * curObject and moves one page per swipe. ChangeObject highlights the matching mini icon. Contest
 * pages follow four fixed pages. Leaving page 0 plays animation group 6, and returning to it plays
 * group 7.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;
using Random = System.Random;

[Serializable]
public class Slides
{
	public int type;
}

[Serializable]
public class UISlides : MonoBehaviour 
{
	public Swype 			swype;
	public Slides[] 		contest;
	public GameObject 		miniIcons;
	public GameObject 		prefabLocal;
	public GameObject 		prefabGlobal;
	public int 				curObject;
	public AnimController 	animCont;
	public GameObject[]	 	miniIkon;
	public GameObject 		closeGOB;

	RectTransform 			rect;

	public virtual void Start()
	{
		if (!(Server.isConnect))
			closeGOB.active = true;

		rect = (RectTransform)gameObject.GetComponent(typeof(RectTransform));

		ShowMiniIcon();

		if (PlayerPrefs.HasKey("NumContestInMenu"))
		{
			// A saved page in NumContestInMenu wins over GOBPlay, which opens page 2. The key is
			// deleted so it applies only once.
			ChangeObject(PlayerPrefs.GetInt("NumContestInMenu"));
			Disable();
		}
		else if (PlayerPrefs.GetInt("GOBPlay") == 1)
		{
			ChangeObject(2);
			Disable();
			Debug.Log("Open GOB slide");
		}

		PlayerPrefs.DeleteKey("NumContestInMenu");

	}

	public virtual void ShowMiniIcon()
	{
		for (int i = 0; i < contest.Length; i++)
		{
			switch (contest[i].type) {
			case 1:
				miniIkon[4+i] = GameObject.Instantiate(prefabLocal);
				break;
				
			case 2:
				miniIkon[4+i] = GameObject.Instantiate(prefabGlobal);
				break;
				
			default:
				// An unknown type stops icon creation for that contest and every contest after it.
				return;
			}
			
			miniIkon[4+i].transform.SetParent(miniIcons.transform, true);

			((RectTransform)miniIkon[4+i].GetComponent(typeof(RectTransform))).anchoredPosition = new Vector2(100+50*i, -178);
			((RectTransform)miniIkon[4+i].GetComponent(typeof(RectTransform))).localScale       = new Vector3(0.8964586f, 0.8964586f, 1.260645f);

			UIClickMiniSlider click = (UIClickMiniSlider)miniIkon[4+i].transform.GetChild(0).GetComponent("UIClickMiniSlider");
			click.numObject = 4+i;
		}
	}
	
	
	public virtual void  Update() 
	{
		// Page n sits at x = −800·(n−1), so page 1 is at 0 and page 3 at −1600. Lerp by
		// 3·deltaTime eases the panel toward that position.
		float positionX = Mathf.Lerp(rect.anchoredPosition.x, -800 * (curObject-1), 3 * Time.deltaTime);

		Vector2 pos = rect.anchoredPosition;
		pos.x = positionX;

		rect.anchoredPosition = pos;
		
		if (swype.swype == 4 && curObject < contest.Length+3 && curObject != -1)
		{
			curObject ++;
			ChangeObject(curObject);
			swype.swype = 0;
			Disable();
		}
		else if (swype.swype == 3 && curObject > 0  && curObject != -1)
		{
			curObject --;
			ChangeObject(curObject);
			swype.swype = 0;
			
			if (curObject == 0)
				Enable();
		}
		else if (Input.GetKey(KeyCode.Escape) && curObject != -1)
		{
			ChangeObject(0);
			Enable();
		} 
	}

	public virtual void Enable()
	{
		animCont.Enable(7);
	}

	public virtual void Disable()
	{
		animCont.Enable(6);
	}

	public virtual void ChangeObject(int num)
	{
		curObject = num;
		
		// The loop stops at the first null slot, so miniIkon needs a null after the last icon.
		for (int i = 0; miniIkon[i] != null; i ++)
		{
			if (i == num)
				((Image)miniIkon[i].GetComponent(typeof(Image))).enabled = true;
			else
				((Image)miniIkon[i].GetComponent(typeof(Image))).enabled = false;
		}
		
		swype.swype = 0;
	}
}
