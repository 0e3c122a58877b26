/*
 * Rooms keeps, in static fields, the player's room ids in three slots ("-1" while unused), how
 * many rooms exist and which one is selected. GOBManager shows one button per room plus a "new"
 * one and colours the selected room green. CheckRoom stores the chosen id in RoomID before
 * GOB.getInfo reloads the seats.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[System.Serializable]
public class Rooms : MonoBehaviour
{
	
	
	[System.NonSerialized]
	public static UnityScript.Lang.Array IDRooms = new UnityScript.Lang.Array(new object[]{"-1", "-1", "-1"});
	
	[System.NonSerialized]
	public static int countRoom;
	
	[System.NonSerialized]
	public static int currentRoom;
}

[System.Serializable]
public class GOBManager : MonoBehaviour
{
	
	
	public GameObject[] buttons;
	
	public Text[] roomsText;
	
	private GOB gob;
	
	public virtual void Start()
	{
		CoutButton();
		gob = (GOB)gameObject.GetComponent("GOB");
	}
	
	public virtual void CoutButton()
	{
		roomsText[0].text = "first";
		roomsText[1].text = "second";
		roomsText[2].text = "third";
		for (int i = 0; i < roomsText.Length; i++)
		{
			roomsText[i].color = Color.red;
			if (i < Rooms.countRoom + 1)
			{
				buttons[i].SetActive(true);
				if (i == Rooms.currentRoom)
				{
					roomsText[i].color = Color.green;
				}
			}
			else
			{
				buttons[i].SetActive(false);
			}
		}
		// With countRoom 1, buttons 0 and 1 show and button 1 reads "new".
		if (Rooms.countRoom < buttons.Length)
		{
			buttons[Rooms.countRoom].SetActive(true);
			roomsText[Rooms.countRoom].text = "new";
		}
	}
	
	public virtual void SetCurrentRoom(int i)
	{
		Rooms.currentRoom = i;
		CoutButton();
	}
	
	public virtual void CheckRoom(int numRoom)
	{
		PlayerPrefs.SetString("RoomID", (string)Rooms.IDRooms[numRoom]);
		gob.getInfo();
	}
}
