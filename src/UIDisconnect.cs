/*
 * Destroys its own object at start when the server is connected.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UIDisconnect : MonoBehaviour{

public virtual void Start () {
if(Server.isConnect)Destroy(gameObject);
}

}//end
