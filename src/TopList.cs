/*
 * Start runs getResults once; getResults has no body, so the text fields stay untouched.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TopList : MonoBehaviour
{
	public Text textPlayer;
	public RectTransform textRect;

	public virtual void Start()
	{
		getResults();
	}

	public virtual void getResults()
	{
	}

	public virtual void Main()
	{
	}
}
