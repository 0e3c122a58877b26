/*
 * Forwards a click to the parent UIItemManager or UICustomPaint as the type and num joined by an
 * underscore.
 */
using UnityEngine;

public class ItemButton : MonoBehaviour {

	public int num;

	public void click(string type)
	{
		transform.GetComponentInParent(typeof(UIItemManager)).GetComponent<UIItemManager>().itemClick(type+"_"+num);
	}

	public void clickPaint(string type)
	{
		transform.GetComponentInParent(typeof(UICustomPaint)).GetComponent<UICustomPaint>().itemClick(type+"_"+num);
	}
}
