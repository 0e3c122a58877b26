/*
 * Groups several AnimUI elements so that one Enable call starts all of them together.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class AnimManager : MonoBehaviour 
{
    public AnimUI[] anim;

    public virtual void Enable()
    {
        for (int i = 0; i < anim.Length; i++)
            anim[i].Enable();
    }
}
