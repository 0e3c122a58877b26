/*
 * At start, gives each existing renderer named port/Object100 through port/Object1209 a random
 * material from the first four entries of mat, so mat needs at least four elements.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class MaterialPort : MonoBehaviour
{
    public Material[] mat;

    public MaterialPort()
    {
    }

    public virtual void Start()
    {
        for (int i = 100; i < 1210; i++)
        {
            Renderer rend = null;
            if (GameObject.Find("port/Object" + i) != null)
            {
                rend = (Renderer)GameObject.Find("port/Object" + i).GetComponent(typeof(Renderer));
            }
            if (rend != null)
            {
                rend.material = mat[Random.Range(0, 4)];
            }
        }
    }

    public virtual void Main()
    {
    }
}
