/*
 * Blends a BipedIK rig onto seven target transforms (two hands, two feet, pelvis, spine and head
 * look-at), fading each effector's weights in over several frames. play is meant to run once per
 * frame and calls one method per effector, and each method owns one slot of targetState and
 * targetNames. A slot spots a new target by comparing names: the first call on a new name zeroes
 * that effector's weights, and later calls copy the target and move the weights toward 1 by s
 * times Time.deltaTime. nullB clears the remembered names, so the next call on any target with a
 * non-empty name starts its fade again.
 */
using UnityEngine;
using System;
using RootMotion.FinalIK;
[Serializable]
public class Target_trick
{
	public BipedIK IK;
	public float speed;
	public float energy;
	public Transform R_hand;
	public Transform L_hand;
	public Transform R_leg;
	public Transform L_leg;
	public Transform head;
	public Transform spine;
	public Transform pelvis;
	/// <summary>
	/// Per-slot phase, indexed 0 right hand, 1 left hand, 2 right foot, 3 left foot, 4 pelvis, 5
	/// spine, 6 head: 0 means zero the weights on the next call, 1 means track the target and fade
	/// in. All slots start at 0, so the first call for each effector zeroes its weights.
	/// </summary>
	public Transform[] ad;private int[] targetState = new int[7];
	/// <summary>
	/// Name of the last target seen per slot, using the same indices as targetState; a change of
	/// name is what restarts a fade.
	/// </summary>
	public string[] targetNames = new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
	
	/// <summary>
	/// s is the fade rate in weight per second. Each slot needs a non-null transform, because its
	/// name is read on every call. With head_target false the look-at solver is left at whatever
	/// weight it last had.
	/// </summary>
	public virtual void play(bool head_target, double s, int bend)
	{
		R_H(R_hand, s, bend);
		
		L_H(L_hand, s, bend);
		
		R_F(R_leg, s);
		
		L_F(L_leg, s);
		
		PELVIS(pelvis, s);
		
		SPINE(spine, s);
		
		if (head_target) HEAD(head, s);
	}
	
	public virtual void R_H(Transform pos, double s, int bend)
	{
		// Reset only from phase 1, so a name change and phase 0 never collide; the name is then
		// stored so the same target is not treated as new on the next frame.
		if ((targetNames[0] != pos.name) && targetState[0] == 1) targetState[0] = 0;
		targetNames[0] = pos.name;
		if (targetState[0] == 0)
		{
			IK.solvers.rightHand.IKPositionWeight = 0;
			IK.solvers.rightHand.IKRotationWeight = 0;
			targetState[0] = 1;
		}
		else
		{
			IK.solvers.rightHand.target = pos;
			// The hand fades linearly only up to 0.4 and then jumps to full weight. For example,
			// with s = 2 at 50 fps the step is 0.04, so after about ten frames the weight reaches
			// 0.4 and the next call sets it to 1.
			if (!(IK.solvers.rightHand.IKPositionWeight >= 0.4F))
			{
				IK.solvers.rightHand.IKPositionWeight = Mathf.MoveTowards(IK.solvers.rightHand.IKPositionWeight, 1, (float)(1 * s * Time.deltaTime));
				IK.solvers.rightHand.IKRotationWeight = Mathf.MoveTowards(IK.solvers.rightHand.IKRotationWeight, 1, (float)(1 * s * Time.deltaTime));
			}
			else
			{
				IK.solvers.rightHand.IKPositionWeight = 1;
				IK.solvers.rightHand.IKRotationWeight = 1;
			}
		}
		// bend values 1 to 4 pick Target, Arm, Parent or Goal; any other value keeps the current
		// bend modifier.
		if (bend == 1) IK.solvers.rightHand.bendModifier = IKSolverLimb.BendModifier.Target;if (bend == 2) IK.solvers.rightHand.bendModifier = IKSolverLimb.BendModifier.Arm;if (bend == 3) IK.solvers.rightHand.bendModifier = IKSolverLimb.BendModifier.Parent;if (bend == 4) IK.solvers.rightHand.bendModifier=IKSolverLimb.BendModifier.Goal;
	}

	public virtual void L_H(Transform pos, double s, int bend)
	{
		if ((targetNames[1] != pos.name) && targetState[1] == 1) targetState[1] = 0;
		targetNames[1] = pos.name;
		if (targetState[1] == 0)
		{
			IK.solvers.leftHand.IKPositionWeight = 0;
			IK.solvers.leftHand.IKRotationWeight = 0;
			targetState[1] = 1;
		}
		else
		{
			IK.solvers.leftHand.target = pos;
			if (!(IK.solvers.leftHand.IKPositionWeight >= 0.4F))
			{
				IK.solvers.leftHand.IKPositionWeight = Mathf.MoveTowards(IK.solvers.leftHand.IKPositionWeight, 1, (float)(1 * s * Time.deltaTime));
				IK.solvers.leftHand.IKRotationWeight = Mathf.MoveTowards(IK.solvers.leftHand.IKRotationWeight, 1, (float)(1 * s * Time.deltaTime));
			}
			else
			{
				IK.solvers.leftHand.IKPositionWeight = 1;
				IK.solvers.leftHand.IKRotationWeight = 1;
			}
		}
		if (bend == 1) IK.solvers.leftHand.bendModifier = IKSolverLimb.BendModifier.Target;if (bend == 2) IK.solvers.leftHand.bendModifier = IKSolverLimb.BendModifier.Arm;if (bend == 3) IK.solvers.leftHand.bendModifier = IKSolverLimb.BendModifier.Parent;if (bend == 4) IK.solvers.leftHand.bendModifier = IKSolverLimb.BendModifier.Goal;
	}
	
	public virtual void R_F(Transform pos, double s)
	{
		if ((targetNames[2] != pos.name) && targetState[2] == 1) targetState[2] = 0;
		targetNames[2] = pos.name;
		if (targetState[2] == 0)
		{
			IK.solvers.rightFoot.IKPositionWeight = 0;
			IK.solvers.rightFoot.IKRotationWeight = 0;
			targetState[2] = 1;
		}
		else
		{
			// Feet copy the target's position and rotation into the solver every frame instead of
			// assigning the transform, so the values follow the target only while this method
			// keeps being called.
			IK.solvers.rightFoot.IKPosition = pos.position;
			IK.solvers.rightFoot.IKRotation = pos.rotation;
			IK.solvers.rightFoot.IKPositionWeight = Mathf.MoveTowards(IK.solvers.rightFoot.IKPositionWeight, 1, (float)(1 * s * Time.deltaTime));
			IK.solvers.rightFoot.IKRotationWeight = Mathf.MoveTowards(IK.solvers.rightFoot.IKRotationWeight, 1, (float)(1 * s * Time.deltaTime));
		}
	}
	
	public virtual void L_F(Transform pos, double s)
	{
		if ((targetNames[3] != pos.name) && targetState[3] == 1) targetState[3] = 0;
		targetNames[3] = pos.name;
		if (targetState[3] == 0)
		{
			IK.solvers.leftFoot.IKPositionWeight = 0;
			IK.solvers.leftFoot.IKRotationWeight = 0;
			targetState[3] = 1;
		}
		else
		{
			IK.solvers.leftFoot.IKPosition = pos.position;
			IK.solvers.leftFoot.IKRotation = pos.rotation;
			IK.solvers.leftFoot.IKPositionWeight = Mathf.MoveTowards(IK.solvers.leftFoot.IKPositionWeight, 1, (float)(1 * s * Time.deltaTime));
			IK.solvers.leftFoot.IKRotationWeight = Mathf.MoveTowards(IK.solvers.leftFoot.IKRotationWeight, 1, (float)(1 * s * Time.deltaTime));
		}
	}
	
	public virtual void PELVIS(Transform pos, double s)
	{
		if ((targetNames[4] != pos.name) && targetState[4] == 1) targetState[4] = 0;
		targetNames[4] = pos.name;
		if (targetState[4] == 0)
		{
			IK.solvers.pelvis.positionWeight = 0;
			IK.solvers.pelvis.rotationWeight = 0;
			targetState[4] = 1;
		}
		else
		{
			IK.solvers.pelvis.position = pos.position;
			// The pelvis solver takes rotation as Euler angles, so the target's quaternion is
			// converted to degrees here.
			IK.solvers.pelvis.rotation = new Vector3(pos.rotation.eulerAngles.x, pos.rotation.eulerAngles.y, pos.rotation.eulerAngles.z);
			IK.solvers.pelvis.positionWeight = Mathf.MoveTowards(IK.solvers.pelvis.positionWeight, 1, (float)(1 * s * Time.deltaTime));
			IK.solvers.pelvis.rotationWeight = Mathf.MoveTowards(IK.solvers.pelvis.rotationWeight, 1, (float)(1 * s * Time.deltaTime));
		}
	}
	
	public virtual void SPINE(Transform pos, double s)
	{
		if ((targetNames[5] != pos.name) && targetState[5] == 1) targetState[5] = 0;
		targetNames[5] = pos.name;
		if (targetState[5] == 0)
		{
			IK.solvers.spine.IKPositionWeight = 0;
			targetState[5] = 1;
		}
		else
		{
			IK.solvers.spine.IKPosition = pos.position;
			// The spine and look-at solvers have only a position weight, so rotation is not faded
			// here.
			IK.solvers.spine.IKPositionWeight = Mathf.MoveTowards(IK.solvers.spine.IKPositionWeight, 1, (float)(s * Time.deltaTime));
		}
	}

	public virtual void HEAD(Transform pos, double s)
	{
		if ((targetNames[6] != pos.name) && targetState[6] == 1) targetState[6] = 0;
		targetNames[6] = pos.name;
		if (targetState[6] == 0)
		{
			IK.solvers.lookAt.IKPositionWeight = 0;
			targetState[6] = 1;
		}
		else if (targetState[6] == 1)
		{
			IK.solvers.lookAt.IKPosition = pos.position;
			IK.solvers.lookAt.IKPositionWeight = Mathf.MoveTowards(IK.solvers.lookAt.IKPositionWeight, 1, (float)(1 * s * Time.deltaTime));
		}
	}

	/// <summary>
	/// Only the names are cleared; the phases stay at 1, so on the next call a differing target
	/// name sends the slot back through zero weight and a fresh fade.
	/// </summary>
	public virtual void nullB()
	{
		targetNames[0] = string.Empty;
		targetNames[1] = string.Empty;
		targetNames[2] = string.Empty;
		targetNames[3] = string.Empty;
		targetNames[4] = string.Empty;
		targetNames[5] = string.Empty;
		targetNames[6] = string.Empty;
	}
}
