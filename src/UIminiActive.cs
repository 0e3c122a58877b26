/*
 * Both Unity callbacks are empty, so the component does nothing at run time.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Random = System.Random;
using Boo.Lang;

[Serializable]
public class UIminiActive : MonoBehaviour 
{
    public virtual void Start()
    {
    }
    
    public virtual void Update()
    {
    }
    

}
