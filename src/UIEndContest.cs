using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UIEndContest : MonoBehaviour{
public Swype swype;

public int curObject;

public GameObject[] miniIkon;
public RectTransform rect;
public GameObject nextBtn;
public GameObject prevBtn;

public GameObject newLevel;
public GameObject[] objForDisable;

public virtual void Start () {
for(int i = 0; i < objForDisable.Length; i++)
{
objForDisable[i].SetActive(false);
}//end if


   // Mission 5 is also marked in UIEndCintestPlace.GetPrize, so both calls happen for one contest
   // end.
   Player.changeCompletedMission(5);

   // A rating level-up grants 3 gold and 500 cash through negative spending.
   if(Player.UpdatePlayerRaiting())
   {

    newLevel.SetActive(true);
    Player.buyItemByGold(-3); 
    Player.buyItemByCash(-500);
   }//end if



}//end

// Update is called once per frame
public virtual void Update () {
// Slides the strip 500 units for each slide, easing toward the target.
float x = Mathf.Lerp(rect.anchoredPosition.x,(-500*curObject),3*Time.deltaTime);
	rect.anchoredPosition = new Vector2(x,rect.anchoredPosition.y);

 // Swipe code 4 moves to the next slide and 3 to the previous; the range is 0 to 2.
 if(swype.swype == 4 && curObject < 2 && curObject != -1)
  {

	curObject++;
	ChangeObject(curObject);
        swype.swype = 0;

  }//end if

 if(swype.swype == 3 && curObject > 0 && curObject != -1)
  {

	curObject--;
	ChangeObject(curObject);
        swype.swype = 0;


  }//end if

}//end

//show window

public virtual void ChangeObject (int num) {
	curObject = num;
	// The loop stops at the first missing icon.
	for(int i = 0;i < miniIkon.Length && miniIkon[i] != null; i++)
	{
	   if(i == num)
		((Image)miniIkon[i].GetComponent(typeof(Image))).enabled = true;
	  	else
		((Image)miniIkon[i].GetComponent(typeof(Image))).enabled = false; 
	}//end if

	//next and prev button	
	prevBtn.SetActive(true);
	nextBtn.SetActive(true);
	 
	if(curObject == 0)
	 prevBtn.SetActive(false);
	else if(curObject == 2)
	 nextBtn.SetActive(false);

	// Clears any pending swipe so it is not applied twice.
	swype.swype = 0;
}//end change object

//next object

public virtual void NextBtn () {
	ChangeObject(curObject+1);
}//end

//prev object

public virtual void PrevBtn () {
	ChangeObject(curObject-1);
}//end 
//for home button 
public virtual void Home () {
  // Tells the splash scene what to load next.
  PlayerPrefs.SetInt("LevelForLoad",1);
  Application.LoadLevelAsync("splash");

}//end

}//end uiendcontest
