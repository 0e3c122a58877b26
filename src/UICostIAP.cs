/*
 * Fills thirteen price labels with a dollar sign and the matching Player IAP price when the object
 * starts; price needs at least thirteen entries.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UICostIAP : MonoBehaviour{
public Text[] price;

// Use this for initialization
public virtual void Start () {
   // Each index is tied to one product, so label order must match.
   price[0].text = "$"+Player.iap_cash_tent;
   price[1].text = "$"+Player.iap_cash_oht;
   price[2].text = "$"+Player.iap_gold_ohat;
   price[3].text = "$"+Player.iap_gold_otath;
   price[4].text = "$"+Player.iap_cash_ft;
   price[5].text = "$"+Player.iap_gold_f;
   price[6].text = "$"+Player.iap_cash_fht;
   price[7].text = "$"+Player.iap_gold_fh;
   price[8].text = "$"+Player.iap_noads;
   price[9].text = "$"+Player.iap_doublecash;
   price[10].text = "$"+Player.iap_norepair;

   price[11].text = "$"+Player.iap_openallmaps;
   price[12].text = "$"+Player.iap_bmxtwentyfour;
}//end

}//end UICostIAP
