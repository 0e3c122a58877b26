using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UICrash : MonoBehaviour{
	public Text scr;

	private  int sum;
	private  float count;
	// Use this for initialization
	public virtual void Start () {
		// The label's starting text is the target total, so it must parse as an int; the label
		// then counts up from 0.
		sum = int.Parse(scr.text);
		scr.text = "0";
	
	}//end

	public virtual void Update ()
	{
	// The step is sum per second, so the count reaches the total in about one second. The count is
	// kept unrounded: read back from the label, a step under 0.5 was rounded away every frame.
	count = Mathf.MoveTowards(count,sum,Time.deltaTime*(sum));
	scr.text =  Mathf.RoundToInt(count)+"";
	}

}//end
