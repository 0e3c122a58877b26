/*
 * Change sets the fill height to 90 times the scrollbar value, so 0.5 gives 45. The width stays
 * fixed at 0.8.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Random = System.Random;
using Boo.Lang;
using UnityEngine.UI;


[Serializable]
public class UIZoomFill : MonoBehaviour 
{
    public Scrollbar        scroll;
    public RectTransform    fill;

    public virtual void Change()
    {
        fill.sizeDelta = new Vector2(0.8f, 90 * scroll.value);
    }

}
