/*
 * Toggles entry i of state and makes object i active exactly when the new state is true. The two
 * arrays share indices, so any index used must exist in both.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Random = System.Random;
using Boo.Lang;

[Serializable]
public class UISwitch : MonoBehaviour 
{  
    public GameObject[] @object;
    public bool[] state;

    public virtual void ChangeState(int i)
    {
        if (state[i]) {
            state[i] = false;
            @object[i].active = false;
        }
        else
        {
            state[i] = true;
            @object[i].active = true;
        }
    }
    
}
