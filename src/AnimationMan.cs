/*
 * Plays the clip from hand, registered under the name "and", whenever the controller reports trick
 * 7 and the Animation component is idle, so a running clip is not restarted.
 */
using UnityEngine;

[System.Serializable]
public class AnimationMan : MonoBehaviour
{
    public ControllerStates cont;
    public AnimationClip hand;

    public AnimationMan()
    {
    }

    public virtual void Start()
    {
        GetComponent<Animation>().AddClip(hand, "and");
    }

    public virtual void Update()
    {
        if (cont.num_trick == 7 && !GetComponent<Animation>().isPlaying)
        {
            GetComponent<Animation>().Play("and");
        }
    }

    public virtual void Main()
    {
    }
}
