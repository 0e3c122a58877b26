/*
 * Tunes trick handling once per scene, using a per-trick skill level from 1 to 6. Start picks each
 * level from the rating band in Player.raiting, and bike 7 from PlayerPrefs overrides it. On the
 * first frame, Update reads those levels and scales the trick tuning held in ControllerStates.tr
 * and the multipliers in Score.countScore. Higher levels lower a trick's energy and raise its
 * speed and score multiplier. The changes multiply shared values in place, so they are applied
 * only once, guarded by the start flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SkillOnGame : MonoBehaviour
{
	/// <summary>
	/// Reassigned every frame in Update from the object tagged "GUI", so any value set in the
	/// inspector is replaced before it is used.
	/// </summary>
	public ControllerStates cont;
	/// <summary>
	/// Not assigned in this class, so it must be set from outside before the first Update. Its
	/// countScore array is multiplied by index: threesixty uses 2 and 3, flip 0 and 1, flatspin 4,
	/// xup 5, barspin 6, nohand 7, tailwhip 9, superman 10, tobogann 11, tuck_no_hand 12, nacnac
	/// 13, cliffhanger 14, tabletop 15, unturn 16, nothing 17, decade 18, nfcancan 19, turndown 20,
	/// and cancan 21.
	/// </summary>
	public Score sc;
	/// <summary>
	/// Each trick field holds a level that Update reads. 2 to 6 apply growing bonuses, and any
	/// other value, including the 1 given to low ratings, leaves that trick unchanged.
	/// </summary>
	public int threesixty; 
	public int flip; 
	/// <summary>
	/// Start never assigns flatspin, so Update uses whatever value the component was given, at any
	/// rating.
	/// </summary>
	public int flatspin; 
	public int cork; 
	public int nohand; 
	public int tuck_no_hand; 
	public int barspin; 
	public int superman; 
	public int tailwhip; 
	public int tobogann; 
	public int xup; 
	public int cliffhanger; 
	public int nacnac; 
	public int cancan; 
	public int tabletop; 
	public int unturn; 
	public int nothing; 
	public int decade; 
	public int nfcancan; 
	public int turndown;
	/// <summary>
	/// Stays false until Update has applied the multipliers once. Because those multipliers
	/// compound, a second pass would stack them again.
	/// </summary>
	private bool start;
	
	/// <summary>
	/// Unity runs Start before this component's first Update, so the levels are fixed before Update
	/// reads them. The rating bands are half-open: below 5, 5 to 9, 10 to 14, 15 to 19, and 20 to
	/// 24. A rating of 25 or more matches no band and keeps the serialized levels, unless the bike
	/// override below applies.
	/// </summary>
	public virtual void Start ()
	{
		// Any rating under 5, negatives included, sets every assigned trick to 1, which matches no
		// branch in Update and so changes nothing.
		if (Player.raiting <5) {
			
				threesixty=1;
				flip=1;
				nohand =1; 
				tuck_no_hand=1; 
				barspin=1; 
				superman=1; 
				tailwhip =1; 
				tobogann=1; 
				xup =1; 
				cliffhanger=1; 
				nacnac =1; 
				cancan=1;
				tabletop =1;  
				unturn=1; 
				nothing=1; 
				decade =1; 
				nfcancan  =1; 
				turndown=1; 
		} else if (Player.raiting <10) {
			
			// In this band the serialized values are cut by integer division, truncating toward
			// zero. For example, 10 / 3 gives level 3, 7 / 3 gives 2, and 2 / 3 gives 0; a 0
			// matches no branch in Update, so that trick gets no bonus.
			threesixty=threesixty/3;
			flip=flip/3;
			nohand =nohand/3; 
			tuck_no_hand=tuck_no_hand/3; 
			barspin=barspin/3; 
			superman=superman/3; 
			tailwhip =tailwhip/3; 
			tobogann=tobogann/3; 
			xup =xup/3; 
			cliffhanger=cliffhanger/3; 
			nacnac =nacnac/3; 
			cancan=cancan/3;
			tabletop =tabletop/3;  
			unturn=unturn/3; 
			nothing=nothing/3; 
			decade =decade/3; 
			nfcancan  =nfcancan/3;  
			turndown=turndown/3; 
			
		} else if (Player.raiting <15) {

			// threesixty gets one level above the other tricks here. In the next two bands,
			// threesixty and flip both get one level above the rest.
			threesixty=4;
			flip=3;
			nohand =3; 
			tuck_no_hand=3; 
			barspin=3; 
			superman=3; 
			tailwhip =3; 
			tobogann=3; 
			xup =3; 
			cliffhanger=3; 
			nacnac =3; 
			cancan=3;
			tabletop =3;  
			unturn=3; 
			nothing=3; 
			decade =3; 
			nfcancan  =3;  
			turndown=3; 
			
		} else if (Player.raiting <20) {

			// Ratings from 15 to 19 put threesixty and flip at level 5, so they also pick up their
			// second score index and, for flip, frontFlipEnergy.
			threesixty=5;
			flip=5;
			nohand =4; 
			tuck_no_hand=4; 
			barspin=4; 
			superman=4; 
			tailwhip =4; 
			tobogann=4; 
			xup =4; 
			cliffhanger=4; 
			nacnac =4; 
			cancan =4;
			tabletop =4;  
			unturn=4; 
			nothing=4; 
			decade =4; 
			nfcancan  =4;  
			turndown=4; 
			
		} else if (Player.raiting <25) {

			// Ratings from 20 to 24 give threesixty and flip the top level 6, and every other
			// assigned trick level 5.
			threesixty=6;
			flip=6;
			nohand =5; 
			tuck_no_hand=5; 
			barspin=5; 
			superman=5; 
			tailwhip =5; 
			tobogann=5; 
			xup =5; 
			cliffhanger=5; 
			nacnac =5; 
			cancan=5;
			tabletop =5;  
			unturn=5; 
			nothing=5; 
			decade =5; 
			nfcancan  =5;  
			turndown=5; 
			

		}
		// Runs after the rating bands, so bike 7 always ends with the top-band levels whatever the
		// rating was. PlayerPrefs.GetInt returns 0 when the key is missing, so that case never
		// matches 7.
		if (PlayerPrefs.GetInt("Bike")==7){
			threesixty=6;
			flip=6;
			nohand =5; 
			tuck_no_hand=5; 
			barspin=5; 
			superman=5; 
			tailwhip =5; 
			tobogann=5; 
			xup =5; 
			cliffhanger=5; 
			nacnac =5; 
			cancan =5;
			tabletop =5;  
			unturn=5; 
			nothing=5; 
			decade =5; 
			nfcancan  =5;  
			turndown=5; 

			
		}
	}
	
	/// <summary>
	/// Needs an object tagged "GUI" carrying ControllerStates, with its tr set, and needs sc set.
	/// The lookup runs every frame, but the tuning block runs only on the first frame, when start
	/// is false.
	/// </summary>
	public virtual void Update ()
	{
		// GetComponent with a string name returns a Component, which the cast turns into
		// ControllerStates.
		cont= (ControllerStates)GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
		// Each trick below is an if/else chain on its level, so at most one branch per trick runs,
		// and only on this single pass.
		if (!start) {
			// Example: level 4 turns a threeSixtyEnergy of 10 into 7 and a countScore[2] of 1 into
			// 1.1. Level 2 lowers energy only and adds no score bonus.
			if (threesixty == 2)
				cont.tr.threeSixtyEnergy = cont.tr.threeSixtyEnergy * 0.9f;
			else if (threesixty == 3) {
				sc.countScore [2] = sc.countScore [2] * 1.1f;
				cont.tr.threeSixtyEnergy = cont.tr.threeSixtyEnergy * 0.9f;
			} else if (threesixty == 4) {
				cont.tr.threeSixtyEnergy = cont.tr.threeSixtyEnergy * 0.7f;
				sc.countScore [2] = sc.countScore [2] * 1.1f;
			} else if (threesixty == 5) {
				cont.tr.threeSixtyEnergy = cont.tr.threeSixtyEnergy * 0.6f;
				sc.countScore [2] = sc.countScore [2] * 1.3f;
				sc.countScore [3] = sc.countScore [3] * 1.3f;
			} else if (threesixty == 6) {
				cont.tr.threeSixtyEnergy = cont.tr.threeSixtyEnergy * 0.6f;
				sc.countScore [2] = sc.countScore [2] * 1.8f;
				sc.countScore [3] = sc.countScore [3] * 1.8f;
			}
	
			// Same pattern as threesixty, on backFlipEnergy and countScore[0].
			if (flip == 2)
				cont.tr.backFlipEnergy = cont.tr.backFlipEnergy * 0.9f;
			else if (flip == 3) {
				sc.countScore [0] = sc.countScore [0] * 1.1f;
				cont.tr.backFlipEnergy = cont.tr.backFlipEnergy * 0.9f;
			} else if (flip == 4) {
				cont.tr.backFlipEnergy = cont.tr.backFlipEnergy * 0.7f;
				sc.countScore [0] = sc.countScore [0] * 1.1f;
			} else if (flip == 5) {
				cont.tr.backFlipEnergy = cont.tr.backFlipEnergy * 0.6f;
				sc.countScore [0] = sc.countScore [0] * 1.3f;
				cont.tr.frontFlipEnergy = cont.tr.frontFlipEnergy * 0.6f;
				sc.countScore [1] = sc.countScore [1] * 1.3f;
			} else if (flip == 6) {
				cont.tr.backFlipEnergy = cont.tr.backFlipEnergy * 0.6f;
				sc.countScore [0] = sc.countScore [0] * 1.8f;
				cont.tr.frontFlipEnergy = cont.tr.frontFlipEnergy * 0.6f;
				sc.countScore [1] = sc.countScore [1] * 1.8f;
			}
	
			// flatspin changes energy and score only, with no speed field. Level 6 multiplies
			// countScore[4] by 1.8.
			if (flatspin == 2)
				cont.tr.flatSpinEnergy = cont.tr.flatSpinEnergy * 0.9f;
			else if (flatspin == 3) {
				sc.countScore [4] = sc.countScore [4] * 1.1f;
				cont.tr.flatSpinEnergy = cont.tr.flatSpinEnergy * 0.9f;
			} else if (flatspin == 4) {
				cont.tr.flatSpinEnergy = cont.tr.flatSpinEnergy * 0.7f;
				sc.countScore [4] = sc.countScore [4] * 1.1f;
			} else if (flatspin == 5) {
				cont.tr.flatSpinEnergy = cont.tr.flatSpinEnergy * 0.6f;
				sc.countScore [4] = sc.countScore [4] * 1.3f;
			} else if (flatspin == 6) {
				cont.tr.flatSpinEnergy = cont.tr.flatSpinEnergy * 0.6f;
				sc.countScore [4] = sc.countScore [4] * 1.8f;
			}
	
			// The tricks from here on share one shape. Level 2 gives speed ×1.1 and energy ×0.9.
			// Level 3 adds score ×1.1. Level 4 gives speed ×1.3, energy ×0.7 and score ×1.1. Level
			// 5 gives speed ×1.3, energy ×0.6 and score ×1.3. Level 6 gives speed ×1.6, energy
			// ×0.6 and score ×1.8. For example, at level 6 a no_hand speed of 5 becomes 8.
			if (nohand == 2) {
	
				cont.tr.no_hand.speed = cont.tr.no_hand.speed * 1.1f;
				cont.tr.no_hand.energy = cont.tr.no_hand.energy * 0.9f;
			} else if (nohand == 3) {
				sc.countScore [7] = sc.countScore [7] * 1.1f;	
				cont.tr.no_hand.speed = cont.tr.no_hand.speed * 1.1f;
				cont.tr.no_hand.energy = cont.tr.no_hand.energy * 0.9f;
			} else if (nohand == 4) {
				cont.tr.no_hand.speed = cont.tr.no_hand.speed * 1.3f;
				cont.tr.no_hand.energy = cont.tr.no_hand.energy * 0.7f;
				sc.countScore [7] = sc.countScore [7] * 1.1f;
			} else if (nohand == 5) {
				cont.tr.no_hand.energy = cont.tr.no_hand.energy * 0.6f;
				sc.countScore [7] = sc.countScore [7] * 1.3f;
				cont.tr.no_hand.speed = cont.tr.no_hand.speed * 1.3f;
			} else if (nohand == 6) {
				cont.tr.no_hand.speed = cont.tr.no_hand.speed * 1.6f;
				cont.tr.no_hand.energy = cont.tr.no_hand.energy * 0.6f;
				sc.countScore [7] = sc.countScore [7] * 1.8f;
			}
	
			// Follows the shared level pattern, writing to cont.tr.tuck_no_hand and
			// countScore[12].
			if (tuck_no_hand == 2) {
				cont.tr.tuck_no_hand.speed = cont.tr.tuck_no_hand.speed * 1.1f;
				cont.tr.tuck_no_hand.energy = cont.tr.tuck_no_hand.energy * 0.9f;
			} else if (tuck_no_hand == 3) {
				sc.countScore [12] = sc.countScore [12] * 1.1f;	
				cont.tr.tuck_no_hand.speed = cont.tr.tuck_no_hand.speed * 1.1f;
				cont.tr.tuck_no_hand.energy = cont.tr.tuck_no_hand.energy * 0.9f;
			} else if (tuck_no_hand == 4) {
				cont.tr.tuck_no_hand.speed = cont.tr.tuck_no_hand.speed * 1.3f;
				cont.tr.tuck_no_hand.energy = cont.tr.tuck_no_hand.energy * 0.7f;
				sc.countScore [12] = sc.countScore [12] * 1.1f;
			} else if (tuck_no_hand == 5) {
				cont.tr.tuck_no_hand.energy = cont.tr.tuck_no_hand.energy * 0.6f;
				sc.countScore [12] = sc.countScore [12] * 1.3f;
				cont.tr.tuck_no_hand.speed = cont.tr.tuck_no_hand.speed * 1.3f;
			} else if (tuck_no_hand == 6) {
				cont.tr.tuck_no_hand.speed = cont.tr.tuck_no_hand.speed * 1.6f;
				cont.tr.tuck_no_hand.energy = cont.tr.tuck_no_hand.energy * 0.6f;
				sc.countScore [12] = sc.countScore [12] * 1.8f;
			}
			// Follows the shared level pattern, writing to cont.tr.barspin and countScore[6].
			if (barspin == 2) {
				cont.tr.barspin.speed = cont.tr.barspin.speed * 1.1f;
				cont.tr.barspin.energy = cont.tr.barspin.energy * 0.9f;
			} else if (barspin == 3) {
				sc.countScore [6] = sc.countScore [6] * 1.1f;	
				cont.tr.barspin.speed = cont.tr.barspin.speed * 1.1f;
				cont.tr.barspin.energy = cont.tr.barspin.energy * 0.9f;
			} else if (barspin == 4) {
				cont.tr.barspin.speed = cont.tr.barspin.speed * 1.3f;
				cont.tr.barspin.energy = cont.tr.barspin.energy * 0.7f;
				sc.countScore [6] = sc.countScore [6] * 1.1f;
			} else if (barspin == 5) {
				cont.tr.barspin.energy = cont.tr.barspin.energy * 0.6f;
				sc.countScore [6] = sc.countScore [6] * 1.3f;
				cont.tr.barspin.speed = cont.tr.barspin.speed * 1.3f;
			} else if (barspin == 6) {
				cont.tr.barspin.speed = cont.tr.barspin.speed * 1.6f;
				cont.tr.barspin.energy = cont.tr.barspin.energy * 0.6f;
				sc.countScore [6] = sc.countScore [6] * 1.8f;
			}
			// Follows the shared level pattern, writing to cont.tr.superman and countScore[10].
			if (superman == 2) {
				cont.tr.superman.speed = cont.tr.superman.speed * 1.1f;
				cont.tr.superman.energy = cont.tr.superman.energy * 0.9f;
			} else if (superman == 3) {
				sc.countScore [10] = sc.countScore [10] * 1.1f;	
				cont.tr.superman.speed = cont.tr.superman.speed * 1.1f;
				cont.tr.superman.energy = cont.tr.superman.energy * 0.9f;
			} else if (superman == 4) {
				cont.tr.superman.speed = cont.tr.superman.speed * 1.3f;
				cont.tr.superman.energy = cont.tr.superman.energy * 0.7f;
				sc.countScore [10] = sc.countScore [10] * 1.1f;
			} else if (superman == 5) {
				cont.tr.superman.energy = cont.tr.superman.energy * 0.6f;
				sc.countScore [10] = sc.countScore [10] * 1.3f;
				cont.tr.superman.speed = cont.tr.superman.speed * 1.3f;
			} else if (superman == 6) {
				cont.tr.superman.speed = cont.tr.superman.speed * 1.6f;
				cont.tr.superman.energy = cont.tr.superman.energy * 0.6f;
				sc.countScore [10] = sc.countScore [10] * 1.8f;
			}

			// tailwhipSpeed is stored as an int, so each product is cast back and the fraction is
			// dropped. For example, 25 × 1.1 is 27.5, which becomes 27. Small speeds can stay the
			// same: 5 × 1.1 gives 5.
			if (tailwhip == 2) {
				cont.tr.tailwhipSpeed = (int)(cont.tr.tailwhipSpeed * 1.1f);

				cont.tr.tailwhip.energy = cont.tr.tailwhip.energy * 0.9f;
			} else if (tailwhip == 3) {
				sc.countScore [9] = sc.countScore [9] * 1.1f;	
				cont.tr.tailwhipSpeed = (int)(cont.tr.tailwhipSpeed * 1.1f);

				cont.tr.tailwhip.energy = cont.tr.tailwhip.energy * 0.9f;
			} else if (tailwhip == 4) {
				cont.tr.tailwhipSpeed = (int)(cont.tr.tailwhipSpeed * 1.3f);

				cont.tr.tailwhip.energy = cont.tr.tailwhip.energy * 0.7f;
				sc.countScore [9] = sc.countScore [9] * 1.1f;
			} else if (tailwhip == 5) {
				cont.tr.tailwhip.energy = cont.tr.tailwhip.energy * 0.6f;
				sc.countScore [9] = sc.countScore [9] * 1.3f;
				cont.tr.tailwhipSpeed = (int)(cont.tr.tailwhipSpeed * 1.3f);
				// Only levels 5 and 6 scale opotailwhipSpeed, by 1.1 and 1.2, with the same int
				// truncation.
				cont.tr.opotailwhipSpeed = (int)(cont.tr.opotailwhipSpeed * 1.1f);
			} else if (tailwhip == 6) {
				cont.tr.tailwhipSpeed = (int)(cont.tr.tailwhipSpeed * 1.6f);

				cont.tr.tailwhip.energy = cont.tr.tailwhip.energy * 0.6f;
				// At level 6, tailwhip's score factor is 1.7 rather than the 1.8 most other tricks
				// use.
				sc.countScore [9] = sc.countScore [9] * 1.7f;
				cont.tr.opotailwhipSpeed = (int)(cont.tr.opotailwhipSpeed * 1.2f);
			}

			// Follows the shared level pattern, writing to cont.tr.tobogann and countScore[11].
			if (tobogann == 2) {
				cont.tr.tobogann.speed = cont.tr.tobogann.speed * 1.1f;
				cont.tr.tobogann.energy = cont.tr.tobogann.energy * 0.9f;
			} else if (tobogann == 3) {
				sc.countScore [11] = sc.countScore [11] * 1.1f;	
				cont.tr.tobogann.speed = cont.tr.tobogann.speed * 1.1f;
				cont.tr.tobogann.energy = cont.tr.tobogann.energy * 0.9f;
			} else if (tobogann == 4) {
				cont.tr.tobogann.speed = cont.tr.tobogann.speed * 1.3f;
				cont.tr.tobogann.energy = cont.tr.tobogann.energy * 0.7f;
				sc.countScore [11] = sc.countScore [11] * 1.1f;
			} else if (tobogann == 5) {
				cont.tr.tobogann.energy = cont.tr.tobogann.energy * 0.6f;
				sc.countScore [11] = sc.countScore [11] * 1.3f;
				cont.tr.tobogann.speed = cont.tr.tobogann.speed * 1.3f;
			} else if (tobogann == 6) {
				cont.tr.tobogann.speed = cont.tr.tobogann.speed * 1.6f;
				cont.tr.tobogann.energy = cont.tr.tobogann.energy * 0.6f;
				sc.countScore [11] = sc.countScore [11] * 1.8f;
			}

			// Follows the shared level pattern, writing to cont.tr.xup and countScore[5].
			if (xup == 2) {
				cont.tr.xup.speed = cont.tr.xup.speed * 1.1f;
				cont.tr.xup.energy = cont.tr.xup.energy * 0.9f;
			} else if (xup == 3) {
				sc.countScore [5] = sc.countScore [5] * 1.1f;	
				cont.tr.xup.speed = cont.tr.xup.speed * 1.1f;
				cont.tr.xup.energy = cont.tr.xup.energy * 0.9f;
			} else if (xup == 4) {
				cont.tr.xup.speed = cont.tr.xup.speed * 1.3f;
				cont.tr.xup.energy = cont.tr.xup.energy * 0.7f;
				sc.countScore [5] = sc.countScore [5] * 1.1f;
			} else if (xup == 5) {
				cont.tr.xup.energy = cont.tr.xup.energy * 0.6f;
				sc.countScore [5] = sc.countScore [5] * 1.3f;
				cont.tr.xup.speed = cont.tr.xup.speed * 1.3f;
			} else if (xup == 6) {
				cont.tr.xup.speed = cont.tr.xup.speed * 1.6f;
				cont.tr.xup.energy = cont.tr.xup.energy * 0.6f;
				sc.countScore [5] = sc.countScore [5] * 1.8f;
			}

			// Follows the shared level pattern, writing to cont.tr.cliffhanger and countScore[14].
			if (cliffhanger == 2) {
				cont.tr.cliffhanger.speed = cont.tr.cliffhanger.speed * 1.1f;
				cont.tr.cliffhanger.energy = cont.tr.cliffhanger.energy * 0.9f;
			} else if (cliffhanger == 3) {
				sc.countScore [14] = sc.countScore [14] * 1.1f;	
				cont.tr.cliffhanger.speed = cont.tr.cliffhanger.speed * 1.1f;
				cont.tr.cliffhanger.energy = cont.tr.cliffhanger.energy * 0.9f;
			} else if (cliffhanger == 4) {
				cont.tr.cliffhanger.speed = cont.tr.cliffhanger.speed * 1.3f;
				cont.tr.cliffhanger.energy = cont.tr.cliffhanger.energy * 0.7f;
				sc.countScore [14] = sc.countScore [14] * 1.1f;
			} else if (cliffhanger == 5) {
				cont.tr.cliffhanger.energy = cont.tr.cliffhanger.energy * 0.6f;
				sc.countScore [14] = sc.countScore [14] * 1.3f;
				cont.tr.cliffhanger.speed = cont.tr.cliffhanger.speed * 1.3f;
			} else if (cliffhanger == 6) {
				cont.tr.cliffhanger.speed = cont.tr.cliffhanger.speed * 1.6f;
				cont.tr.cliffhanger.energy = cont.tr.cliffhanger.energy * 0.6f;
				sc.countScore [14] = sc.countScore [14] * 1.8f;
			}

			// Follows the shared level pattern, writing to cont.tr.nacnac and countScore[13].
			if (nacnac == 2) {
				cont.tr.nacnac.speed = cont.tr.nacnac.speed * 1.1f;
				cont.tr.nacnac.energy = cont.tr.nacnac.energy * 0.9f;
			} else if (nacnac == 3) {
				sc.countScore [13] = sc.countScore [13] * 1.1f;	
				cont.tr.nacnac.speed = cont.tr.nacnac.speed * 1.1f;
				cont.tr.nacnac.energy = cont.tr.nacnac.energy * 0.9f;
			} else if (nacnac == 4) {
				cont.tr.nacnac.speed = cont.tr.nacnac.speed * 1.3f;
				cont.tr.nacnac.energy = cont.tr.nacnac.energy * 0.7f;
				sc.countScore [13] = sc.countScore [13] * 1.1f;
			} else if (nacnac == 5) {
				cont.tr.nacnac.energy = cont.tr.nacnac.energy * 0.6f;
				sc.countScore [13] = sc.countScore [13] * 1.3f;
				cont.tr.nacnac.speed = cont.tr.nacnac.speed * 1.3f;
			} else if (nacnac == 6) {
				cont.tr.nacnac.speed = cont.tr.nacnac.speed * 1.6f;
				cont.tr.nacnac.energy = cont.tr.nacnac.energy * 0.6f;
				sc.countScore [13] = sc.countScore [13] * 1.8f;
			}
			// Follows the shared level pattern, writing to cont.tr.cancan and countScore[21].
			if (cancan == 2) {
				cont.tr.cancan.speed = cont.tr.cancan.speed * 1.1f;
				cont.tr.cancan.energy = cont.tr.cancan.energy * 0.9f;
			} else if (cancan == 3) {
				sc.countScore [21] = sc.countScore [21] * 1.1f;	
				cont.tr.cancan.speed = cont.tr.cancan.speed * 1.1f;
				cont.tr.cancan.energy = cont.tr.cancan.energy * 0.9f;
			} else if (cancan == 4) {
				cont.tr.cancan.speed = cont.tr.cancan.speed * 1.3f;
				cont.tr.cancan.energy = cont.tr.cancan.energy * 0.7f;
				sc.countScore [21] = sc.countScore [21] * 1.1f;
			} else if (cancan == 5) {
				cont.tr.cancan.energy = cont.tr.cancan.energy * 0.6f;
				sc.countScore [21] = sc.countScore [21] * 1.3f;
				cont.tr.cancan.speed = cont.tr.cancan.speed * 1.3f;
			} else if (cancan == 6) {
				cont.tr.cancan.speed = cont.tr.cancan.speed * 1.6f;
				cont.tr.cancan.energy = cont.tr.cancan.energy * 0.6f;
				sc.countScore [21] = sc.countScore [21] * 1.8f;
			}
			// Follows the shared level pattern, writing to cont.tr.tabletop and countScore[15].
			if (tabletop == 2) {
				cont.tr.tabletop.speed = cont.tr.tabletop.speed * 1.1f;
				cont.tr.tabletop.energy = cont.tr.tabletop.energy * 0.9f;
			} else if (tabletop == 3) {
				sc.countScore [15] = sc.countScore [15] * 1.1f;	
				cont.tr.tabletop.speed = cont.tr.tabletop.speed * 1.1f;
				cont.tr.tabletop.energy = cont.tr.tabletop.energy * 0.9f;
			} else if (tabletop == 4) {
				cont.tr.tabletop.speed = cont.tr.tabletop.speed * 1.3f;
				cont.tr.tabletop.energy = cont.tr.tabletop.energy * 0.7f;
				sc.countScore [15] = sc.countScore [15] * 1.1f;
			} else if (tabletop == 5) {
				cont.tr.tabletop.energy = cont.tr.tabletop.energy * 0.6f;
				sc.countScore [15] = sc.countScore [15] * 1.3f;
				cont.tr.tabletop.speed = cont.tr.tabletop.speed * 1.3f;
			} else if (tabletop == 6) {
				cont.tr.tabletop.speed = cont.tr.tabletop.speed * 1.6f;
				cont.tr.tabletop.energy = cont.tr.tabletop.energy * 0.6f;
				sc.countScore [15] = sc.countScore [15] * 1.8f;
			}
			// Follows the shared level pattern, writing to cont.tr.unturn and countScore[16].
			if (unturn == 2) {
				cont.tr.unturn.speed = cont.tr.unturn.speed * 1.1f;
				cont.tr.unturn.energy = cont.tr.unturn.energy * 0.9f;
			} else if (unturn == 3) {
				sc.countScore [16] = sc.countScore [16] * 1.1f;	
				cont.tr.unturn.speed = cont.tr.unturn.speed * 1.1f;
				cont.tr.unturn.energy = cont.tr.unturn.energy * 0.9f;
			} else if (unturn == 4) {
				cont.tr.unturn.speed = cont.tr.unturn.speed * 1.3f;
				cont.tr.unturn.energy = cont.tr.unturn.energy * 0.7f;
				sc.countScore [16] = sc.countScore [16] * 1.1f;
			} else if (unturn == 5) {
				cont.tr.unturn.energy = cont.tr.unturn.energy * 0.6f;
				sc.countScore [16] = sc.countScore [16] * 1.3f;
				cont.tr.unturn.speed = cont.tr.unturn.speed * 1.3f;
			} else if (unturn == 6) {
				cont.tr.unturn.speed = cont.tr.unturn.speed * 1.6f;
				cont.tr.unturn.energy = cont.tr.unturn.energy * 0.6f;
				sc.countScore [16] = sc.countScore [16] * 1.8f;
			}
			// Follows the shared level pattern, writing to cont.tr.nothing and countScore[17].
			if (nothing == 2) {
				cont.tr.nothing.speed = cont.tr.nothing.speed * 1.1f;
				cont.tr.nothing.energy = cont.tr.nothing.energy * 0.9f;
			} else if (nothing == 3) {
				sc.countScore [17] = sc.countScore [17] * 1.1f;	
				cont.tr.nothing.speed = cont.tr.nothing.speed * 1.1f;
				cont.tr.nothing.energy = cont.tr.nothing.energy * 0.9f;
			} else if (nothing == 4) {
				cont.tr.nothing.speed = cont.tr.nothing.speed * 1.3f;
				cont.tr.nothing.energy = cont.tr.nothing.energy * 0.7f;
				sc.countScore [17] = sc.countScore [17] * 1.1f;
			} else if (nothing == 5) {
				cont.tr.nothing.energy = cont.tr.nothing.energy * 0.6f;
				sc.countScore [17] = sc.countScore [17] * 1.3f;
				cont.tr.nothing.speed = cont.tr.nothing.speed * 1.3f;
			} else if (nothing == 6) {
				cont.tr.nothing.speed = cont.tr.nothing.speed * 1.6f;
				cont.tr.nothing.energy = cont.tr.nothing.energy * 0.6f;
				sc.countScore [17] = sc.countScore [17] * 1.8f;
			}
			if (decade == 2) {
				cont.tr.decade.speed = cont.tr.decade.speed * 1.1f;
				cont.tr.decade.energy = cont.tr.decade.energy * 0.9f;
			} else if (decade == 3) {
				sc.countScore [18] = sc.countScore [18] * 1.1f;	
				cont.tr.decade.speed = cont.tr.decade.speed * 1.1f;
				cont.tr.decade.energy = cont.tr.decade.energy * 0.9f;
			} else if (decade == 4) {
				cont.tr.decade.speed = cont.tr.decade.speed * 1.3f;
				cont.tr.decade.energy = cont.tr.decade.energy * 0.7f;
				sc.countScore [18] = sc.countScore [18] * 1.1f;
			} else if (decade == 5) {
				cont.tr.decade.energy = cont.tr.decade.energy * 0.6f;
				// decade's score grows faster than the others: ×1.5 at level 5 and ×2 at level 6,
				// against the usual 1.3 and 1.8.
				sc.countScore [18] = sc.countScore [18] * 1.5f;
				cont.tr.decade.speed = cont.tr.decade.speed * 1.3f;
			} else if (decade == 6) {
				cont.tr.decade.speed = cont.tr.decade.speed * 1.6f;
				cont.tr.decade.energy = cont.tr.decade.energy * 0.6f;
				sc.countScore [18] = sc.countScore [18] * 2;
			}
			// Follows the shared level pattern, writing to cont.tr.nfcancan and countScore[19].
			if (nfcancan == 2) {
				cont.tr.nfcancan.speed = cont.tr.nfcancan.speed * 1.1f;
				cont.tr.nfcancan.energy = cont.tr.nfcancan.energy * 0.9f;
			} else if (nfcancan == 3) {
				sc.countScore [19] = sc.countScore [19] * 1.1f;	
				cont.tr.nfcancan.speed = cont.tr.nfcancan.speed * 1.1f;
				cont.tr.nfcancan.energy = cont.tr.nfcancan.energy * 0.9f;
			} else if (nfcancan == 4) {
				cont.tr.nfcancan.speed = cont.tr.nfcancan.speed * 1.3f;
				cont.tr.nfcancan.energy = cont.tr.nfcancan.energy * 0.7f;
				sc.countScore [19] = sc.countScore [19] * 1.1f;
			} else if (nfcancan == 5) {
				cont.tr.nfcancan.energy = cont.tr.nfcancan.energy * 0.6f;
				sc.countScore [19] = sc.countScore [19] * 1.3f;
				cont.tr.nfcancan.speed = cont.tr.nfcancan.speed * 1.3f;
			} else if (nfcancan == 6) {
				cont.tr.nfcancan.speed = cont.tr.nfcancan.speed * 1.6f;
				cont.tr.nfcancan.energy = cont.tr.nfcancan.energy * 0.6f;
				sc.countScore [19] = sc.countScore [19] * 1.8f;
			}
			// Follows the shared level pattern, writing to cont.tr.turndown and countScore[20].
			if (turndown == 2) {
				cont.tr.turndown.speed = cont.tr.turndown.speed * 1.1f;
				cont.tr.turndown.energy = cont.tr.turndown.energy * 0.9f;
			} else if (turndown == 3) {
				sc.countScore [20] = sc.countScore [20] * 1.1f;	
				cont.tr.turndown.speed = cont.tr.turndown.speed * 1.1f;
				cont.tr.turndown.energy = cont.tr.turndown.energy * 0.9f;
			} else if (turndown == 4) {
				cont.tr.turndown.speed = cont.tr.turndown.speed * 1.3f;
				cont.tr.turndown.energy = cont.tr.turndown.energy * 0.7f;
				sc.countScore [20] = sc.countScore [20] * 1.1f;
			} else if (turndown == 5) {
				cont.tr.turndown.energy = cont.tr.turndown.energy * 0.6f;
				sc.countScore [20] = sc.countScore [20] * 1.3f;
				cont.tr.turndown.speed = cont.tr.turndown.speed * 1.3f;
			} else if (turndown == 6) {
				cont.tr.turndown.speed = cont.tr.turndown.speed * 1.6f;
				cont.tr.turndown.energy = cont.tr.turndown.energy * 0.6f;
				sc.countScore [20] = sc.countScore [20] * 1.8f;
			}


			// Set after every trick has been processed, so later frames skip this whole block. The
			// changed speeds, energies and score factors stay in place for the rest of the
			// component's life.
			start = true;
		}
	}
}
