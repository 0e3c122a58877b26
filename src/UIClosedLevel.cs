/*
 * Shows one level's lock state on a menu, rechecked every frame from Player.raiting against
 * levelForOpen and a saved OpenLevel flag; Open saves that flag once the rating is high enough.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UIClosedLevel : MonoBehaviour{
public UIChangeLevel slides;
public int curLevel;
public int levelForOpen;
public GameObject close;
public GameObject opened;
public GameObject info;
public bool open;


public virtual void Start()
{
	StartCheck();

}//end start

public virtual void Update()
{
	StartCheck();

}//end update



public virtual void StartCheck()
{
  // Below the needed rating with no saved flag, the closed badge shows that rating; the info
  // text's * is replaced on the first pass, so later frames find none.
  if(Player.raiting < levelForOpen && PlayerPrefs.HasKey("OpenLevel "+curLevel) == false)
  {
    close.SetActive(true);
    Text levelText = (Text)close.transform.GetChild(0).GetComponent(typeof(Text));
    levelText.text = levelForOpen+"";

   Text infoText =(Text)info.transform.GetChild(1).GetComponent(typeof(Text)); 
   infoText.text = infoText.text.Replace("*",levelForOpen+"");
   
  }
  else if(Player.raiting >= levelForOpen && PlayerPrefs.HasKey("OpenLevel "+curLevel) == false)
  {
   opened.SetActive(true);
   Text levelText = (Text)opened.transform.GetChild(0).GetComponent(typeof(Text));
   levelText.text = levelForOpen+"";


  }
else
{

   // A saved flag alone marks the level open, whatever the rating.
   PlayerPrefs.SetInt("OpenLevel "+curLevel,1);
   open = true;
   close.SetActive(false);

}

}//end start check level

public virtual void Open()
{
 
 if(Player.raiting >= levelForOpen)
 {
   PlayerPrefs.SetInt("OpenLevel "+curLevel,1);
   opened.SetActive(false);
   open = true;
 }
 

}//end open

public virtual void OpenInfo()
{
   if(curLevel == slides.curObject)
   info.SetActive(true);

}//end open info

}// end uiclosedlevel
