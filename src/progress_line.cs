/*
 * Plain serializable holder grouping three GameObject references for inspector setup.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class progress_line {
 	public GameObject qualif;  
    public GameObject semifinal;
    public GameObject fin;  
}
