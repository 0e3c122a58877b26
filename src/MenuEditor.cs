/*
 * A component with no behaviour: it holds only an empty constructor and Main.
 */
using UnityEngine;

[System.Serializable]
public class MenuEditor : MonoBehaviour
{
    public MenuEditor()
    {
    }

    public virtual void Main()
    {
    }
}
