using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UICrash : MonoBehaviour{
	public Text scr;

	private  int sum;
	// Use this for initialization
	public virtual void Start () {
		// The label's starting text is the target total, so it must parse as an int; the label
		// then counts up from 0.
		sum = int.Parse(scr.text);
		scr.text = "0";
	
	}//end

	public virtual void Update ()
	{
	// The step is sum per second, so the count reaches the total in about one second.
	scr.text =  Mathf.RoundToInt(Mathf.MoveTowards(int.Parse(scr.text),sum,Time.deltaTime*(sum)))+"";
	}

}//end
