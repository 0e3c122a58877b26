/*
 * Empty MonoBehaviour; its Main method does nothing and holds no state.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class PlayerData : MonoBehaviour
{
	public virtual void Main ()
	{
	}
   }
