using UnityEngine;

// The notice that a repair has finished; UIRepair only holds it.
[System.Serializable]
public class NotifEndRepair : MonoBehaviour {
}
