/*
 * Shows an update notice only when the stored version number is above the parsed
 * Application.version and the server is connected; otherwise, or when the server answers
 * "default", the object hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[System.Serializable]
public class CheckUpdateApplication : MonoBehaviour
 {
 	public Text textUpdate;

	public virtual void Start () {
	Debug.Log("Versiobn "+Player.actutalVersion+"   "+UnityBuiltins.parseFloat(Application.version));
	if((Player.actutalVersion>UnityBuiltins.parseFloat(Application.version)&&(Server.isConnect)))
	    {
		XMLParse XMLP=new XMLParse();
		string xmlString=Server.DescribeUpdateNotification();
		if(xmlString=="default")
		    {
			gameObject.SetActive(false);
		    }
			else
			{
			if(XMLP.setXml(xmlString))
			    {
			// Appends items numbered 0, 1 and 2 from the server's XML to any text already in the
			// box.
			for(int i=0;i<3;i++)
			     {
				textUpdate.text+=XMLP.getValue("/data/item[@num=\""+i+"\"]");
			     }
			    Debug.Log("Is XML    "+xmlString);
			    }
			}
		}
		else
	    {
		gameObject.SetActive(false);
	    }
	}
}
