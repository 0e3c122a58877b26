/*
 * Serializable data for one shop entry: lock, buy and select objects, price, article and preview
 * assets.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class item{
public GameObject @lock;
public GameObject buy;
public string price;
public string name;
public GameObject select;
public string article;
public Sprite imageItem;

public string filename;
public GameObject forShowModel;
public Texture forShowTexture;
public string type;


}
