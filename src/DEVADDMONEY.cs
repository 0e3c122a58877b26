/*
 * Click passes negative amounts to the Player cash and gold purchase calls.
 */
using UnityEngine;

[System.Serializable]
public class DEVADDMONEY : MonoBehaviour
{
	public virtual void Click()
	{
		Player.buyItemByCash(-5000);
		Player.buyItemByGold(-20);
	}

	public virtual void Main()
	{
	}
}
