/*
 * Shows the skill points left to spend and the level of each skill. UpdateTrick spends a point on
 * a skill while any points remain. BuyPoint calls Player.changeScoreUpdate(-1) once 5 gold is
 * paid. Both then redraw through VisibleValue.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Random = System.Random;
using Boo.Lang;
using UnityEngine.UI;

[Serializable]
public class UISkills : MonoBehaviour 
{
    public Text         curPoints;  
    public Text[]       value;
     

    public virtual void Start()
    {
        curPoints.text = Player.scoreUpdate+"";
        VisibleValue();
    }
    
    public virtual void UpdateTrick(int num)
    {

        if (Player.scoreUpdate > 0)
        {       
            Skills.UpdateSkills(num);   
            VisibleValue();
            curPoints.text = Player.scoreUpdate+"";
        }
    }

    public virtual void VisibleValue()
    {
        // Walks a fixed 20 slots, so value needs at least 20 entries; null entries are skipped.
        for (int i = 0; i < 20; i ++)
        {
            if (value[i] != null)
            {
                value[i].text   = Skills.skills[i] + "";

                // The fourth child of the label's parent is taken as the lock image.
                Image lock_skill    = ((Image)value[i].transform.parent.GetChild(3).GetComponent(typeof(Image)));

                value[i].color      = new Color32(0,255,73,255);

                // Level 0 labels turn grey. Levels 0 and 6 set the lock to half alpha, and every
                // other level sets it opaque.
                if (Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Skills.skills[i]) == 0 || Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Skills.skills[i]) == 6)
                {
                    if (Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Skills.skills[i]) == 0)
                        value[i].color  = new Color32(175,182,177,255);


                    float alpha     = 0.5f;

                    Color colorAlpha        = lock_skill.color;
                    colorAlpha.a            = alpha;

                    lock_skill.color        = colorAlpha;
                }
                else
                {
                    float alpha     = 1.0f;

                    Color colorAlpha        = lock_skill.color;
                    colorAlpha.a            = alpha;

                    lock_skill.color        = colorAlpha; 
                }

                // This later check overrides the alpha just set. With no points left every lock is
                // half transparent, otherwise it is fully opaque, whatever the level.
                if (Player.scoreUpdate < 1){
                    float alpha     = 0.5f;

                    Color colorAlpha        = lock_skill.color;
                    colorAlpha.a            = alpha;

                    lock_skill.color        = colorAlpha;
                }
                else
                {
                    float alpha     = 1.0f;

                    Color colorAlpha        = lock_skill.color;
                    colorAlpha.a            = alpha;

                    lock_skill.color        = colorAlpha; 
                }
            }
        }
    }

    public virtual void BuyPoint()
    {
        if (Player.buyItemByGold(5))
        {
            Player.changeScoreUpdate(-1);
            curPoints.text = Player.scoreUpdate+"";
            VisibleValue();
        }
    }

}
