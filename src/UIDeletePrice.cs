using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UIDeletePrice : MonoBehaviour{

	// Update is called once per frame
	public virtual void Update () {
		// Hides the price once the stored BMX24 flag decrypts to "yes".
		if(PlayerPrefs.HasKey("BMX24") && Crypt.Decrypt(PlayerPrefs.GetString("BMX24"))=="yes")Destroy(gameObject);
	}

}
