using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CheckUpdateApplication : MonoBehaviour
 {
 	public Text textUpdate;

	public virtual void Start () {
	Debug.Log("Versiobn "+Player.actutalVersion+"   "+float.Parse(Application.version));
	if((Player.actutalVersion>float.Parse(Application.version)&&(Server.isConnect)))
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
