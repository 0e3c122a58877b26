/*
 * Poses a BipedIK character and the bike transforms named fork, crank, twaxis, motowhip and
 * trick_model each frame, and charges trick costs against cont.E.difEnergy. While both wheels are
 * off the ground and START is set, Update runs the routine chosen by the code in trick and then
 * calls CheckTrick, which turns cont.num_trick and standLeg into the next code; on the ground it
 * runs Manual, RailRide or TargetDefault instead. Most routines charge their cost while last_trick
 * is 0, write a code into last_trick, and set trick back to 0 when their end test passes, usually
 * CompleteTrick on the shared IK weights. TargetDefault reads last_trick to decide what to clear
 * before resetting it, and Start must run first because it caches cont, the default rotations and
 * IK2.
 */
using System;
using UnityEngine;
using RootMotion.FinalIK;
using UnityEngine.UI;
/// <summary>
/// Public fields are serialized by Unity and can be set in the Inspector; the private ones hold
/// per-trick progress that NullB, Update and the routines reset between tricks.
/// </summary>
[Serializable]
public class Trick : MonoBehaviour
{
    public InputField[] startRect;
    /// <summary>
    /// Looked up in Start from the object tagged GUI; Update and most routines read and write it,
    /// so nothing here may run before Start.
    /// </summary>
    private ControllerStates cont;
    /// <summary>
    /// The one BipedIK shared by the pose sets: Start copies it into their IK fields, so weights
    /// raised by one set are the weights that CompleteTrick and TargetDefault later test.
    /// </summary>
    public BipedIK IK2;
    /// <summary>
    /// Rotated and shifted by many tricks; TargetDefault eases it back toward defTrick_model and
    /// defModelPos, both captured in Start.
    /// </summary>
    public Transform trick_model;
    /// <summary>
    /// Turned by TableTop and Unturn; other routines ease it back to the identity rotation, and
    /// TargetDefault does so only while motWhip is false.
    /// </summary>
    public Transform motowhip;
    /// <summary>
    /// Its local z angle is the progress value of Tailwhip and OpoTailwhip, which set the fork to
    /// the negative of that angle each frame; TargetDefault eases the axis back to zero.
    /// </summary>
    public Transform twaxis;
    /// <summary>
    /// Its local z Euler angle doubles as the progress value that Barspin, XUp, XDown, TurnDown and
    /// Decade test to switch phases and to finish.
    /// </summary>
    public Transform fork;
    /// <summary>
    /// Three transforms: index 0 is rotated by tricks, and 1 and 2 are often set from its angle.
    /// Start stores their rotations, after any mirroring, as defCrank, defPedal and defPedalR, the
    /// targets CrankToDefault eases them back to.
    /// </summary>
    public Transform[] crank;
    /// <summary>
    /// True while the head follows the default pose; HeadSpin sets it false while it drives the
    /// head, and back to true when no spin case matches and motWhip is false.
    /// </summary>
    public bool head_def = true;
    /// <summary>
    /// Code of the routine Update runs in the air, with 0 meaning none. CheckTrick sets it only
    /// while it and last_trick are both 0, and the routines set it back to 0 to finish.
    /// </summary>
    public int trick;
    /// <summary>
    /// Tailwhip turn count shared by Tailwhip and OpoTailwhip: 1 for a single whip, 2 once an extra
    /// turn is bought, and 0 during the release return. Values above 1 are clamped back to 2 at the
    /// end of each frame.
    /// </summary>
    public int num_tw;
    public bool freezeAll;
    /// <summary>
    /// Only read here: while it is true, TargetDefault leaves motowhip where it is and HeadSpin
    /// does not restore head_def.
    /// </summary>
    public bool motWhip;
    private float mwSpeed;
    private bool mwTrig;
    private int mwTime;
    /// <summary>
    /// Code last written by a trick routine, which can differ from trick: Barspin writes 3 and
    /// Tailwhip writes 2. Routines charge energy only while it is 0, CheckTrick waits for it to be
    /// 0, and TargetDefault reads it to pick what to clear and then sets it to 0. Manual writes -1.
    /// </summary>
    private int last_trick;
    /// <summary>
    /// Set by TargetDefault the first time cont.trigger is 1. After that, a landing with weak hand
    /// or foot IK weights sets cont.dead.death, and Ride drives pelvis and spine by crank angle
    /// only while cont.ride is 1.
    /// </summary>
    public bool firstJump = false;
    /// <summary>
    /// Gate for starting tricks in the air. TargetDefault sets it true only when
    /// CompleteTrick(0.35) holds, so a new routine runs only after all four limbs are back above a
    /// weight of 0.35.
    /// </summary>
    public bool defPoseForTrick = true;
    /// <summary>
    /// CliffHanger phase flag: false while reaching into the pose, true once the right foot weight
    /// passes 0.1.
    /// </summary>
    private bool cliff;
    /// <summary>
    /// Degrees the fork has turned over consecutive barspins in the same direction. Barspin clears
    /// it when the direction changes, Update clears it on the ground, and TargetDefault clears it
    /// unless cont.num_trick is 2 or 21.
    /// </summary>
    public float angleBar;
    /// <summary>
    /// Direction of the last barspin started: 0 after a start with trick 5, 1 after a start with
    /// trick 51. A start in the other direction resets angleBar.
    /// </summary>
    private int typeBar;
    private float timeBar;
    /// <summary>
    /// Base tailwhip speed. NullB sets tailwhip.speed to tailwhipSpeed / 3 in integer division, 7
    /// for the default 22, and Tailwhip compares against that same value to detect its first frame.
    /// </summary>
    public int tailwhipSpeed = 22;
    /// <summary>
    /// Latch so that each pass of twaxis through the extra-turn band (120 to 210 degrees, or 150 to
    /// 240 in OpoTailwhip) charges one extra turn only once; it reopens past the band.
    /// </summary>
    private bool fortw = false;
    /// <summary>
    /// Degrees of tailwhip turn added on frames outside the return switch; the opening foot-out
    /// pose runs only while it is below 270. Update clears it on the ground.
    /// </summary>
    public float angleTw;
    private float difAngleTw;
    /// <summary>
    /// Base speed for OpoTailwhip; 20 / 3 in integer division gives an opening speed of 6 before
    /// OpoTailwhip adds 1.01.
    /// </summary>
    public int opotailwhipSpeed = 20;
    /// <summary>
    /// Current barspin rate in whole units. NullB starts it at 10, and Barspin moves it toward each
    /// band's target and truncates it to int every frame.
    /// </summary>
    private int barspinSpeed = 40;
    /// <summary>
    /// Decade pass count: 1 on a single rotation, 2 while request 13 is still held in the middle
    /// band. The decade finishes only when it is 1.
    /// </summary>
    private int numD = 1;
    /// <summary>
    /// Whole degrees of decade rotation, summed and truncated each frame; NullB clears it.
    /// </summary>
    public int angleDecade;
    public float energyOtherTrick = 15;
    /// <summary>
    /// CanCan phase: 0 swings the free leg out, 1 brings it back, 2 returns the body to default.
    /// NoFootCanCan uses only 0 and 1.
    /// </summary>
    private int can;
    /// <summary>
    /// Decade fork rate, stepped by at most 1 per frame toward decade.speed, so after NullB it
    /// starts at 0 and reaches 10 after ten frames.
    /// </summary>
    private int decade_speed;
    /// <summary>
    /// Local position of trick_model taken in Start; TargetDefault eases the model back to it.
    /// </summary>
    private Vector3 defModelPos;
    private WheelHit hitF;
    private WheelHit hitR;
    public float forceLanding;
    /// <summary>
    /// Pose sets for each trick, serialized by Unity. Start copies IK2 into the IK field of most of
    /// them, including every set whose IK a routine reads; routines pass their transforms, such as
    /// head, pelvis and the ad array, to the pose calls.
    /// </summary>
    [Space(20)]
    public Target_trick def;
    public Target_trick no_hand;
    public Target_trick tuck_no_hand;
    public Target_trick three_tuck_no_hand;
    public Target_trick barspin;
    public Target_trick opobarspin;
    public Target_trick superman;
    public Target_trick tailwhip;
    public Target_trick opotailwhip;
    public Target_trick tobogann;
    public Target_trick xup;
    public Target_trick cliffhanger;
    public Target_trick nacnac;
    public Target_trick cancan;
    public Target_trick superman2;
    public Target_trick tabletop;
    public Target_trick unturn;
    public Target_trick nothing;
    public Target_trick decade;
    public Target_trick nfcancan;
    public Target_trick turndown;
    public Target_trick cananboll;
    public Target_trick bunny1;
    public Target_trick nosemanual1;
    public Target_trick manual1;
    public Target_trick ride;
    public Target_trick startPos;
    public Target_trick railride;
    public Target_trick spin;
    public Target_trick flip;
    public Target_trick frontflip;
    public Target_trick flatspin;
    public Target_trick cork;
    /// <summary>
    /// Default local rotations captured in Start after any mirroring for Leg 2; CrankToDefault,
    /// Manual and TargetDefault ease back to them.
    /// </summary>
    private Quaternion defCrank;
    private Quaternion defPedal;
    private Quaternion defPedalR;
    private Quaternion defTrick_model;
    private Quaternion defFork;
    private Transform defPelvis;
    private Transform defSpine;
    /// <summary>
    /// Assigned from trick_model itself, so defTrickModel.localPosition always gives the model's
    /// current position, not a stored one.
    /// </summary>
    private Transform defTrickModel;
    /// <summary>
    /// Rail lean in degrees, taken from the x angle of trick_model measured against 270; it starts
    /// at 0, and RailRide revives cont.dead whenever it reads 0.
    /// </summary>
    private float curAngularRR;
    /// <summary>
    /// Rail rotation rate, moved toward the input each frame; RailRide turns the model by 90 times
    /// this value in degrees per second.
    /// </summary>
    private float angularVelocityRR;
    /// <summary>
    /// Three rotation pivots for RailRide: index 0 on a plain rail, 1 in a manual, 2 in a nose
    /// manual.
    /// </summary>
    public Transform[] axisRR;
    /// <summary>
    /// Random wobble in the range -0.3 to 0.3 added to the rail input target; it is re-rolled when
    /// the frame counter irnd reaches its limit.
    /// </summary>
    private float rndAngle;
    private int irnd;
    /// <summary>
    /// Seconds since TargetDefault last ran, computed as Time.time minus defTimeRR; it grows while
    /// on a rail because RailRide replaces TargetDefault there.
    /// </summary>
    private float timeRR;
    private float defTimeRR;
    public float threeSixtyEnergy;
    public float backFlipEnergy;
    public float frontFlipEnergy;
    public float flatSpinEnergy;
    public float corkEnergy;
    /// <summary>
    /// Set once CliffHanger has held its pose and the request is released; it steers CliffHanger
    /// into the return phase.
    /// </summary>
    private bool backClif;
    /// <summary>
    /// XUp and XDown phase: false while turning the fork out, true while turning it back toward 0.
    /// </summary>
    private bool barDef;
    /// <summary>
    /// Superman(2) phase: 0 holds the pose, 1 returns to default. NullB clears it.
    /// </summary>
    private int sprman;
    /// <summary>
    /// Latch so that a decade charges its extra decade.energy / 1.5 only once per trick; NullB
    /// clears it.
    /// </summary>
    private bool forDecade;
    /// <summary>
    /// Clears every trick's pose progress and counters so that the next trick starts clean.
    /// TargetDefault calls it once after a trick ends, before it decides which def.targetNames
    /// slots to clear.
    /// </summary>
    public virtual void NullB()
    {
        no_hand.nullB();
        tuck_no_hand.nullB();
        three_tuck_no_hand.nullB();
        barspin.nullB();
        // Barspin starts its rate from 10 and ramps it up by band.
        barspinSpeed = 10;
        // While cont.jPositionTrick is 2 or 21, opobarspin keeps its progress so a held barspin
        // can chain; barspin itself is cleared either way.
        if (cont.jPositionTrick != 2 && cont.jPositionTrick != 21)
        {
            opobarspin.nullB();
            barspin.nullB();
        }
        // The first two targetNames slots of both barspin sets are cleared whatever the chain
        // state.
        barspin.targetNames[0] = string.Empty;
        barspin.targetNames[1] = string.Empty;
        opobarspin.targetNames[0] = string.Empty;
        opobarspin.targetNames[1] = string.Empty;
        superman.nullB();
        // Superman(2) restarts from its hold phase.
        sprman = 0;
        tailwhip.nullB();
        // No tailwhip turn is counted for the next whip.
        num_tw = 0;
        opotailwhip.nullB();
        tobogann.nullB();
        xup.nullB();
        cliffhanger.nullB();
        cliff = false;
        backClif = false;
        nacnac.nullB();
        cancan.nullB();
        // CanCan restarts from its swing-out phase.
        can = 0;
        superman2.nullB();
        tabletop.nullB();
        unturn.nullB();
        nothing.nullB();
        decade.nullB();
        // Decade restarts with zero rate, zero angle and no extra charge taken.
        decade_speed = 0;
        angleDecade = 0;
        forDecade = false;
        nfcancan.nullB();
        turndown.nullB();
        railride.nullB();
        bunny1.nullB();
        manual1.nullB();
        nosemanual1.nullB();
        // Both are integer divisions: 22 / 3 = 7 and 20 / 3 = 6. Tailwhip and OpoTailwhip compare
        // their speed with the same expression to detect their first frame and charge energy, so
        // the two must stay in step.
        tailwhip.speed = (tailwhipSpeed / 3);
        opotailwhip.speed = (opotailwhipSpeed / 3);
    }

    /// <summary>
    /// Holds or restores the default pose. On the first call after a trick it clears trick state
    /// and seeds IK weights; then, on the ground, it rides or plays def and may set
    /// cont.dead.death, and in the air it plays def, pushes strong limb weights to 1 and sets
    /// defPoseForTrick. Every call eases the fork, model, motowhip and twaxis home.
    /// </summary>
    public virtual void TargetDefault()
    {
        // last_trick is set to 0 at the end of this block, so the block runs once per finished
        // trick.
        if (last_trick != 0)
        {
            NullB();
            // Code 41 is the second superman variant. It skips clearing the def.targetNames slots, because
            // Superman(2) already called def.nullB() on its way back.
            if(last_trick != 41)
            {
                // Each of these four conditions clears one def.targetNames slot, except after the listed
                // tricks, which leave that slot as they set it. The lists differ per slot, so
                // adding a trick code means checking all four.
                if (last_trick != -1 && last_trick != 9 && last_trick != 2 && last_trick != 3  && last_trick != 7  && last_trick != 10 && last_trick != 4 && last_trick != 11 && last_trick != 13 && last_trick != 14  && last_trick != 15 && last_trick != 16)
                {
                    def.targetNames[0] = string.Empty;
                }
                if (last_trick != -1 && last_trick != 9 && last_trick != 2 && last_trick != 3 && last_trick != 7 && last_trick != 5   && last_trick != 4 && last_trick != 41 && last_trick != 10 && last_trick != 11 && last_trick != 13 && last_trick != 14  && last_trick != 15 && last_trick != 16)
                {
                    def.targetNames[1] = string.Empty;
                }
                if (last_trick != -1 && last_trick != 5 && last_trick != 7 && last_trick != 6  && last_trick != 1  && last_trick != 3 && last_trick != 10 && last_trick != 11 && last_trick != 14 && last_trick != 15 && last_trick != 16 || cont.standLeg == 2 && last_trick == 16)
                {
                    def.targetNames[2] = string.Empty;
                }
                if (last_trick != -1 && last_trick != 9 && last_trick != 5  && last_trick != 7 &&  last_trick != 6 && last_trick != 1  && last_trick != 3 && last_trick != 10 &&  last_trick != 14  && last_trick != 15 && last_trick != 16 || cont.standLeg == 1 && last_trick == 16)
                {
                    def.targetNames[3] = string.Empty;
                }
                // Slots 4 and 5 are cleared after every trick except code 41.
                def.targetNames[4] = string.Empty;
                def.targetNames[5] = string.Empty;
                if (last_trick != -1)
                {
                    // Slot 6 survives only a manual (-1); HeadSpin clears it separately when it
                    // takes over the head.
                    def.targetNames[6] = string.Empty;
                }
            }
            // After Tailwhip or OpoTailwhip (code 2), the hands are snapped to full weight and the
            // feet set to 0.15. With a barspin code pending and more than 5 energy left, the head
            // is kept on the barspin target.
            if (last_trick == 2)
            {
                if (cont.jPositionTrick != 2 && cont.jPositionTrick != 21 || cont.E.difEnergy <= 5)
                {
                    // The rate 10 / Time.deltaTime grows as frames shorten, for example 600 at 60
                    // frames per second.
                    def.play(true, (10 / Time.deltaTime), 2);
                }
                else
                {
                    def.play(false, (10 / Time.deltaTime), 2);
                    barspin.HEAD(barspin.head, (0.004f * barspinSpeed));
                }
                IK2.solvers.rightHand.IKPositionWeight = 1;
                IK2.solvers.leftHand.IKPositionWeight = 1;
                IK2.solvers.rightFoot.IKPositionWeight = 0.15f;
                IK2.solvers.leftFoot.IKPositionWeight = 0.15f;   
            }
            else if (last_trick == 3)
            {
                // After a barspin (code 3), both hand weights restart at 0.25.
                IK2.solvers.rightHand.IKPositionWeight = 0.25f;
                IK2.solvers.leftHand.IKPositionWeight = 0.25f;
            }
            // Restores Target bending on the feet, undoing the Goal mode that TableTop or a rail
            // manual may have set.
            tabletop.IK.solvers.leftFoot.bendModifier = IKSolverLimb.BendModifier.Target;
            tabletop.IK.solvers.rightFoot.bendModifier = IKSolverLimb.BendModifier.Target;
            last_trick = 0;
            // With a barspin code still in cont.num_trick, angleBar keeps counting for the chain;
            // if cont.E.difEnergy is below barspin.energy, the chain is cancelled by zeroing
            // cont.num_trick.
            if(cont.num_trick != 2 && cont.num_trick != 21) angleBar = 0; else if(!(cont.E.difEnergy >= barspin.energy))cont.num_trick = 0;
            cliff = false;
        }
        // Ground branch: either wheel is touching while cont.trigger is not 1.
        if (cont.FGround && cont.trigger != 1 || cont.RGround  && cont.trigger != 1)
        {
            // Rides while cont.trigger is 2 with no manual and no Wrap, or while cont.ride is 1
            // with no manual; otherwise plays def at rate 1.
            if (cont.trigger == 2 && cont.manualState == 0 && cont.noseManualState == 0 && !cont.Wrap || cont.ride == 1 && cont.manualState == 0 && cont.noseManualState == 0) Ride();           
            else def.play(true, 1, 2);
            // Touching down with a trick still running or still requested sets cont.dead.death.
            if (trick != 0 || cont.num_trick != 0)
            {
                cont.dead.death = true;
            }
            else if (IK2.solvers.rightHand.IKPositionWeight < 0.5f || IK2.solvers.leftHand.IKPositionWeight < 0.5f || IK2.solvers.rightFoot.IKPositionWeight < 0.2f || !(IK2.solvers.leftFoot.IKPositionWeight >= 0.2f))
            {
                // Otherwise, a landing with a hand weight below 0.5 or a foot weight below 0.2
                // also sets it, but only once firstJump is true.
                if (firstJump) cont.dead.death = true;
            }
            last_trick = 0;
        }
        else
        {
            // In the air the head follows head_def, unless a barspin code is pending; in that case
            // the head stays on the barspin target.
            if (cont.jPositionTrick != 2 && cont.jPositionTrick != 21) def.play(head_def, 2, 2);
            else
            {
                def.play(false, 2, 2);
                barspin.HEAD(barspin.head, (0.004f * barspinSpeed));
            }
            // Limbs above 0.35 are pushed to 1 at 20 per second; from 0.35 that takes 0.0325 s,
            // about two frames at 60 frames per second. Limbs at or below 0.35 are left to
            // def.play.
            if (IK2.solvers.rightHand.IKPositionWeight > 0.35f) IK2.solvers.rightHand.IKPositionWeight = Mathf.MoveTowards(IK2.solvers.rightHand.IKPositionWeight, 1, 20 * Time.deltaTime);
            if (IK2.solvers.leftHand.IKPositionWeight > 0.35f) IK2.solvers.leftHand.IKPositionWeight = Mathf.MoveTowards(IK2.solvers.leftHand.IKPositionWeight, 1, 20 * Time.deltaTime);
            if (IK2.solvers.rightFoot.IKPositionWeight > 0.35f) IK2.solvers.rightFoot.IKPositionWeight = Mathf.MoveTowards(IK2.solvers.rightFoot.IKPositionWeight, 1, 20 * Time.deltaTime);
            if (IK2.solvers.leftFoot.IKPositionWeight > 0.35f) IK2.solvers.leftFoot.IKPositionWeight = Mathf.MoveTowards(IK2.solvers.leftFoot.IKPositionWeight, 1, 20 * Time.deltaTime);
            // This CompleteTrick(0.35) result is the gate Update checks before it runs any trick
            // routine.
            if (CompleteTrick(0.35f)) defPoseForTrick = true; else defPoseForTrick = false;
        }
        // Each part eases home by a Lerp factor of 10 or 16 times deltaTime per frame, about 0.17
        // or 0.27 at 60 frames per second.
        fork.transform.localRotation = Quaternion.Lerp(fork.transform.localRotation, defFork, 10 * Time.deltaTime);
        trick_model.transform.localRotation = Quaternion.Lerp(trick_model.transform.localRotation, defTrick_model, 10 * Time.deltaTime);
        if (!motWhip) motowhip.transform.localRotation = Quaternion.Lerp(motowhip.transform.localRotation, Quaternion.Euler(0, 0, 0), 16 * Time.deltaTime);
        trick_model.transform.localPosition = Vector3.Lerp(trick_model.localPosition, defModelPos, 10 * Time.deltaTime);
        twaxis.transform.localRotation = Quaternion.Lerp(twaxis.transform.localRotation, Quaternion.Euler(0, 0, 0), 16 * Time.deltaTime);
        // The cranks return to default with the rear wheel up outside cont.trigger 2, whenever
        // cont.trigger is 1, or on the rear wheel after the first jump.
        if (!cont.RGround && cont.trigger != 2 || cont.trigger == 1 || firstJump && cont.RGround) CrankToDefault();
        // firstJump latches on the first frame cont.trigger is 1.
        if (cont.trigger == 1 && !firstJump) firstJump = true;
        // RailRide measures its time on the rail from this stamp, because TargetDefault is not
        // called while RailRide runs.
        defTimeRR = Time.time;

    }
    /// <summary>
    /// With the Leg preference at 2, swaps the two tailwhip base speeds and the speeds of the two
    /// barspin sets; each call swaps again, so two calls restore the original values.
    /// </summary>
    public virtual void ChangeSpeedTW()
    {
        if(PlayerPrefs.GetInt("Leg") == 2)
		{
            int temp = tailwhipSpeed;
            tailwhipSpeed = opotailwhipSpeed;
            opotailwhipSpeed = temp;
            float temp1 = barspin.speed;
            barspin.speed = opobarspin.speed;
            opobarspin.speed = temp1;
        }
    }
    /// <summary>
    /// Caches cont, mirrors the cranks for Leg 2, records the default rotations and position, and
    /// shares IK2 with the pose sets; Update and the routines depend on all of this.
    /// </summary>
    public virtual void Start()
    {          
        // FindWithTag returns null when no object carries the GUI tag, and the GetComponent call
        // on it then throws; the explicit cast throws if the component found is another type.
        cont = (ControllerStates)GameObject.FindWithTag("GUI").GetComponent("ControllerStates");

        // With Leg 2, the cranks are turned by 180 degrees (crank 0 on x, or on y for bike code 3)
        // before the defaults are captured, so every later default rotation is the mirrored one.
        if (PlayerPrefs.GetInt("Leg") == 2)
        {
            if (PlayerPrefs.GetInt("Bike") != 3)
            {
                crank[0].localRotation = Quaternion.Euler(crank[0].localRotation.eulerAngles.x + 180, crank[0].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z);
                crank[1].localRotation = Quaternion.Euler(crank[1].localRotation.eulerAngles.x, crank[1].localRotation.eulerAngles.y, crank[1].localRotation.eulerAngles.z + 180);
                crank[2].localRotation = Quaternion.Euler(crank[2].localRotation.eulerAngles.x, crank[2].localRotation.eulerAngles.y, crank[2].localRotation.eulerAngles.z - 180);
            }
            else if(PlayerPrefs.GetInt("Bike") == 3)
            {
                crank[0].localRotation = Quaternion.Euler(crank[0].localRotation.eulerAngles.x, crank[0].localRotation.eulerAngles.y + 180, crank[0].localRotation.eulerAngles.z);
                crank[1].localRotation = Quaternion.Euler(crank[1].localRotation.eulerAngles.x, crank[1].localRotation.eulerAngles.y, crank[1].localRotation.eulerAngles.z - 180);
                crank[2].localRotation = Quaternion.Euler(crank[2].localRotation.eulerAngles.x, crank[2].localRotation.eulerAngles.y, crank[2].localRotation.eulerAngles.z - 180);
            }
        }
        // Captured after mirroring; all crank easing returns to these rotations.
        defCrank = crank[0].localRotation;
        defPedal = crank[1].localRotation;
        defPedalR = crank[2].localRotation;
        defTrick_model = trick_model.localRotation;
        defFork = fork.localRotation;
        defPelvis = def.pelvis;
        defSpine = def.spine;
        defTrickModel = trick_model;
        defTrickModel.localPosition = trick_model.localPosition;

        // Vector3 is a struct, so this keeps the start position even as trick_model moves.
        defModelPos = trick_model.localPosition;

        // All pose sets share the same solver, so CompleteTrick sees the combined result of
        // whichever set wrote to it last.
        def.IK = IK2;
        no_hand.IK = IK2;
        tuck_no_hand.IK = IK2;
        three_tuck_no_hand.IK = IK2;
        barspin.IK = IK2;
        opobarspin.IK = IK2;
        superman.IK = IK2;
        tailwhip.IK = IK2;
        opotailwhip.IK = IK2;
        tobogann.IK = IK2;
        xup.IK = IK2;
        cliffhanger.IK = IK2;
        nacnac.IK = IK2;
        cancan.IK = IK2;
        superman2.IK = IK2;
        tabletop.IK = IK2;
        unturn.IK = IK2;
        nothing.IK = IK2;
        decade.IK = IK2;
        nfcancan.IK = IK2;
        turndown.IK = IK2;
        ride.IK = IK2;
        startPos.IK = IK2;
        bunny1.IK = IK2;
        manual1.IK = IK2;
        nosemanual1.IK = IK2;
        railride.IK = IK2;
        // Applies the default pose at a rate of 10 / Time.deltaTime, 600 at 60 frames per second.
        def.play(true, (10 / Time.deltaTime), 2);
        def.play(true, (10 / Time.deltaTime), 2);
    }

    /// <summary>
    /// Each frame: in the air with START set, runs the current trick routine if defPoseForTrick
    /// allows it, else TargetDefault; on the ground, runs Manual, RailRide or TargetDefault and
    /// clears the angle counters. Then HeadSpin runs when no trick is active, and FreezeRot runs
    /// unless Wrap or handSet is set.
    /// </summary>
    public virtual void Update()
    {
        if (!cont.RGround && !cont.FGround && cont.START)
        {
            // While this is false, TargetDefault runs instead and keeps restoring limbs until
            // CompleteTrick(0.35) sets it again.
            if (defPoseForTrick)
            {
                // Codes come from CheckTrick. 5 and 51 share Barspin, which reads trick to choose
                // the direction, and any code not listed, 0 included, falls through to
                // TargetDefault.
                if (trick == 3) noHands(cont.num_trick);
                else if (trick == 7) tuckNoHand();
                else if (trick == 5 || trick == 51) Barspin();
                else if (trick == 6) Tailwhip();
                else if (trick == 61) OpoTailwhip();
                else if (trick == 50)
                {
                    // Code 50 runs Superman2 when cont.num_spin is 100, 10 or 11, else Superman(2)
                    // when cont.skill.superman is non-zero; with neither, nothing poses this frame
                    // and trick stays 50.
                    if (cont.num_spin == 100 || cont.num_spin == 10 || cont.num_spin == 11) Superman2();
                    else if (cont.skill.superman != 0) Superman(2);
                }
                else if (trick == 60) Tobogann();
                else if (trick == 1) XUp();
                else if (trick == 101) XDown();
                else if (trick == 8) NacNac();
                else if (trick == 9) CliffHanger();
                else if (trick == 10) TableTop();
                else if (trick == 11) Unturn();
                else if (trick == 12) Nothing();
                else if (trick == 13) Decade();
                else if (trick == 14) NoFootCanCan();
                else if (trick == 15) TurnDown();
                else if (trick == 16) CanCan();
                else TargetDefault();
                // Called after the routine, so a trick chosen now starts on the next frame; it
                // does nothing while trick or last_trick is set.
                CheckTrick();
            }
            else TargetDefault();
        }
        else
        { 
            // On the ground, poses run while START is set, before the first jump, or when
            // cont.trigger is 3.
            if(cont.START||!firstJump || cont.trigger == 3)
            { 
                // Manual and RailRide can both run in one frame; RailRide then rotates about the
                // manual or nose manual pivot.
                if (cont.manualState != 0 || cont.noseManualState != 0)this.Manual();
                if (cont.triggerRail == 1) RailRide();
                else if (cont.manualState == 0 && cont.noseManualState == 0)TargetDefault();
                // Ground contact clears the barspin and tailwhip angle counters, so the next jump
                // counts from 0.
                mwTrig = false; mwSpeed = 0; mwTime = 0; angleTw = 0; angleBar = 0;
            }
        }
        // HeadSpin runs only with no trick requested or unwinding, or during code 7 with
        // cont.num_spin below 12.
        if (cont.num_trick == 0 && last_trick == 0 || cont.num_trick == 7 && cont.num_spin < 12)
        {
            if(cont.START)HeadSpin();
        }
        if(!cont.Wrap && !cont.Parse.handSet)FreezeRot();
    }
    /// <summary>
    /// With the front wheel up, sets a rotation constraint on the body; with it down, unless
    /// cont.trigger is 11, freezes z rotation and zeroes the local z Euler angle.
    /// </summary>
    public virtual void FreezeRot()
    {
        if (!cont.FGround)
        {
            cont.rbody.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ;
            cont.rbody.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationY;
        }
        else
        {
            if (cont.trigger != 11 )
            {
                // The constraint only stops physics from adding rotation; the z angle already
                // built up is removed by rewriting the Euler angles below.
                cont.rbody.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationZ;
                Quaternion rotation = cont.rbody.GetComponent<Rigidbody>().transform.localRotation;
                Vector3 euler = rotation.eulerAngles;
                // The eulerAngles setter rebuilds the quaternion, so only the z part is lost; for
                // example (10, 90, 5) becomes (10, 90, 0).
                euler.z = 0;
                rotation.eulerAngles = euler;
                cont.rbody.GetComponent<Rigidbody>().transform.localRotation = rotation;
            }
           
        }
    }
    /// <summary>
    /// Turns the requested cont.num_trick into a routine code in trick, only with the rear wheel
    /// up, START set and no trick running or unwinding. Direction codes flip with standLeg: 4 gives
    /// 6 for stand leg 1 and 61 otherwise, 41 the reverse, and 2 and 21 do the same with 5 and 51.
    /// 5 maps to 50, 6 to 60, and the rest keep their value.
    /// </summary>
    public virtual void CheckTrick()
    {
        if (cont.START && !cont.RGround && trick == 0 && last_trick == 0)
        {
            if (cont.num_trick == 4)
            {
                if (cont.standLeg == 1) trick = 6;
                else trick = 61;
            }
            else if (cont.num_trick == 41)
            {
                if (cont.standLeg == 1) trick = 61;
                else trick = 6;
            }
            else if (cont.num_trick == 2) {if (cont.standLeg == 1) trick = 5; else trick = 51;}
            else if (cont.num_trick == 21){if (cont.standLeg == 1) trick = 51;else trick = 5;}
            else if (cont.num_trick == 13) trick = 13;
            else if (cont.num_trick == 16) trick = 16;
            else if (cont.num_trick == 14) trick = 14;
            else if (cont.num_trick == 1) trick = 1;
            else if (cont.num_trick == 101) trick = 101;
            else if (cont.num_trick == 3) trick = 3;
            else if (cont.num_trick == 5) trick = 50;
            else if (cont.num_trick == 6) trick = 60;
            else if (cont.num_trick == 7) trick = 7;
            else if (cont.num_trick == 8) trick = 8;
            else if (cont.num_trick == 9) trick = 9;
            else if (cont.num_trick == 10) trick = 10;
            else if (cont.num_trick == 11) trick = 11;
            else if (cont.num_trick == 12) trick = 12;
            else if (cont.num_trick == 15) trick = 15;
        }
    }


    /// <summary>
    /// Rail pose, called each grounded frame while cont.triggerRail is 1. It steers a lean rate
    /// from input and random wobble, turns trick_model about a pivot chosen by the manual state,
    /// shifts spine and pelvis with the lean, and sets cont.dead.death once the lean goes too far.
    /// </summary>
    public virtual void RailRide()
    {
       // curAngularRR starts at 0, so the first call clears death and enables cont.dead; this
       // repeats whenever the lean reads exactly 0.
       if(curAngularRR == 0)
        {
            cont.dead.death = false;
            cont.dead.enabled = true;
        }
        // The target rate is horizontal input plus twice the accelerometer x plus the wobble. The
        // step per frame is 0.05 times the previous frame's timeRR, so response grows with time on
        // the rail: 0.1 per frame after 2 s.
        angularVelocityRR = Mathf.MoveTowards(angularVelocityRR, Input.GetAxis("Horizontal") + Input.acceleration.x*2 + rndAngle,1*0.1f*timeRR/2);
        // The lean is the x angle measured from 270, with its sign flipped when the y angle is
        // below 180: x of 280 gives -10 in that case and 10 when y is 180 or more.
        if (trick_model.localRotation.eulerAngles.y < 180) curAngularRR = -1*(trick_model.localRotation.eulerAngles.x - 270);
        else curAngularRR = trick_model.localRotation.eulerAngles.x - 270;
        // Seconds on the rail since TargetDefault last stamped defTimeRR.
        timeRR = Time.time - defTimeRR;
        irnd++;
        // The wobble is re-rolled every 30 - timeRR / 2 frames, rounded: every 30 frames at first,
        // every 20 after 20 s, and every frame from 60 s, when the limit reaches 0.
        if(irnd >= Mathf.RoundToInt(30-timeRR/2)) 
            {
                rndAngle = UnityEngine.Random.Range(-0.3f,0.3f);
                irnd = 0;
            }
        // An x angle past 285, 15 degrees beyond the 270 rest, sets cont.dead.death.
        if(trick_model.localRotation.eulerAngles.x > 285.0f)cont.dead.death = true;
        // A Slerp with t of 1 returns its target, so these set the positions outright: spine z
        // becomes 0.062 minus a 140th of the lean, 0.052 at a lean of 1.4.
        railride.spine.localPosition = Vector3.Slerp(railride.spine.localPosition, new Vector3(railride.spine.localPosition.x, railride.spine.localPosition.y, 0.062f - curAngularRR/140), 1);
        // Pelvis z becomes -0.055 minus a 200th of the lean, -0.065 at a lean of 2.
        railride.pelvis.localPosition = Vector3.Slerp(railride.pelvis.localPosition, new Vector3(railride.pelvis.localPosition.x, railride.pelvis.localPosition.y, -0.055f - curAngularRR / 200), 1);
        // Pelvis height sits 0.01 plus a 120th of the absolute lean below the def pelvis, so a
        // lean of 12 drops it by 0.11.
        railride.pelvis.position = Vector3.Slerp(railride.pelvis.position, new Vector3(railride.pelvis.position.x, def.pelvis.position.y - 0.01f - Mathf.Abs(curAngularRR / 120), railride.pelvis.position.z), 1);
        if (cont.manualState == 0 && cont.noseManualState == 0)
        {
            // Plain rail: railride poses the body, and the model rotates about axisRR[0] at 90
            // degrees per second per unit of rate.
            railride.SPINE(railride.spine, railride.speed);
            railride.HEAD(railride.head, railride.speed);
            railride.PELVIS(railride.pelvis, railride.speed);
            def.IK.solvers.leftFoot.bendModifier = IKSolverLimb.BendModifier.Target;
            def.IK.solvers.rightFoot.bendModifier = IKSolverLimb.BendModifier.Target;
            trick_model.transform.RotateAround(axisRR[0].position, Vector3.back, Time.deltaTime * angularVelocityRR * 90);
        }
        else if (cont.manualState != 0)
        {
            
            // A Lerp with t of 1 sets the manual1 ad targets directly, shifting their x by an 80th
            // of the lean; Manual uses them as foot bend goals on a rail.
            manual1.ad[0].localPosition = Vector3.Lerp(manual1.ad[0].localPosition, new Vector3(-0.438f+curAngularRR/80,manual1.ad[0].localPosition.y, manual1.ad[0].localPosition.z), 1);
            manual1.ad[1].localPosition = Vector3.Lerp(manual1.ad[1].localPosition, new Vector3(-0.459f + curAngularRR / 80, manual1.ad[1].localPosition.y, manual1.ad[1].localPosition.z), 1);
            // Manuals pivot about axisRR[1], nose manuals about axisRR[2].
            trick_model.transform.RotateAround(axisRR[1].position, Vector3.back, Time.deltaTime * angularVelocityRR * 90);
        }
        else if (cont.noseManualState != 0)
        {
            trick_model.transform.RotateAround(axisRR[2].position, Vector3.back, Time.deltaTime * angularVelocityRR * 90);
        }
        // Rates of 1 / Time.deltaTime hold hands and feet on the def targets, and the cranks ease
        // to default every frame.
        def.R_H(def.R_hand, (1 / Time.deltaTime), 2);
        def.L_H(def.L_hand, (1 / Time.deltaTime), 2);
        def.R_F(def.R_leg, (1 / Time.deltaTime));
        def.L_F(def.L_leg, (1 / Time.deltaTime));
        CrankToDefault();
    }
    /// <summary>
    /// Grounded pose for manuals and nose manuals. While the state is 1 and pelvis weight is under
    /// 0.5, the entry pose uses bunny1 targets; after that the state is forced to 2 and the manual1
    /// or nosemanual1 pose holds. The cranks are tilted or eased home, the feet bend to manual1 ad
    /// targets only on a rail, and hands and feet stay on def.
    /// </summary>
    public virtual void Manual()
    {
        // -1 makes TargetDefault keep def.targetNames slots 0, 1 and 6 after a manual.
        last_trick = -1;
        if (cont.manualState == 1 && !(IK2.solvers.pelvis.positionWeight >= 0.5f))
        {
            manual1.HEAD(bunny1.head, bunny1.speed);
            manual1.PELVIS(bunny1.pelvis, bunny1.speed);
            manual1.SPINE(bunny1.spine, bunny1.speed);
            if (cont.standLeg == 1)
            {
                // Crank 0 tilts 20 degrees past default on bike code 2, and otherwise 30 degrees,
                // forward for stand leg 1 and back for stand leg 2, at a Lerp factor of 5 times
                // deltaTime.
                if (cont.currentBike == 2) crank[0].transform.localRotation = Quaternion.Lerp(crank[0].transform.localRotation, Quaternion.Euler(defCrank.eulerAngles.x + 20, defCrank.eulerAngles.y, defCrank.eulerAngles.z), Time.deltaTime * 5);
                else crank[0].transform.localRotation = Quaternion.Lerp(crank[0].transform.localRotation, Quaternion.Euler(defCrank.eulerAngles.x + 30, defCrank.eulerAngles.y, defCrank.eulerAngles.z), Time.deltaTime * 5);
            }
            else
            {
                if (cont.currentBike == 2) crank[0].transform.localRotation = Quaternion.Lerp(crank[0].transform.localRotation, Quaternion.Euler(defCrank.eulerAngles.x + 20, defCrank.eulerAngles.y, defCrank.eulerAngles.z), Time.deltaTime * 5);
                else crank[0].transform.localRotation = Quaternion.Lerp(crank[0].transform.localRotation, Quaternion.Euler(defCrank.eulerAngles.x - 30, defCrank.eulerAngles.y, defCrank.eulerAngles.z), Time.deltaTime * 5);
            }
            // 0.3 * 20 gives 6 times deltaTime per frame, 0.1 at 60 frames per second.
            crank[1].localRotation = Quaternion.Slerp(crank[1].localRotation, defPedal, 0.3f * Time.deltaTime * 20);
            crank[2].localRotation = Quaternion.Slerp(crank[2].localRotation, defPedalR, 0.3f * Time.deltaTime * 20);
        }
        else if (cont.manualState > 0)
        {
            // Once past entry the state stays 2, so this method does not go back to the entry
            // branch on its own.
            cont.manualState = 2;
            manual1.HEAD(manual1.head, manual1.speed);
            manual1.PELVIS(manual1.pelvis, manual1.speed);
            manual1.SPINE(manual1.spine, manual1.speed);
            if (cont.standLeg == 1)
            {
                if (cont.currentBike == 2) crank[0].transform.localRotation = Quaternion.Lerp(crank[0].transform.localRotation, Quaternion.Euler(defCrank.eulerAngles.x + 20, defCrank.eulerAngles.y, defCrank.eulerAngles.z), Time.deltaTime * 5);
                else crank[0].transform.localRotation = Quaternion.Lerp(crank[0].transform.localRotation, Quaternion.Euler(defCrank.eulerAngles.x + 30, defCrank.eulerAngles.y, defCrank.eulerAngles.z), Time.deltaTime * 5);
            }
            else
            {
                if (cont.currentBike == 2) crank[0].transform.localRotation = Quaternion.Lerp(crank[0].transform.localRotation, Quaternion.Euler(defCrank.eulerAngles.x + 20, defCrank.eulerAngles.y, defCrank.eulerAngles.z), Time.deltaTime * 5);
                else crank[0].transform.localRotation = Quaternion.Lerp(crank[0].transform.localRotation, Quaternion.Euler(defCrank.eulerAngles.x - 30, defCrank.eulerAngles.y, defCrank.eulerAngles.z), Time.deltaTime * 5);
            }
            crank[1].localRotation = Quaternion.Slerp(crank[1].localRotation, defPedal, 0.3f * Time.deltaTime * 20);
            crank[2].localRotation = Quaternion.Slerp(crank[2].localRotation, defPedalR, 0.3f * Time.deltaTime * 20);
            // Off the rail the feet bend toward their targets; on a rail they bend toward
            // manual1.ad[0] and ad[1], which RailRide shifts with the lean.
            if (cont.triggerRail == 0)
            {
                def.IK.solvers.leftFoot.bendModifier = IKSolverLimb.BendModifier.Target;
                def.IK.solvers.rightFoot.bendModifier = IKSolverLimb.BendModifier.Target;
            }
            else
            {
                def.IK.solvers.leftFoot.bendModifier = IKSolverLimb.BendModifier.Goal;
                def.IK.solvers.rightFoot.bendModifier = IKSolverLimb.BendModifier.Goal;
                def.IK.solvers.rightFoot.bendGoal = manual1.ad[0];
                def.IK.solvers.leftFoot.bendGoal = manual1.ad[1];
            }
        }
        else if (cont.noseManualState == 1 && !(IK2.solvers.pelvis.positionWeight >= 0.5f))
        {
            bunny1.HEAD(bunny1.head, bunny1.speed);
            bunny1.PELVIS(bunny1.pelvis, bunny1.speed);
            bunny1.SPINE(bunny1.spine, bunny1.speed);
        }
        else if (cont.noseManualState > 0)
        {
            // Nose manuals follow the same hold rule, with all cranks eased straight to default.
            cont.noseManualState = 2;
            nosemanual1.HEAD(nosemanual1.head, nosemanual1.speed);
            nosemanual1.PELVIS(nosemanual1.pelvis, nosemanual1.speed);
            nosemanual1.SPINE(nosemanual1.spine, nosemanual1.speed);
            crank[0].localRotation = Quaternion.Slerp(crank[0].localRotation, defCrank, 0.3f * Time.deltaTime * 20);
            crank[1].localRotation = Quaternion.Slerp(crank[1].localRotation, defPedal, 0.3f * Time.deltaTime * 20);
            crank[2].localRotation = Quaternion.Slerp(crank[2].localRotation, defPedalR, 0.3f * Time.deltaTime * 20);
        }
        def.R_H(def.R_hand, (1 / Time.deltaTime), 2);
        def.L_H(def.L_hand, (1 / Time.deltaTime), 2);
        def.R_F(def.R_leg, (1 / Time.deltaTime));
        def.L_F(def.L_leg, (1 / Time.deltaTime));
    }
    /// <summary>
    /// Ground riding pose. Before the first jump, or while cont.ride is 1, pelvis and spine follow
    /// pairs from ride.ad picked by the crank 0 angle, at a rate scaled by rear wheel rpm; then
    /// head, feet and hands are held, and cont.ride latches to 1 unless Wrap is set.
    /// </summary>
    public virtual void Ride()
    {
        if ((!firstJump && cont.trigger != -1 || cont.ride == 1))
        {
            // A crank x of 270 or more selects ad[0] and ad[1], an x up to 90 selects ad[2] and
            // ad[3], and any other angle returns to def at 0.5. The rate is 0.001 * rpm / 50, 0.01
            // at 500 rpm.
            if (crank[0].transform.localRotation.eulerAngles.x >= 270 && crank[0].transform.localRotation.eulerAngles.z > 170)
            {
                def.PELVIS(ride.ad[0], 0.001f * cont.Parse.result[cont.currentFrame].WheelRrpm / 50);
                def.SPINE(ride.ad[1], 0.001f * cont.Parse.result[cont.currentFrame].WheelRrpm / 50);
            }
            else if (crank[0].transform.localRotation.eulerAngles.x >= 270 && crank[0].transform.localRotation.eulerAngles.z < 180)
            {
                def.PELVIS(ride.ad[0], 0.001f * cont.Parse.result[cont.currentFrame].WheelRrpm / 50);
                def.SPINE(ride.ad[1], 0.001f * cont.Parse.result[cont.currentFrame].WheelRrpm / 50);
            }
            else if (crank[0].transform.localRotation.eulerAngles.x <= 90 && crank[0].transform.localRotation.eulerAngles.z < 170)
            {
                def.PELVIS(ride.ad[2], 0.001f * cont.Parse.result[cont.currentFrame].WheelRrpm / 50);
                def.SPINE(ride.ad[3], 0.001f * cont.Parse.result[cont.currentFrame].WheelRrpm / 50);
            }
            else if (crank[0].transform.localRotation.eulerAngles.x <= 90 && crank[0].transform.localRotation.eulerAngles.z > 170)
            {
                def.PELVIS(ride.ad[2], 0.001f * cont.Parse.result[cont.currentFrame].WheelRrpm / 50);
                def.SPINE(ride.ad[3], 0.001f * cont.Parse.result[cont.currentFrame].WheelRrpm / 50);
            }
            else
            {
                def.PELVIS(def.pelvis, 0.5f);
                def.SPINE(def.spine, 0.5f);
            }
        }
        // The head follows ride only before the first jump or while riding.
        if (firstJump == false || cont.ride == 1) def.HEAD(ride.head, 0.5f);
        def.R_F(def.R_leg, (1 / Time.deltaTime));
        def.L_F(def.L_leg, (1 / Time.deltaTime));
        def.R_H(def.R_hand, (1 / Time.deltaTime), 1);
        def.L_H(def.L_hand, (1 / Time.deltaTime), 1);
        // Once set, cont.ride keeps the pelvis and spine branch above active on later calls.
        if (!cont.Wrap) cont.ride = 1;
    }
    /// <summary>
    /// Points the head at a def.ad target during the spins and flips named by cont.num_spin; most
    /// cases also need the vertical or horizontal spin angle past a threshold. When no case matches
    /// and motWhip is false, head_def returns to true.
    /// </summary>
    public virtual void HeadSpin()
    {
        if (cont.num_spin == 10 && cont.angle_spin_v > 40 || cont.num_spin == 100 && !(cont.angle_spin_v <= 40))
        {
            // On the first frame the head is taken over, def.targetNames[6] is cleared once. head_def false
            // also tells TargetDefault not to drive the head.
            if (head_def)
            {
                head_def = false;
                def.targetNames[6] = string.Empty;
            }
            // Codes 10 and 100 need a vertical angle above 40 and use ad[1] at rate 0.1.
            def.HEAD(def.ad[1], 0.1f);
        }
        else if (cont.num_spin == 11 && !(cont.angle_spin_v <= 30) && !cont.FGround && cont.num_trick != 7 || cont.num_spin == 110 && !cont.FGround && cont.num_trick != 7)
        {
            if (head_def)
            {
                head_def = false;
                def.targetNames[6] = string.Empty;
            }
            // Rate 0.1 * 4 / 3, about 0.133; this case applies only in the air and not during code
            // 7.
            def.HEAD(def.ad[2], 0.1f * 4 / 3);
        }
        else if (cont.num_spin == 12 && cont.angle_spin_h > 30 || cont.num_spin == 120 && !(cont.angle_spin_h <= 30))
        {
            if (head_def)
            {
                head_def = false;
                def.targetNames[6] = string.Empty;
            }
            // Rate 0.1 * 2 / 3, about 0.067.
            def.HEAD(def.ad[3], 0.1f * 2 / 3);
        }
        else if (cont.num_spin == 13 && cont.angle_spin_h > 30 || cont.num_spin == 130 && !(cont.angle_spin_h <= 30))
        {
            if (head_def)
            {
                head_def = false;
                def.targetNames[6] = string.Empty;
            }
            def.HEAD(def.ad[5], 0.1f * 2 / 3);
        }
        else if (cont.num_spin == 14 && !(cont.angle_spin_h <= 230))
        {
            if (head_def)
            {
                head_def = false;
                def.targetNames[6] = string.Empty;
            }
            // Past 230 degrees the target depends on stand leg, ad[4] or ad[7], at about 0.033.
            if (cont.standLeg == 1) def.HEAD(def.ad[4], 0.1f * 1 / 3);
            else def.HEAD(def.ad[7], 0.1f * 1 / 3);
        }
        else if (cont.num_spin == 15 && !(cont.angle_spin_h <= 90))
        {
            if (head_def)
            {
                head_def = false;
                def.targetNames[6] = string.Empty;
            }
            def.HEAD(def.ad[4], 0.1f);
            // Also swings crank 0 toward 215 or 35 degrees on x by stand leg, at 0.2 *
            // superman.speed * deltaTime per frame.
            if (cont.standLeg == 1) crank[0].localRotation = Quaternion.Lerp(crank[0].localRotation, Quaternion.Euler(215, 0, 0), 0.2f * superman.speed * Time.deltaTime);
            else crank[0].localRotation = Quaternion.Lerp(crank[0].localRotation, Quaternion.Euler(35, 0, 0), 0.2f * superman.speed * Time.deltaTime);
        }
        else if (!motWhip)
        {
            // The head goes back to def once no spin case applies.
            head_def = true;
        }
    }

    /// <summary>
    /// Can-can. The body follows cancan targets, mirrored by stand leg, while the free foot swings
    /// to cancan.ad[0] and back; then the body returns to def, and the trick ends when that foot's
    /// weight passes 0.3. After code 16, TargetDefault clears only the swung leg's def.targetNames
    /// slot, 3 for stand leg 1 and 2 for stand leg 2.
    /// </summary>
    public virtual void CanCan()
    {
        // The cost is taken only on the first frame, while last_trick is still 0 from
        // TargetDefault.
        if (last_trick == 0)cont.E.difEnergy = cont.E.difEnergy - cancan.energy;
        last_trick = 16;
        def.R_H(def.R_hand, (1 / Time.deltaTime),2);
        def.L_H(def.L_hand, (1 / Time.deltaTime),3);
        fork.transform.localRotation = Quaternion.Slerp(fork.transform.localRotation, defFork, 8 * Time.deltaTime);
        motowhip.transform.localRotation = Quaternion.Slerp(motowhip.transform.localRotation, Quaternion.Euler(0, 0, 0), 8 * Time.deltaTime);
        trick_model.transform.localRotation = Quaternion.Slerp(trick_model.transform.localRotation, defTrick_model, 8 * Time.deltaTime);
        if (can < 2)
        {
            if (cont.standLeg == 1)
            {
                cancan.HEAD(cancan.head, 0.008f * cancan.speed); cancan.SPINE(cancan.spine, 0.008f * cancan.speed); cancan.PELVIS(cancan.pelvis, 0.008f * cancan.speed);
                def.R_F(def.R_leg, 1);
                // The leg swings out only until its IK weight passes 0.3, or until targetNames shows the leg
                // target already set. After that it returns to its pedal.
                if(cancan.targetNames[3] != cancan.L_leg.name && can == 0)
                {
                    cancan.L_F(cancan.ad[0], 0.045f * cancan.speed);
                    // can moves to 1 once the swinging foot's weight passes 0.3.
                    if (!(IK2.solvers.leftFoot.IKPositionWeight <= 0.3f))    can = 1;                    
                }
                else
                {
                    cancan.L_F(cancan.L_leg, (0.015f * cancan.speed));
                    // Phase 2 needs all limbs above 0.3 and cont.jPositionTrick no longer equal to
                    // the trick code, so holding that code keeps the pose.
                    if (CompleteTrick(0.3f) && cont.jPositionTrick != trick) can = 2;
                }
                // Crank 0 turns toward 80 degrees by 0.036 * speed * 60 * deltaTime per frame,
                // 0.36 degrees at speed 10 and 60 frames per second; bike code 3 turns y instead
                // of x.
                if (cont.currentBike != 3) crank[0].localRotation = Quaternion.Euler(Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.x, 80 , (0.036f * cancan.speed) * 60 * Time.deltaTime), crank[0].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z);
                else if(cont.currentBike == 3) crank[0].localRotation = Quaternion.Euler(crank[0].localRotation.eulerAngles.x, Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.y, 80, (0.036f * cancan.speed) * 60 * Time.deltaTime), crank[0].localRotation.eulerAngles.z);
                if (cont.currentBike == 1 || cont.currentBike == 4 || cont.currentBike == 7)
                {
                    // Crank 2 follows crank 0: its z is crank 0's x minus 90 on bike codes 1, 4
                    // and 7, crank 0's z plus 180 on code 2, and eases to 0 on code 3.
                    crank[2].localRotation = Quaternion.Euler(crank[2].localRotation.eulerAngles.x, crank[2].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.x - 90);
                }
                else if ((cont.currentBike == 2))
                {
                    crank[2].localRotation = Quaternion.Euler(crank[2].localRotation.eulerAngles.x, crank[2].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z + 180);
                }
                else if ((cont.currentBike == 3))
                {
                    crank[2].localRotation = Quaternion.Euler(crank[2].localRotation.eulerAngles.x, crank[2].localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(crank[2].localRotation.eulerAngles.z, 0, (0.036f * cancan.speed) * 60 * Time.deltaTime));
                }
            }
            else
            {
                // Stand leg 2 mirrors the pose with cancan.ad[1] to ad[3], swings the right foot,
                // and turns crank 0 toward -80 with crank 1 following it.
                cancan.HEAD(cancan.ad[1], 0.008f*cancan.speed); cancan.SPINE(cancan.ad[2], (0.008f * cancan.speed)); cancan.PELVIS(cancan.ad[3], 0.008f * cancan.speed);
                def.L_F(def.L_leg, 1);
                if(cancan.targetNames[2] != cancan.R_leg.name && can == 0)
                {
                    cancan.R_F(cancan.ad[0], 0.045f*cancan.speed);
                    if (!(IK2.solvers.rightFoot.IKPositionWeight <= 0.3f)) can = 1;                   
                }
                else
                {
                    cancan.R_F(cancan.R_leg, (0.015f * cancan.speed));
                    if (CompleteTrick(0.3f) && cont.jPositionTrick != trick) can = 2;
                }
                if (cont.currentBike != 3) crank[0].localRotation = Quaternion.Euler(Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.x, -80, (0.036f * cancan.speed) * 60 * Time.deltaTime), crank[0].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z);
                else if (cont.currentBike == 3) crank[0].localRotation = Quaternion.Euler(crank[0].localRotation.eulerAngles.x, Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.y, -80, (0.036f * cancan.speed) * 60 * Time.deltaTime), crank[0].localRotation.eulerAngles.z);
                if (cont.currentBike == 1 || cont.currentBike == 4)
                {
                    crank[1].localRotation = Quaternion.Euler(crank[1].localRotation.eulerAngles.x, crank[1].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.x - 90);
                }
                else if ((cont.currentBike == 2))
                {
                    crank[1].localRotation = Quaternion.Euler(crank[1].localRotation.eulerAngles.x, crank[1].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z);
                }
                else if ((cont.currentBike == 3))
                {
                    crank[1].localRotation = Quaternion.Euler(crank[1].localRotation.eulerAngles.x, crank[1].localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(crank[1].localRotation.eulerAngles.z, 0, (0.036f * cancan.speed) * 60 * Time.deltaTime));
                }
            }
        }
        else
        {
            cancan.HEAD(def.head, (0.008f * cancan.speed));
            cancan.SPINE(def.spine, (0.008f * cancan.speed));
            cancan.PELVIS(def.pelvis, (0.008f * cancan.speed));
            // Return phase: the body goes to the def targets, and the trick ends when the free
            // foot's weight passes 0.3.
            can = 2;
            if (cont.standLeg == 1)
            {
                def.R_F(def.R_leg, (1 / Time.deltaTime));
                cancan.L_F(def.L_leg, 0.045f*cancan.speed);
                if (!(IK2.solvers.leftFoot.IKPositionWeight <= 0.3f)) trick = 0;
            }
            else
            {
                def.L_F(def.L_leg, (1 / Time.deltaTime));
                cancan.R_F(def.R_leg, 0.045f*cancan.speed);
                if (!(IK2.solvers.rightFoot.IKPositionWeight <= 0.3f)) trick = 0;
            }
        }

    }

    /// <summary>
    /// Turndown. Turns trick_model toward a fixed rotation, the fork toward about 178 degrees and
    /// crank 0 toward a set angle, all mirrored by stand leg, while turndown or its ad targets hold
    /// the body.
    /// </summary>
    public virtual void TurnDown()
    {
        if (last_trick == 0)cont.E.difEnergy = cont.E.difEnergy - turndown.energy;
        last_trick = 15;
        turndown.R_H(def.R_hand, (1 / Time.deltaTime), 3);
        turndown.L_H(def.L_hand, (1 / Time.deltaTime), 3);
        if (cont.standLeg == 1)
        {
            turndown.PELVIS(turndown.pelvis, 0.015f * turndown.speed);
            turndown.SPINE(turndown.spine,  0.008f * turndown.speed);
            turndown.HEAD(turndown.head, (0.008f * turndown.speed));
            turndown.R_F(turndown.R_leg, (1 / Time.deltaTime));
            turndown.L_F(turndown.L_leg, (1 / Time.deltaTime));
            // Slerp factor 0.002 * speed * 100 * deltaTime, 0.033 per frame at speed 10 and 60
            // frames per second.
            trick_model.transform.localRotation = Quaternion.Slerp(trick_model.transform.localRotation, Quaternion.Euler(305, 90, 186), 0.002f * turndown.speed * 100 * Time.deltaTime);
            // Fork z steps by 0.2 * speed * 100 * deltaTime degrees, 3.33 at speed 10 and 60
            // frames per second.
            fork.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(fork.localRotation.eulerAngles.z, 178,0.2f*turndown.speed*100*Time.deltaTime));
            if (cont.currentBike != 3) crank[0].localRotation = Quaternion.Slerp(crank[0].localRotation, Quaternion.Euler(-60, 180, 180), 0.002f * turndown.speed * 100 * Time.deltaTime);
            else if (cont.currentBike == 3) crank[0].localRotation = Quaternion.Slerp(crank[0].localRotation, Quaternion.Euler(0, 260, 270), 0.002f * turndown.speed * 100 * Time.deltaTime);
            // Ends once the fork is within a degree of 178, unless cont.jPositionTrick still
            // equals the trick code.
            if (fork.localRotation.eulerAngles.z > 177 && cont.jPositionTrick != trick) trick = 0;
        }
        else
        {
            turndown.PELVIS(turndown.ad[0], (0.015f * turndown.speed));
            turndown.SPINE(turndown.ad[1], (0.008f * turndown.speed));
            turndown.HEAD(turndown.ad[2], (0.008f * turndown.speed));
            turndown.R_F(turndown.ad[3], (1 / Time.deltaTime));
            turndown.L_F(turndown.ad[4], (1 / Time.deltaTime));
            trick_model.transform.localRotation = Quaternion.Slerp(trick_model.transform.localRotation, Quaternion.Euler(305, -90, -186), 0.002f * turndown.speed * 100 * Time.deltaTime);
            fork.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(fork.localRotation.eulerAngles.z, -178, 0.15f * turndown.speed * 100 * Time.deltaTime));
            if (cont.currentBike != 3) crank[0].localRotation = Quaternion.Euler(Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.x, 70, 0.25f * turndown.speed * 100 * Time.deltaTime), crank[0].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z);
            else if (cont.currentBike == 3) crank[0].localRotation = Quaternion.Slerp(crank[0].localRotation, Quaternion.Euler(0, 80, 90), 0.002f * turndown.speed * 100 * Time.deltaTime);
            if (fork.localRotation.eulerAngles.z < 183 && cont.jPositionTrick != trick) trick = 0;
        }
    }
    /// <summary>
    /// No-foot can-can in two phases tracked by can. First the feet and the model are posed until
    /// all limbs pass 0.3 with the request released; then def is cleared and the model returns,
    /// ending when all limbs pass 0.2. After code 14, TargetDefault keeps def.targetNames slots 0
    /// to 3.
    /// </summary>
    public virtual void NoFootCanCan()
    {
        if (last_trick == 0)
        {
            cont.E.difEnergy = cont.E.difEnergy - nfcancan.energy;
            // can is reset on the first frame as well as in NullB.
            can = 0;
        }
        last_trick = 14;
        nfcancan.R_H(nfcancan.R_hand, (1 / Time.deltaTime), 3);
        nfcancan.L_H(nfcancan.L_hand, (1 / Time.deltaTime), 3);
        fork.transform.localRotation = Quaternion.Slerp(fork.transform.localRotation, defFork, 10 * Time.deltaTime);
    

        if (can == 0)
        { 
            if (cont.standLeg == 1)
            {
                nfcancan.HEAD(nfcancan.head, 0.008f * nfcancan.speed); nfcancan.SPINE(nfcancan.spine, 0.008f * nfcancan.speed); nfcancan.PELVIS(nfcancan.pelvis, 0.008f * nfcancan.speed);
                nfcancan.R_F(nfcancan.R_leg, (0.008f * nfcancan.speed));
                nfcancan.L_F(nfcancan.L_leg, (0.008f * nfcancan.speed));
                // Slerp factor 0.001 * speed * 100 * deltaTime, about 0.017 per frame at speed 10
                // and 60 frames per second.
                trick_model.transform.localRotation = Quaternion.Slerp(trick_model.transform.localRotation, Quaternion.Euler(310, 255, 155), 0.001f * nfcancan.speed * 100 * Time.deltaTime);
            }
            else
            {
                nfcancan.HEAD(nfcancan.ad[0], 0.008f * nfcancan.speed); nfcancan.SPINE(nfcancan.ad[1], 0.008f * nfcancan.speed); nfcancan.PELVIS(nfcancan.ad[2], 0.008f * nfcancan.speed);
                nfcancan.R_F(nfcancan.ad[3], (0.008f * nfcancan.speed));
                nfcancan.L_F(nfcancan.ad[4], (0.008f * nfcancan.speed));
                trick_model.transform.localRotation = Quaternion.Slerp(trick_model.transform.localRotation, Quaternion.Euler(310, -255, -155), 0.001f * nfcancan.speed * 100 * Time.deltaTime);
            }
            if (CompleteTrick(0.3f) && cont.jPositionTrick != trick)
            {
                can = 1;
                // def is cleared so that def.play rebuilds the default pose in the return phase.
                def.nullB();
            }
        }
        else
        {
            trick_model.transform.localRotation = Quaternion.Lerp(trick_model.transform.localRotation, defTrick_model, 8 * Time.deltaTime);
            def.play(head_def, 1, 2);
            if (CompleteTrick(0.2f)) trick = 0;
        }
    }
    /// <summary>
    /// Nothing trick: plays the nothing pose, eases the bike parts home, and slides trick_model
    /// forward along local z at 0.45 per second; past 0.5 it sets cont.dead.death, for example
    /// after about 1.1 s if z starts at 0.
    /// </summary>
    public virtual void Nothing()
    {
        if (last_trick == 0)cont.E.difEnergy = cont.E.difEnergy - nothing.energy;
        last_trick = 12;
        nothing.play(true, (nothing.speed*0.004f), 2);
        fork.transform.localRotation = Quaternion.Slerp(fork.transform.localRotation, defFork, 10 * Time.deltaTime);
        motowhip.transform.localRotation = Quaternion.Slerp(motowhip.transform.localRotation, Quaternion.Euler(0, 0, 0), 2 * Time.deltaTime);
        trick_model.transform.localRotation = Quaternion.Slerp(trick_model.transform.localRotation, defTrick_model, 8 * Time.deltaTime);
        // Ends when all limbs pass 0.3 with the request released; TargetDefault then eases the
        // model back to defModelPos.
        if (CompleteTrick(0.3f) && cont.jPositionTrick != trick) trick = 0;
        trick_model.transform.localPosition = new Vector3(trick_model.transform.localPosition.x, trick_model.transform.localPosition.y, trick_model.transform.localPosition.z + 0.45f * Time.deltaTime);
        if (trick_model.transform.localPosition.z > 0.5f) cont.dead.death = true;
    }
    /// <summary>
    /// Unturn. Once the right hand weight passes 0.2, that hand bends in Goal mode toward
    /// unturn.ad[0]; the body, motowhip, fork and cranks follow stand-leg mirrored targets until
    /// all limbs pass 0.4 with the request released.
    /// </summary>
    public virtual void Unturn()
    {
        if (last_trick == 0)cont.E.difEnergy = cont.E.difEnergy - unturn.energy;
        last_trick = 11;
        if (!(def.IK.solvers.rightHand.IKPositionWeight <= 0.2f))
        {
            unturn.IK.solvers.rightHand.bendModifier = IKSolverLimb.BendModifier.Goal;
            unturn.IK.solvers.rightHand.bendGoal = unturn.ad[0];
        }
        if (CompleteTrick(0.4f) && cont.jPositionTrick != trick) trick = 0;
        if (cont.standLeg == 1)
        {
            unturn.R_F(unturn.R_leg, (1 / Time.deltaTime));
            unturn.L_F(unturn.L_leg, (0.18f * unturn.speed));
            unturn.R_H(unturn.R_hand, 2, 2);
            unturn.L_H(unturn.L_hand, (1 / Time.deltaTime), 2);
            unturn.HEAD(unturn.head, 0.004f * unturn.speed);
            unturn.SPINE(unturn.spine, 0.004f * unturn.speed);
            unturn.PELVIS(unturn.pelvis, 0.006f * unturn.speed);
            // motowhip slerps toward (0, -80, 95) by 0.2 * speed * deltaTime per frame.
            motowhip.transform.localRotation = Quaternion.Slerp(motowhip.transform.localRotation, Quaternion.Euler(0, -80, 95), 0.002f * unturn.speed * 100 * Time.deltaTime);
            fork.localRotation = Quaternion.Slerp(fork.transform.localRotation, Quaternion.Euler(fork.transform.localRotation.eulerAngles.x, 0, -20), 0.002f * unturn.speed * 100 * Time.deltaTime);
            if (cont.currentBike < 3 || cont.currentBike == 4)
            {
                // Bike codes 1, 2 and 4 turn crank 0 on x toward -10 degrees; crank 1 is set 180
                // degrees past it, and crank 2 is fixed at 324 on z.
                crank[0].localRotation = Quaternion.Euler(Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.x, -10, 0.036f * unturn.speed * 100 * Time.deltaTime), crank[0].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z);
                crank[1].localRotation = Quaternion.Euler(crank[1].localRotation.eulerAngles.x, crank[1].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.x + 180);
                crank[2].localRotation = Quaternion.Euler(crank[2].localRotation.eulerAngles.x, crank[2].localRotation.eulerAngles.y, 324);
            }
            else if (cont.currentBike == 3)
            {
                // Bike code 3 turns y instead, and crank 1 follows that y.
                crank[0].localRotation = Quaternion.Euler(crank[0].localRotation.eulerAngles.x, Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.y, -10, 0.036f * unturn.speed * 100 * Time.deltaTime), crank[0].localRotation.eulerAngles.z);
                crank[1].localRotation = Quaternion.Euler(crank[1].localRotation.eulerAngles.x, crank[1].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.y + 180);
                crank[2].localRotation = Quaternion.Euler(crank[2].localRotation.eulerAngles.x, crank[2].localRotation.eulerAngles.y, 324);
            }
        }
        else
        {
            unturn.R_F(unturn.ad[1], (0.016f * unturn.speed));
            unturn.L_F(unturn.ad[2], (1 / Time.deltaTime));
            unturn.R_H(unturn.ad[3], (1 / Time.deltaTime), 2);
            unturn.L_H(unturn.ad[4], 2, 2);
            unturn.HEAD(unturn.ad[5], 0.008f * unturn.speed);
            unturn.SPINE(unturn.ad[6], 0.008f * unturn.speed);
            unturn.PELVIS(unturn.ad[7], 0.01f * unturn.speed);
            motowhip.transform.localRotation = Quaternion.Slerp(motowhip.transform.localRotation, Quaternion.Euler(0, 80, -95), 0.002f * unturn.speed * 100 * Time.deltaTime);
            fork.localRotation = Quaternion.Slerp(fork.transform.localRotation, Quaternion.Euler(fork.transform.localRotation.eulerAngles.x, 0, 20), 0.002f * unturn.speed * 100 * Time.deltaTime);
            if (cont.currentBike < 3 || cont.currentBike == 4)
            {
                // On the stand leg 2 side crank 0 is not turned; crank 1 copies its current angle.
                crank[1].localRotation = Quaternion.Euler(crank[1].localRotation.eulerAngles.x, crank[1].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.x);
                crank[2].localRotation = Quaternion.Euler(crank[2].localRotation.eulerAngles.x, crank[2].localRotation.eulerAngles.y, 324);
            }
            else if (cont.currentBike == 3)
            {
                crank[1].localRotation = Quaternion.Euler(crank[1].localRotation.eulerAngles.x, crank[1].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.y);
                crank[2].localRotation = Quaternion.Euler(crank[2].localRotation.eulerAngles.x, crank[2].localRotation.eulerAngles.y, 324);
            }
        }
    }
    /// <summary>
    /// Tabletop. Both feet switch to Goal bending toward tabletop.ad targets, and the body,
    /// motowhip, fork and cranks follow targets mirrored by stand leg; the trick ends when
    /// motowhip's y angle nears its target. TargetDefault restores Target bending afterwards.
    /// </summary>
    public virtual void TableTop()
    {
        if (last_trick == 0) cont.E.difEnergy = cont.E.difEnergy - tabletop.energy;
        last_trick = 10;
        tabletop.IK.solvers.rightFoot.bendModifier = IKSolverLimb.BendModifier.Goal;
        tabletop.IK.solvers.leftFoot.bendModifier = IKSolverLimb.BendModifier.Goal;
        tabletop.R_F(tabletop.R_leg, (1 / Time.deltaTime));
        tabletop.L_F(tabletop.L_leg, (1 / Time.deltaTime));

        if (cont.standLeg == 1)
        {
            tabletop.IK.solvers.rightFoot.bendGoal = tabletop.ad[0];
            tabletop.IK.solvers.leftFoot.bendGoal = tabletop.ad[1];
            tabletop.R_H(tabletop.R_hand, (1 / Time.deltaTime), 2);
            tabletop.L_H(tabletop.L_hand, (1 / Time.deltaTime), 2);
            tabletop.HEAD(tabletop.head, 0.008f * tabletop.speed);
            tabletop.SPINE(tabletop.spine, 0.008f * tabletop.speed);
            tabletop.PELVIS(tabletop.pelvis, 0.008f * tabletop.speed);
            motowhip.transform.localRotation = Quaternion.Slerp(motowhip.transform.localRotation, Quaternion.Euler(0, 70, -25), 0.002f * tabletop.speed * 100 * Time.deltaTime);
            fork.localRotation = Quaternion.Slerp(fork.transform.localRotation, Quaternion.Euler(fork.transform.localRotation.eulerAngles.x, 0, -30), 0.002f * tabletop.speed * 100 * Time.deltaTime);
            // Crank 0 heads for -60 degrees on x for bike codes 1, 4 and 2, or 240 on y for code
            // 3; the other two cranks are set from it with offsets per bike.
            if (cont.currentBike == 1 || cont.currentBike == 4)
            {
                crank[0].localRotation = Quaternion.Euler(Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.x, -60, 0.036f * tabletop.speed * 100 * Time.deltaTime), crank[0].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z);
                crank[1].localRotation = Quaternion.Euler(crank[1].localRotation.eulerAngles.x, crank[1].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.x + 180);
                crank[2].localRotation = Quaternion.Euler(crank[2].localRotation.eulerAngles.x, crank[2].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.x - 90);
            }
            else if (cont.currentBike == 2)
            {
                crank[0].localRotation = Quaternion.Euler(Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.x, -60, 0.036f * tabletop.speed * 100 * Time.deltaTime), crank[0].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z);
                crank[1].localRotation = Quaternion.Euler(crank[1].localRotation.eulerAngles.x, crank[1].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.x + 90);
                crank[2].localRotation = Quaternion.Euler(crank[2].localRotation.eulerAngles.x, crank[2].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.x - 90);
            }
            else if (cont.currentBike == 3)
            {
                crank[0].localRotation = Quaternion.Euler(crank[0].localRotation.eulerAngles.x, Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.y, 240, 0.036f * tabletop.speed * 100 * Time.deltaTime), crank[0].localRotation.eulerAngles.z);
                crank[1].localRotation = Quaternion.Euler(crank[1].localRotation.eulerAngles.x, crank[1].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.y + 180);
                crank[2].localRotation = Quaternion.Euler(crank[2].localRotation.eulerAngles.x, crank[2].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.y - 0);
            }
            // The y target is 70, so passing 65 means within 5 degrees.
            if (motowhip.transform.localRotation.eulerAngles.y > 65 && cont.jPositionTrick != trick) trick = 0;
        }
        else
        {
            tabletop.IK.solvers.rightFoot.bendGoal = tabletop.ad[7];
            tabletop.IK.solvers.leftFoot.bendGoal = tabletop.ad[8];
            tabletop.R_H(tabletop.ad[2], (1 / Time.deltaTime), 2);
            tabletop.L_H(tabletop.ad[3], (1 / Time.deltaTime), 2);
            tabletop.HEAD(tabletop.ad[4], 0.008f * tabletop.speed);
            tabletop.SPINE(tabletop.ad[5], 0.008f * tabletop.speed);
            tabletop.PELVIS(tabletop.ad[6], 0.008f * tabletop.speed);
            motowhip.transform.localRotation = Quaternion.Slerp(motowhip.transform.localRotation, Quaternion.Euler(0, -70, 25), 0.002f * tabletop.speed * 100 * Time.deltaTime);
            fork.localRotation = Quaternion.Slerp(fork.transform.localRotation, Quaternion.Euler(fork.transform.localRotation.eulerAngles.x, 0, 30), 0.002f * tabletop.speed * 100 * Time.deltaTime);
            if (cont.currentBike == 1 || cont.currentBike == 4)
            {
                crank[0].localRotation = Quaternion.Euler(Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.x, 50, 0.036f * tabletop.speed * 100 * Time.deltaTime), crank[0].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z);
                crank[1].localRotation = Quaternion.Euler(crank[1].localRotation.eulerAngles.x, crank[1].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.x - 90);
                crank[2].localRotation = Quaternion.Euler(crank[2].localRotation.eulerAngles.x, crank[2].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.x);
            }
            else if (cont.currentBike == 2)
            {
                crank[0].localRotation = Quaternion.Euler(Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.x, 50, 0.036f * tabletop.speed * 100 * Time.deltaTime), crank[0].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z);
                crank[1].localRotation = Quaternion.Euler(crank[1].localRotation.eulerAngles.x, crank[1].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.x + 90 + 70);
                crank[2].localRotation = Quaternion.Euler(crank[2].localRotation.eulerAngles.x, crank[2].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.x - 90 + 70);
            }
            else if (cont.currentBike == 3)
            {
                crank[0].localRotation = Quaternion.Euler(crank[0].localRotation.eulerAngles.x, Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.y, 70, 0.036f * tabletop.speed * 100 * Time.deltaTime), crank[0].localRotation.eulerAngles.z);
                crank[1].localRotation = Quaternion.Euler(crank[1].localRotation.eulerAngles.x, crank[1].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.y + 180);
                crank[2].localRotation = Quaternion.Euler(crank[2].localRotation.eulerAngles.x, crank[2].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.y - 40);
            }
            if (motowhip.transform.localRotation.eulerAngles.y < 295 && cont.jPositionTrick != trick) trick = 0;
        }
    }
    /// <summary>
    /// Second superman variant: plays superman2 with hands held, charges superman2.energy on the
    /// first frame, and ends when all limbs pass 0.4 and cont.jPositionTrick is no longer 5, the
    /// requested code that CheckTrick maps to trick 50.
    /// </summary>
    public virtual void Superman2()
    {
        if (last_trick == 0)cont.E.difEnergy = cont.E.difEnergy - superman2.energy;
        last_trick = 4;
        superman2.L_H(superman2.L_hand, (1 / Time.deltaTime), 1);
        superman2.R_H(superman2.R_hand, (1 / Time.deltaTime), 1);
        superman2.play(true, 0.008f * superman2.speed, 1);
        if (CompleteTrick(0.4f) && cont.jPositionTrick != 5) trick = 0;
    }

    /// <summary>
    /// Nac-nac. Turns the fork toward 40 degrees and tilts trick_model, mirrored by stand leg,
    /// rotates crank 0 toward plus or minus 80, and swings the free foot out and back.
    /// </summary>
    public virtual void NacNac()
    {
        if (last_trick == 0)cont.E.difEnergy = cont.E.difEnergy - nacnac.energy;
        last_trick = 9;
        def.R_H(def.R_hand, (1 / Time.deltaTime), 1);
        def.L_H(def.L_hand, (1 / Time.deltaTime), 1);
        if (cont.standLeg == 2)
        {
            // Fork z steps by 2 * speed * deltaTime degrees, 0.33 at speed 10 and 60 frames per
            // second, toward 40 on this side and -40 on the other.
            fork.transform.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(fork.localRotation.eulerAngles.z, 40, 2 * nacnac.speed * Time.deltaTime));
            // The Slerp factor 0.00055 * speed has no deltaTime, so it is a fixed fraction per
            // frame, 0.0055 at speed 10.
            trick_model.transform.localRotation = Quaternion.Slerp(trick_model.transform.localRotation, Quaternion.Euler(290, -60, 0), 0.00055f * nacnac.speed);
            // Crank 0 steps 0.036 * speed degrees per frame toward -80; crank 1 is set from it for
            // bike codes 1 and 2.
            crank[0].localRotation = Quaternion.Euler(Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.x, -80, 0.036f * nacnac.speed), crank[0].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z);
            if (cont.currentBike == 1)
            {
                crank[1].localRotation = Quaternion.Euler(crank[1].localRotation.eulerAngles.x, crank[1].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.x - 100);
            }
            else if (cont.currentBike == 2)
            {
                crank[1].localRotation = Quaternion.Euler(crank[1].localRotation.eulerAngles.x, crank[1].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z);
            }
            nacnac.L_F(nacnac.L_leg, (1 / Time.deltaTime));
            nacnac.HEAD(nacnac.head, 0.008f * nacnac.speed); nacnac.SPINE(nacnac.spine, 0.008f * nacnac.speed); nacnac.PELVIS(nacnac.pelvis, 0.008f * nacnac.speed);
            // The free foot swings out to ad[0] until its weight reaches 0.5 or its target is
            // recorded in targetNames. After that it returns to the pedal.
            if (!(nacnac.IK.solvers.rightFoot.IKPositionWeight >= 0.5f) && nacnac.targetNames[2] != nacnac.R_leg.name) nacnac.R_F(nacnac.ad[0], 0.035f * nacnac.speed); else nacnac.R_F(nacnac.R_leg, (0.008f * nacnac.speed));
        }
        else
        {
            fork.transform.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(fork.localRotation.eulerAngles.z, -40, 2 * nacnac.speed * Time.deltaTime));
            trick_model.transform.localRotation = Quaternion.Slerp(trick_model.transform.localRotation, Quaternion.Euler(290, 60, 0), 0.00055f * nacnac.speed);
            crank[0].localRotation = Quaternion.Euler(Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.x, 80, 0.036f * nacnac.speed), crank[0].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z);
            if (cont.currentBike == 1)
            {
                crank[2].localRotation = Quaternion.Euler(crank[2].localRotation.eulerAngles.x, crank[2].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.x - 100);
            }
            else if (cont.currentBike == 2)
            {
                crank[2].localRotation = Quaternion.Euler(crank[2].localRotation.eulerAngles.x, crank[2].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z + 180);
            }
            nacnac.R_F(def.R_leg, (1 / Time.deltaTime));
            nacnac.HEAD(nacnac.head, 0.008f * nacnac.speed); nacnac.SPINE(nacnac.spine, 0.008f * nacnac.speed); nacnac.PELVIS(nacnac.pelvis, 0.008f * nacnac.speed);
            // The mirrored swing uses ad[1] going out and ad[2] coming back, tested by name in
            // targetNames slot 3.
            if (!(nacnac.IK.solvers.leftFoot.IKPositionWeight >= 0.5f) && nacnac.targetNames[3] != nacnac.ad[2].name) nacnac.L_F(nacnac.ad[1], 0.035f * nacnac.speed); else nacnac.L_F(nacnac.ad[2], (0.008f * nacnac.speed));
        }
    }

    /// <summary>
    /// Cliffhanger in three phases. It reaches with hands on def until the right foot passes 0.1
    /// (cliff), holds the pose until all limbs pass 0.3 with the request released (backClif), then
    /// brings the hands back and, once the right hand weight reaches 0.25, the feet, ending when
    /// all limbs pass 0.3.
    /// </summary>
    public virtual void CliffHanger()
    {
        // First frame: charges the cost and starts the reach phase with a cleared pose set.
        if (last_trick == 0)
        {
            cont.E.difEnergy = cont.E.difEnergy - cliffhanger.energy;
            cliff = false;
            cliffhanger.nullB();
        }
        last_trick = 8;
        cliffhanger.HEAD(cliffhanger.head, 0.008f * cliffhanger.speed);
        fork.transform.localRotation = Quaternion.Slerp(fork.transform.localRotation, defFork, 10 * Time.deltaTime);
        motowhip.transform.localRotation = Quaternion.Slerp(motowhip.transform.localRotation, Quaternion.Euler(0, 0, 0), 2 * Time.deltaTime);
        trick_model.transform.localRotation = Quaternion.Slerp(trick_model.transform.localRotation, defTrick_model, 8 * Time.deltaTime);
        // Read as !cliff || (jPositionTrick != trick && backClif): the first branch serves both
        // the reach and the return phases, told apart by backClif.
        if (!cliff || cont.jPositionTrick != trick && backClif == true)
        {
            cliffhanger.PELVIS(cliffhanger.ad[0], 0.012f * cliffhanger.speed);
            cliffhanger.SPINE(cliffhanger.ad[1], 0 * cliffhanger.speed);
            if (backClif == true)
            {
                cliffhanger.R_H(def.R_hand, 0.06f * cliffhanger.speed, 2);
                cliffhanger.L_H(def.L_hand, 0.06f * cliffhanger.speed, 2);               
                if (cliffhanger.IK.solvers.rightHand.IKPositionWeight < 0.25f)
                {
                    cliffhanger.R_F(cliffhanger.R_leg, (0.008f * cliffhanger.speed));
                    cliffhanger.L_F(cliffhanger.L_leg, (0.008f * cliffhanger.speed));
                }
                else
                {
                    cliffhanger.R_F(def.R_leg, 4);
                    cliffhanger.L_F(def.L_leg, 4);
                    if (CompleteTrick(0.3f)) trick = 0;
                }
            }
            else
            {
                cliffhanger.R_H(def.R_hand, 1, 2);
                cliffhanger.L_H(def.L_hand, 1, 2);
                cliffhanger.R_F(cliffhanger.R_leg, (0.008f * cliffhanger.speed));
                cliffhanger.L_F(cliffhanger.L_leg, (0.008f * cliffhanger.speed));
                // Ends the reach phase.
                if (!(cliffhanger.IK.solvers.rightFoot.IKPositionWeight <= 0.1f) && cliff != true) cliff = true;
            }
        }
        else if (cliff == true)
        {
            cliffhanger.PELVIS(cliffhanger.pelvis, 0.008f * cliffhanger.speed);
            cliffhanger.SPINE(cliffhanger.spine, 0.1f * cliffhanger.speed);
            cliffhanger.R_F(cliffhanger.R_leg, (1 / Time.deltaTime));
            cliffhanger.L_F(cliffhanger.L_leg, (1 / Time.deltaTime));
            cliffhanger.R_H(cliffhanger.R_hand, 0.015f * cliffhanger.speed, 2);
            cliffhanger.L_H(cliffhanger.L_hand, 0.015f * cliffhanger.speed, 2);
            // backClif is cleared only by NullB, so the return phase lasts until TargetDefault
            // runs.
            if (CompleteTrick(0.3f) && cont.jPositionTrick != trick) backClif = true;
        }
    }

    /// <summary>
    /// X-up in two phases kept in barDef. It turns the fork toward -160 or 160 by stand leg at 11 *
    /// speed degrees per second while xup poses the body, then plays def and turns the fork back to
    /// 0, ending when the Euler z is under 10.
    /// </summary>
    public virtual void XUp()
    {
        if (!barDef)
        {
            if (last_trick == 0)cont.E.difEnergy = cont.E.difEnergy - xup.energy;
            last_trick = 7;
            motowhip.transform.localRotation = Quaternion.Slerp(motowhip.transform.localRotation, Quaternion.Euler(0, 0, 0), 2 * Time.deltaTime);
            trick_model.transform.localRotation = Quaternion.Slerp(trick_model.transform.localRotation, defTrick_model, 8 * Time.deltaTime);
            if (cont.standLeg == 1)
            {
                fork.transform.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(fork.localRotation.eulerAngles.z, -160, 11 * xup.speed * Time.deltaTime));
            }
            else
            {
                fork.transform.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(fork.localRotation.eulerAngles.z, 160, 11 * xup.speed * Time.deltaTime));
            }
            // DeltaAngle maps the 0 to 360 Euler value into -180 to 180, so z of 200 gives -160,
            // an absolute value of 160. Past 155 with the request released, trick is set to 0.
            if (Mathf.Abs(Mathf.RoundToInt(Mathf.DeltaAngle(0, fork.transform.localRotation.eulerAngles.z))) > 155 && cont.jPositionTrick != trick) trick = 0;
            def.R_F(def.R_leg, (1 / Time.deltaTime));
            def.L_F(def.L_leg, (1 / Time.deltaTime));
            def.R_H(def.R_hand, 1 / Time.deltaTime, 3);
            def.L_H(def.L_hand, 1 / Time.deltaTime, 3);
            xup.PELVIS(xup.pelvis, 0.018f * xup.speed);
            xup.SPINE(xup.spine, 0.018f * xup.speed);
            xup.HEAD(xup.head, 0.018f * xup.speed);
            // Past 150 with the request no longer code 1, the return phase begins.
            if (Mathf.Abs(Mathf.DeltaAngle(0, fork.transform.localRotation.eulerAngles.z)) > 150 && cont.jPositionTrick != 1) barDef = true;
        }
        else
        {
            def.play(head_def, 2, 2);
            fork.transform.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(fork.localRotation.eulerAngles.z, 0, 11 * xup.speed * Time.deltaTime));
            if (Mathf.Abs(fork.transform.localRotation.eulerAngles.z) < 10)
            {
                trick = 0;
                barDef = false;
            }
        }
    }

    /// <summary>
    /// X-down: XUp with the fork turned the other way. It shares the xup pose set, cost and
    /// last_trick 7, and checks for request code 101.
    /// </summary>
    public virtual void XDown()
    {
        if (!barDef)
        {
            if (last_trick == 0)cont.E.difEnergy = cont.E.difEnergy - xup.energy;
            last_trick = 7;
            motowhip.transform.localRotation = Quaternion.Slerp(motowhip.transform.localRotation, Quaternion.Euler(0, 0, 0), 2 * Time.deltaTime);
            trick_model.transform.localRotation = Quaternion.Slerp(trick_model.transform.localRotation, defTrick_model, 8 * Time.deltaTime);
            if (cont.standLeg == 1)
            {
                fork.transform.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(fork.localRotation.eulerAngles.z, 160, 11 * xup.speed * Time.deltaTime));
            }
            else
            {
                fork.transform.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(fork.localRotation.eulerAngles.z, -160, 11 * xup.speed * Time.deltaTime));
            }
            if (Mathf.Abs(Mathf.RoundToInt(Mathf.DeltaAngle(0, fork.transform.localRotation.eulerAngles.z))) > 155 && cont.jPositionTrick != trick) trick = 0;
            def.R_F(def.R_leg, (1 / Time.deltaTime));
            def.L_F(def.L_leg, (1 / Time.deltaTime));
            def.R_H(def.R_hand, 1 / Time.deltaTime, 3);
            def.L_H(def.L_hand, 1 / Time.deltaTime, 3);
            xup.PELVIS(xup.pelvis, 0.018f * xup.speed);
            xup.SPINE(xup.spine, 0.018f * xup.speed);
            xup.HEAD(xup.head, 0.018f * xup.speed);
            if (Mathf.Abs(Mathf.DeltaAngle(0, fork.transform.localRotation.eulerAngles.z)) > 150 && cont.jPositionTrick != 101) barDef = true;
        }
        else
        {
            def.play(head_def, 2, 2);
            fork.transform.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(fork.localRotation.eulerAngles.z, 0, 11 * xup.speed * Time.deltaTime));
            if (Mathf.Abs(fork.transform.localRotation.eulerAngles.z) < 10)
            {
                trick = 0;
                barDef = false;
            }
        }
    }

    /// <summary>
    /// Toboggan. Holds one hand on def and reaches the other to tobogann's hand target, turns the
    /// fork and crank 0 by stand leg and bike code, and ends when all limbs pass 0.3 and the
    /// request is no longer 6, the code CheckTrick maps to trick 60.
    /// </summary>
    public virtual void Tobogann()
    {       
        if (last_trick == 0)cont.E.difEnergy = cont.E.difEnergy - tobogann.energy;
        last_trick = 5;
        def.R_F(def.R_leg, 1); 
        def.L_F(def.L_leg, 1);
        tobogann.SPINE(tobogann.spine, 0.008f * tobogann.speed);
        tobogann.HEAD(tobogann.head, 0.008f * tobogann.speed);
        tobogann.PELVIS(tobogann.pelvis, 0.008f * tobogann.speed);
        // Slerp factor 0.0005 * speed per frame, tilting x toward 290 while keeping the default y
        // and z.
        trick_model.transform.localRotation = Quaternion.Slerp(trick_model.transform.localRotation, Quaternion.Euler(290, defTrick_model.eulerAngles.y, defTrick_model.eulerAngles.z), 0.0005f * tobogann.speed);
        if (CompleteTrick(0.3f) && cont.jPositionTrick != 6) trick = 0;
        if (cont.standLeg == 1)
        {
            tobogann.L_H(def.L_hand, (1 / Time.deltaTime),2);
            tobogann.R_H(tobogann.R_hand, 0.012f * tobogann.speed,2);
            // Once the reaching hand passes 0.3, its weight is pushed to 1 at 20 per second.
            if (IK2.solvers.rightHand.IKPositionWeight > 0.3f) IK2.solvers.rightHand.IKPositionWeight = Mathf.MoveTowards(IK2.solvers.rightHand.IKPositionWeight, 1, 20 * Time.deltaTime);
            // Fork z steps by 3.5 * speed * deltaTime degrees toward -55, or toward 75 on the
            // other side.
            fork.transform.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(fork.localRotation.eulerAngles.z, -55, 3.5f * tobogann.speed * Time.deltaTime));
            // Crank 0 steps 0.016 * speed degrees per frame, toward 45 degrees past its default x,
            // or toward default x plus 135 on the y axis for bike code 3.
            if (cont.currentBike == 1 || cont.currentBike == 4 || cont.currentBike == 7) crank[0].localRotation = Quaternion.Euler(Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.x, defCrank.eulerAngles.x + 45, 0.016f * tobogann.speed), crank[0].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z);
            else if (cont.currentBike == 2) crank[0].localRotation = Quaternion.Euler(Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.x, defCrank.eulerAngles.x + 45, 0.016f * tobogann.speed), crank[0].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z);
            else if (cont.currentBike == 3) crank[0].localRotation = Quaternion.Euler(crank[0].localRotation.eulerAngles.x, Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.y, defCrank.eulerAngles.x + 135, 0.016f * tobogann.speed), crank[0].localRotation.eulerAngles.z);
        }
        else
        {
            tobogann.R_H(def.R_hand, (1 / Time.deltaTime),2);
            tobogann.L_H(tobogann.L_hand, 0.012f * tobogann.speed,2);
            if (IK2.solvers.leftHand.IKPositionWeight > 0.3f) IK2.solvers.leftHand.IKPositionWeight = Mathf.MoveTowards(IK2.solvers.leftHand.IKPositionWeight, 1, 20 * Time.deltaTime);
            fork.transform.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(fork.localRotation.eulerAngles.z, 75, 3.5f * tobogann.speed * Time.deltaTime));
            if (cont.currentBike == 1 || cont.currentBike == 4) crank[0].localRotation = Quaternion.Euler(Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.x, 315, 0.016f * tobogann.speed), crank[0].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z);
            else if (cont.currentBike == 2) crank[0].localRotation = Quaternion.Euler(Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.x, 315, 0.016f * tobogann.speed), crank[0].localRotation.eulerAngles.y, crank[0].localRotation.eulerAngles.z);
            else if (cont.currentBike == 3) crank[0].localRotation = Quaternion.Euler(crank[0].localRotation.eulerAngles.x, Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.y, 315, 0.016f * tobogann.speed), crank[0].localRotation.eulerAngles.z);
        }
    }
    /// <summary>
    /// Tuck no-hander: hands and body follow tuck_no_hand, trick_model pitches toward 230 degrees
    /// except on bike code 5, crank 0 swings toward 215 or 35 by stand leg, and the trick ends when
    /// all limbs pass 0.2 with the request released.
    /// </summary>
    public virtual void tuckNoHand()
    {
        if (last_trick == 0)cont.E.difEnergy = cont.E.difEnergy - tuck_no_hand.energy;
        last_trick = 6;
        fork.transform.localRotation = Quaternion.Slerp(fork.transform.localRotation, defFork, 8 * Time.deltaTime);
        motowhip.transform.localRotation = Quaternion.Slerp(motowhip.transform.localRotation, Quaternion.Euler(0, 0, 0), 8 * Time.deltaTime);
        def.R_F(def.R_leg, 1);
        def.L_F(def.L_leg, 1);
        tuck_no_hand.HEAD(tuck_no_hand.head, 0.008f * tuck_no_hand.speed); tuck_no_hand.SPINE(tuck_no_hand.spine, 0.008f * tuck_no_hand.speed); tuck_no_hand.PELVIS(tuck_no_hand.pelvis, 0.008f * tuck_no_hand.speed);
        tuck_no_hand.R_H(tuck_no_hand.R_hand, 0.008f * tuck_no_hand.speed, 2);
        tuck_no_hand.L_H(tuck_no_hand.L_hand, 0.008f * tuck_no_hand.speed, 2);
        // Slerp factor 0.2 * speed * deltaTime, 0.033 at speed 10 and 60 frames per second.
        if (cont.currentBike != 5) trick_model.transform.localRotation = Quaternion.Slerp(trick_model.transform.localRotation, Quaternion.Euler(230, 0, 0), 0.2f * tuck_no_hand.speed * Time.deltaTime);
        if (CompleteTrick(0.2f) && cont.jPositionTrick != trick) trick = 0;
        if (cont.standLeg == 1)
        {
            if (cont.currentBike != 3) crank[0].localRotation = Quaternion.Lerp(crank[0].localRotation, Quaternion.Euler(215, 0, 0), 0.2f * tuck_no_hand.speed * Time.deltaTime);
        }
        else
        {
            if (cont.currentBike != 3) crank[0].localRotation = Quaternion.Lerp(crank[0].localRotation, Quaternion.Euler(35, 0, 0), 0.2f * tuck_no_hand.speed * Time.deltaTime);
            else if (cont.currentBike == 3)
            {
                crank[0].localRotation = Quaternion.Euler(crank[0].localRotation.eulerAngles.x, Mathf.MoveTowardsAngle(crank[0].localRotation.eulerAngles.y, defCrank.y + 35, 0.016f * tuck_no_hand.speed), crank[0].localRotation.eulerAngles.z);
            }
        }
    }
    /// <summary>
    /// No-hander: the feet stay on def, the bike parts ease home, and hands and body follow no_hand
    /// until all limbs pass 0.1 with the request released. After code 1, TargetDefault clears
    /// def.targetNames slots 0 and 1 but keeps 2 and 3.
    /// </summary>
    public virtual void noHands(int num)
    {
        if (last_trick == 0)cont.E.difEnergy = cont.E.difEnergy - no_hand.energy;
        last_trick = 1;
        def.R_F(def.R_leg, 1 / Time.deltaTime);
        def.L_F(def.L_leg, 1 / Time.deltaTime);
        fork.transform.localRotation = Quaternion.Lerp(fork.transform.localRotation, defFork, 8 * Time.deltaTime);
        motowhip.transform.localRotation = Quaternion.Lerp(motowhip.transform.localRotation, Quaternion.Euler(0, 0, 0), 8 * Time.deltaTime);
        trick_model.transform.localRotation = Quaternion.Lerp(trick_model.transform.localRotation, defTrick_model, 8 * Time.deltaTime);
        if (CompleteTrick(0.1f) && cont.jPositionTrick != trick) trick = 0;
        no_hand.R_H(no_hand.R_hand, 0.008f * no_hand.speed, 2);
        no_hand.L_H(no_hand.L_hand, 0.008f * no_hand.speed, 2);
        no_hand.PELVIS(no_hand.pelvis, 0.008f * no_hand.speed);
        no_hand.SPINE(no_hand.spine, 0.008f * no_hand.speed);
        no_hand.HEAD(no_hand.head, 0.008f * no_hand.speed);
    }
    /// <summary>
    /// Three superman variants selected by type; Update's dispatch passes only 2. The cost is
    /// charged while last_trick is 0, and each variant writes its own last_trick: 4, 41 or 12.
    /// </summary>
    public virtual void Superman(int type)
    {
        if (last_trick == 0)cont.E.difEnergy = cont.E.difEnergy - superman.energy;
        // A Lerp factor of 0.1 per frame, with no deltaTime.
        fork.transform.localRotation = Quaternion.Lerp(fork.transform.localRotation, defFork, 0.1f);
        if (type == 1)//superman
        {
            last_trick = 4;
            def.L_H(def.L_hand, (1 / Time.deltaTime), 2);
            def.R_H(def.R_hand, (1 / Time.deltaTime), 2);
            superman.HEAD(superman.head, 0.008f * superman.speed);
            superman.PELVIS(superman.pelvis, 0.008f * superman.speed); superman.SPINE(superman.spine, 0.010f * superman.speed);
            superman.L_F(superman.L_leg, 0.030f * superman.speed);
            superman.R_F(superman.R_leg, 0.030f * superman.speed);
            // Pitches toward 210 degrees at 0.17 * speed * deltaTime and slides the model toward
            // (-0.05, 0.57, 0.9).
            trick_model.transform.localRotation = Quaternion.Slerp(trick_model.transform.localRotation, Quaternion.Euler(210, 0, 0), 0.17f * superman.speed * Time.deltaTime);
            trick_model.localPosition = Vector3.Lerp(trick_model.localPosition, new Vector3(-0.05f, 0.57f, 0.9f), 0.2f * superman.speed * Time.deltaTime);
            if (CompleteTrick(0.4f) && cont.jPositionTrick != 5) trick = 0;
            if (!(IK2.solvers.rightHand.IKPositionWeight <= 0.3f))
                IK2.solvers.rightHand.IKPositionWeight = Mathf.MoveTowards(IK2.solvers.rightHand.IKPositionWeight, 1, 20 * Time.deltaTime);
            if (!(IK2.solvers.leftHand.IKPositionWeight <= 0.3f))
                IK2.solvers.leftHand.IKPositionWeight = Mathf.MoveTowards(IK2.solvers.leftHand.IKPositionWeight, 1, 20 * Time.deltaTime);
        }
        else if (type == 2)
        {
            // Phase 0 holds a one-handed superman: the hand on the stand-leg side stays on def,
            // and the other reaches to tobogann's hand target, with its weight pushed to 1 at 10
            // per second above 0.35.
            if (sprman == 0)
            {
                last_trick = 41;
                // All limbs past 0.4 with request 5 released start the return and clear def, so
                // that it is rebuilt from the def calls below.
                if (CompleteTrick(0.4f) && cont.jPositionTrick != 5) { sprman = 1; def.nullB(); }
                if (cont.standLeg == 1)
                {
                    def.L_H(def.L_hand, (1 / Time.deltaTime), 2);
                    superman.R_H(tobogann.R_hand, 2,2);
                    if (!(IK2.solvers.rightHand.IKPositionWeight <= 0.35f))
                        IK2.solvers.rightHand.IKPositionWeight = Mathf.MoveTowards(IK2.solvers.rightHand.IKPositionWeight, 1, 10 * Time.deltaTime);
                }

                else
                {
                    def.R_H(def.R_hand, (1 / Time.deltaTime), 2);
                    superman.L_H(tobogann.L_hand, 2,2);
                    if (!(IK2.solvers.leftHand.IKPositionWeight <= 0.35f))
                        IK2.solvers.leftHand.IKPositionWeight = Mathf.MoveTowards(IK2.solvers.leftHand.IKPositionWeight, 1, 10 * Time.deltaTime);
                }
                superman.HEAD(superman.head, 0.01f * superman.speed);
                superman.PELVIS(superman.ad[0], (0.012f * superman.speed)); superman.SPINE(superman.ad[1], (0.01f * superman.speed));
                superman.L_F(superman.L_leg, 0.03f * superman.speed);
                superman.R_F(superman.R_leg, 0.03f * superman.speed);
                trick_model.transform.localRotation = Quaternion.Slerp(trick_model.transform.localRotation, Quaternion.Euler(240, 0, 0), 0.0025f * superman.speed);
            }
            else
            {
                // Return: def targets at low rates, limbs above their thresholds pushed to 1 and
                // the model slerped back; it ends when all limbs pass 0.2.
                def.L_H(def.L_hand, 2, 2);
                def.R_H(def.R_hand, 2, 2);
                def.HEAD(def.head, 0.5f); def.PELVIS(def.pelvis, 0.5f); def.SPINE(def.spine, 0.5f);
                def.L_F(def.L_leg, 0.8f);
                def.R_F(def.R_leg, 0.8f);
                if (!(IK2.solvers.rightHand.IKPositionWeight <= 0.35f)) IK2.solvers.rightHand.IKPositionWeight = Mathf.MoveTowards(IK2.solvers.rightHand.IKPositionWeight, 1, 20 * Time.deltaTime);
                if (!(IK2.solvers.leftHand.IKPositionWeight <= 0.35f)) IK2.solvers.leftHand.IKPositionWeight = Mathf.MoveTowards(IK2.solvers.leftHand.IKPositionWeight, 1, 20 * Time.deltaTime);
                if (!(IK2.solvers.rightFoot.IKPositionWeight <= 0.25f)) IK2.solvers.rightFoot.IKPositionWeight = Mathf.MoveTowards(IK2.solvers.rightFoot.IKPositionWeight, 1, 20 * Time.deltaTime);
                if (!(IK2.solvers.leftFoot.IKPositionWeight <= 0.25f)) IK2.solvers.leftFoot.IKPositionWeight = Mathf.MoveTowards(IK2.solvers.leftFoot.IKPositionWeight, 1, 20 * Time.deltaTime);
                trick_model.transform.localRotation = Quaternion.Slerp(trick_model.transform.localRotation, defTrick_model, 0.002f * superman.speed);
                if (CompleteTrick(0.2f)) trick = 0;
            }
        }
        else if (type == 3)//cananbol
        {
            // Poses with cananboll targets through the superman set and slides the model toward z
            // 0.9, keeping its current y because defTrickModel is trick_model.
            last_trick = 12;
            superman.L_H(cananboll.L_hand, 0.01f * superman.speed,2);
            superman.R_H(tobogann.R_hand, (0.01f * superman.speed), 2);
            superman.HEAD(cananboll.head, 0.02f * superman.speed);
            superman.PELVIS(cananboll.pelvis, (0.01f * superman.speed)); superman.SPINE(cananboll.spine, 0.012f * superman.speed);
            superman.L_F(cananboll.L_leg, 0.01f * superman.speed);
            superman.R_F(cananboll.R_leg, 0.01f * superman.speed);
            if (CompleteTrick(0.3f) && cont.jPositionTrick != 5) trick = 0;
            if (!(IK2.solvers.rightHand.IKPositionWeight <= 0.2f))
                IK2.solvers.rightHand.IKPositionWeight = Mathf.MoveTowards(IK2.solvers.rightHand.IKPositionWeight, 1, 20 * Time.deltaTime);
            if (!(IK2.solvers.leftHand.IKPositionWeight <= 0.2f))
                IK2.solvers.leftHand.IKPositionWeight = Mathf.MoveTowards(IK2.solvers.leftHand.IKPositionWeight, 1, 20 * Time.deltaTime);
            trick_model.localPosition = Vector3.Lerp(trick_model.localPosition, new Vector3(-0.05f, defTrickModel.localPosition.y, 0.9f), 0.1f * superman.speed*Time.deltaTime);
        }
    }
    /// <summary>
    /// Barspin for trick 5, with the fork counting down from 359, and trick 51, counting up from 0.
    /// The fork turns at 5 * barspinSpeed degrees per second, hand targets and the barspinSpeed
    /// target change by fork band, and barspin.energy is charged when the turn completes.
    /// </summary>
    public virtual void Barspin()
    {
        // Pelvis, spine and head follow barspin at rates scaled by the current barspinSpeed.
        barspin.PELVIS(barspin.pelvis, 0.008f * barspinSpeed);
        barspin.SPINE(barspin.spine, 0.008f * barspinSpeed);
        def.R_F(def.R_leg, 1); def.L_F(def.L_leg, 1);
        barspin.HEAD(barspin.head, 0.004f * barspinSpeed);
        motowhip.transform.localRotation = Quaternion.Slerp(motowhip.transform.localRotation, Quaternion.Euler(0, 0, 0), 8 * Time.deltaTime);
        trick_model.transform.localRotation = Quaternion.Slerp(trick_model.transform.localRotation, defTrick_model, 8 * Time.deltaTime);
        if (trick == 5)
        {
            // On a fresh start (last_trick 0) the fork jumps to 359, and a switch from the other
            // direction also resets angleBar.
            if (typeBar == 1 && last_trick == 0)
            {
                angleBar = 0;
                typeBar = 0;
                fork.transform.localRotation = Quaternion.Euler(fork.transform.localRotation.eulerAngles.x, fork.transform.localRotation.eulerAngles.y, 359);
            }
            else if (last_trick == 0)
            {
                fork.transform.localRotation = Quaternion.Euler(fork.transform.localRotation.eulerAngles.x, fork.transform.localRotation.eulerAngles.y, 359);
            }
            barspin.IK.solvers.leftHand.bendGoal = barspin.ad[1];
            barspin.IK.solvers.rightHand.bendGoal = barspin.ad[2];
            // Turns down until z reaches 25; at barspinSpeed 40 and 60 frames per second that is
            // 3.33 degrees a frame.
            if (fork.transform.localRotation.eulerAngles.z > 25) fork.transform.localRotation = Quaternion.Euler(fork.transform.localRotation.eulerAngles.x, fork.transform.localRotation.eulerAngles.y, fork.transform.localRotation.eulerAngles.z - (5 * barspinSpeed * Time.deltaTime));
            else {
                trick = 0;
                // The cost is charged at the end of the spin; TargetDefault may then cancel a
                // chain if too little energy is left.
                cont.E.difEnergy = cont.E.difEnergy - barspin.energy;
            }
            // Adds the same step to angleBar, so a full spin from 359 to 25 adds about 334.
            angleBar += Mathf.Abs((5 * barspinSpeed * Time.deltaTime));
            // Band above about 325: the right hand goes to barspin's hand target at 0.001 *
            // barspinSpeed, the left is held on def, and def.targetNames slots 0 and 1 are set to
            // "0", which TargetDefault keeps after code 3.
            if (fork.transform.localRotation.eulerAngles.z > 325 + defFork.z)
            {
                barspin.R_H(barspin.R_hand, 0.001f * barspinSpeed, 2);
                def.L_H(def.L_hand, 1 / Time.deltaTime, 4);
                def.targetNames[0] = "0";
                def.targetNames[1] = "0";
                // Step 15 * (speed / 100) * 60 * deltaTime, 6 per frame at speed 40 and 60 frames
                // per second, truncated by the int cast.
                barspinSpeed = (int)Mathf.MoveTowards(barspinSpeed, barspin.speed, 15 * (barspin.speed / 100) * 60 * Time.deltaTime);
            }
            else if (fork.transform.localRotation.eulerAngles.z > 210 + defFork.z)
            {
                barspin.R_H(barspin.ad[0], (0.002f * barspinSpeed), 2);
                barspin.L_H(barspin.L_hand, 0.006f * barspinSpeed, 4);
                barspinSpeed = (int)Mathf.MoveTowards(barspinSpeed, barspin.speed, 15 * (barspin.speed / 100) * 60 * Time.deltaTime);
            }
            else if (fork.transform.localRotation.eulerAngles.z > 90 + defFork.z)
            {
                barspin.R_H(barspin.R_hand, 0.005f * barspinSpeed, 4);
                barspin.L_H(barspin.L_hand, 0.006f * barspinSpeed, 4);
                // The middle band heads toward 100, then the last band toward 80 while def takes
                // the hands back.
                barspinSpeed = (int)Mathf.MoveTowards(barspinSpeed, 100, (barspin.speed / 40) * 60 * Time.deltaTime);
            }
            else
            {
                def.L_H(def.L_hand, 0.01f * barspinSpeed, 4);
                def.R_H(def.R_hand, 0.02f * barspinSpeed, 4);
                barspinSpeed = (int)Mathf.MoveTowards(barspinSpeed, 80, (barspin.speed / 30) * 60 * Time.deltaTime);
            }
        }
        else
        {
            // Mirror: a fresh start flips typeBar to 1 and resets angleBar, and the fork starts at
            // 0 and counts up to 335.
            if (typeBar == 0 && last_trick == 0)
            {
                angleBar = 0;
                typeBar = 1;
                fork.transform.localRotation = Quaternion.Euler(fork.transform.localRotation.eulerAngles.x, fork.transform.localRotation.eulerAngles.y, 0);
            }
            else if (last_trick == 0)
            {
                fork.transform.localRotation = Quaternion.Euler(fork.transform.localRotation.eulerAngles.x, fork.transform.localRotation.eulerAngles.y, 0);
            }
            opobarspin.IK.solvers.leftHand.bendGoal = barspin.ad[1];
            opobarspin.IK.solvers.rightHand.bendGoal = barspin.ad[2];
            if (fork.transform.localRotation.eulerAngles.z < 335) fork.transform.localRotation = Quaternion.Euler(fork.transform.localRotation.eulerAngles.x, fork.transform.localRotation.eulerAngles.y, fork.transform.localRotation.eulerAngles.z + (5 * barspinSpeed * Time.deltaTime));
            else
            {
                trick = 0;
                cont.E.difEnergy = cont.E.difEnergy - barspin.energy;
            }
            angleBar += Mathf.Abs((5 * barspinSpeed * Time.deltaTime));
            // Bands at 35, 150 and 270 mirror the ones above, with the left hand leaving first.
            if (fork.transform.localRotation.eulerAngles.z < 35)
            {
                opobarspin.L_H(opobarspin.L_hand, 0.001f * barspinSpeed, 2);
                def.R_H(def.R_hand, 1 / Time.deltaTime, 4);
                barspinSpeed = (int)Mathf.MoveTowards(barspinSpeed, opobarspin.speed, 15 * (opobarspin.speed / 100) * 60 * Time.deltaTime);
            }
            else if (fork.transform.localRotation.eulerAngles.z < 150)
            {
                opobarspin.L_H(opobarspin.ad[0], (0.001f * barspinSpeed), 2);
                opobarspin.R_H(opobarspin.R_hand, 0.003f * barspinSpeed, 4);
                barspinSpeed = (int)Mathf.MoveTowards(barspinSpeed, opobarspin.speed, 15 * (opobarspin.speed / 100) * 60 * Time.deltaTime);
            }
            else if (fork.transform.localRotation.eulerAngles.z < 270)
            {
                opobarspin.L_H(opobarspin.L_hand, 0.005f * barspinSpeed, 2);
                opobarspin.R_H(opobarspin.R_hand, 0.003f * barspinSpeed, 4);
                barspinSpeed = (int)Mathf.MoveTowards(barspinSpeed, 100, (opobarspin.speed / 40) * 60 * Time.deltaTime);
            }
            else
            {
                def.R_H(def.R_hand, 0.01f * barspinSpeed, 4);
                def.L_H(def.L_hand, 0.02f * barspinSpeed, 4);
                barspinSpeed = (int)Mathf.MoveTowards(barspinSpeed, 80, (opobarspin.speed / 30) * 60 * Time.deltaTime);
            }
        }
        // The cranks ease home throughout a barspin.
        CrankToDefault();
        // Written last, so the fresh-start checks above still saw the previous value of
        // last_trick.
        last_trick = 3;
    }
    /// <summary>
    /// Tailwhip: spins twaxis toward 360 with the fork set opposite, then returns it to 20, ending
    /// between 15 and 25. Holding code 4 or 41 through the 120 to 210 band buys an extra turn at
    /// half tailwhip.energy each time and keeps it spinning; speed and foot targets follow the
    /// twaxis angle and the turn count.
    /// </summary>
    public virtual void Tailwhip()
    {
        // NullB left the speed at tailwhipSpeed / 3, so equality marks the first frame; adding
        // 0.001 makes the charge happen once.
        if (tailwhip.speed == tailwhipSpeed / 3)
        {
            cont.E.difEnergy = cont.E.difEnergy - tailwhip.energy;
            tailwhip.speed = tailwhip.speed + 0.001f;
        }
        if (last_trick == 0)
        {
            // MoveTowards, not MoveTowardsAngle, climbs the Euler value toward 360 at 30 * speed
            // degrees per second, 210 at speed 7; at 360 the value wraps back near 0 and the climb
            // repeats.
            twaxis.transform.localRotation = Quaternion.Euler(twaxis.transform.localRotation.eulerAngles.x, twaxis.transform.localRotation.eulerAngles.y, Mathf.MoveTowards(twaxis.transform.localRotation.eulerAngles.z, 360, (30 * tailwhip.speed) * Time.deltaTime));
            // The fork takes the negative of the axis angle each frame.
            fork.transform.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, -twaxis.transform.localRotation.eulerAngles.z);
        }
        else
        {
            // Return leg: MoveTowardsAngle takes the short way to 20, so from 340 it moves 40
            // degrees forward through 0.
            twaxis.transform.localRotation = Quaternion.Euler(twaxis.transform.localRotation.eulerAngles.x, twaxis.transform.localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(twaxis.transform.localRotation.eulerAngles.z, 20, (30 * tailwhip.speed) * Time.deltaTime));
            fork.transform.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, -twaxis.transform.localRotation.eulerAngles.z);
            if (twaxis.transform.localRotation.eulerAngles.z > 15 && twaxis.transform.localRotation.eulerAngles.z < 25) trick = 0;
        }
        // Past 330 with a single turn, last_trick becomes 2 and the next frame takes the return
        // leg; every other frame adds its step to angleTw.
        if ((twaxis.transform.localRotation.eulerAngles.z > 330 && num_tw < 2)) last_trick = 2;
        else angleTw += (30 * tailwhip.speed) * Time.deltaTime;
        motowhip.transform.localRotation = Quaternion.Lerp(motowhip.transform.localRotation, Quaternion.Euler(0, 0, 0), 8 * Time.deltaTime);
        trick_model.transform.localRotation = Quaternion.Lerp(trick_model.transform.localRotation, defTrick_model, 8 * Time.deltaTime);
        def.R_H(def.R_hand, (1 / Time.deltaTime), 2);
        def.L_H(def.L_hand, (1 / Time.deltaTime), 2);
        def.HEAD(tailwhip.head, (0.08f * tailwhip.speed));
        def.SPINE(tailwhip.spine, 1);
        def.PELVIS(def.pelvis, 1);
        if (twaxis.transform.localRotation.eulerAngles.z > 120 && twaxis.transform.localRotation.eulerAngles.z < 210 && !fortw)
        {
            // Applies only with 4 or 41 still held; with less than half of tailwhip.energy left,
            // the request is dropped instead.
            if (cont.num_trick == 4 || cont.num_trick == 41)
            {
                if (!(cont.E.difEnergy < tailwhip.energy / 2))
                {
                    if (num_tw < 2)
                    {
                        // The first extra turn jumps num_tw to 2; later ones add 1, which is
                        // clamped back to 2 at the end of the method.
                        num_tw = 2;
                        cont.E.difEnergy = cont.E.difEnergy - tailwhip.energy / 2;
                    }
                    else
                    {
                        num_tw += 1;
                        cont.E.difEnergy = cont.E.difEnergy - tailwhip.energy / 2;
                    }
                    fortw = true;
                }
                else cont.num_trick = 0;
            }
        }
        else if (twaxis.transform.localRotation.eulerAngles.z > 120 && twaxis.transform.localRotation.eulerAngles.z < 210)
        {
            // Released inside the band: the count goes back to one turn and the latch opens.
            if (cont.num_trick != 4 && cont.num_trick != 41)
            {
                num_tw = 1;
                fortw = false;
            }
        }
        if (twaxis.transform.localRotation.eulerAngles.z > 210) fortw = false;
        // During extra turns past 290, the speed ramps toward tailwhipSpeed + tailwhipSpeed / 3.5,
        // 28.29 for 22, at 30 per second.
        if (num_tw > 1 && twaxis.transform.localRotation.eulerAngles.z > 290)
        {
            if (cont.num_trick == 41 || cont.num_trick == 4) tailwhip.speed = Mathf.MoveTowards(tailwhip.speed, tailwhipSpeed + (tailwhipSpeed / 3.5f), (0.3f) * Time.deltaTime * 100);
        }
        else
        {
            if (last_trick == 0)
            {
                // Single turn: below 250 the speed ramps toward tailwhipSpeed at 0.8 *
                // (tailwhipSpeed / 17) * 100 per second, 80 for 22 since 22 / 17 is 1 in integer
                // division; past 250 it slows toward tailwhipSpeed / 10, 2 for 22, at 20 per
                // second.
                if (twaxis.transform.localRotation.eulerAngles.z < 250) tailwhip.speed = Mathf.MoveTowards(tailwhip.speed, tailwhipSpeed, 0.8f * (tailwhipSpeed / 17) * Time.deltaTime * 100);
                else tailwhip.speed = Mathf.MoveTowards(tailwhip.speed, (tailwhipSpeed / 10), 0.2f * (tailwhipSpeed / 17) * Time.deltaTime * 100);
            }
        }
        // Opening: below 70 degrees with angleTw under 270, the right foot stays on def and the
        // left kicks out to ad[0].
        if ((twaxis.transform.localRotation.eulerAngles.z < 70 && !(angleTw >= 270) && trick != 0))
        {
            num_tw = 1;
            tailwhip.R_F(def.R_leg, (1 / Time.deltaTime));
            tailwhip.L_F(tailwhip.ad[0], (0.1f * tailwhip.speed));
        }
        else if (twaxis.transform.localRotation.eulerAngles.z < 260 && num_tw < 2)
        {
            // Mid-turn on a single whip: the left foot goes to its trick target, then to ad[3]
            // past 200, and the right foot goes to ad[4].
            if (twaxis.transform.localRotation.eulerAngles.z < 200) tailwhip.L_F(tailwhip.L_leg, (0.008f * tailwhip.speed));
            else tailwhip.L_F(tailwhip.ad[3], (0.0002f * tailwhip.speed));
            if (twaxis.transform.localRotation.eulerAngles.z < 230) tailwhip.R_F(tailwhip.ad[4], (0.02f * tailwhip.speed));
            else if (num_tw != 2) tailwhip.R_F(tailwhip.ad[4], (0.02f * tailwhip.speed));
        }
        else if (cont.num_trick != 4 && cont.num_trick != 41)
        {
            // Released late in the turn: the count resets, the feet come home, and the trick ends
            // once past 330 with all limbs above 0.1.
            if (twaxis.transform.localRotation.eulerAngles.z > 250 && twaxis.transform.localRotation.eulerAngles.z < 360)
            {
                num_tw = 0;
                if (twaxis.transform.localRotation.eulerAngles.z > 310) def.L_F(def.L_leg, (0.5f * tailwhip.speed));
                else def.L_F(tailwhip.ad[3], (0.018f * tailwhip.speed));
                if (twaxis.transform.localRotation.eulerAngles.z > 330)
                {
                    def.R_F(def.R_leg, 0.5f * tailwhip.speed);
                    if (CompleteTrick(0.1f)) trick = 0;
                }
                else def.R_F(tailwhip.ad[4], (0.012f * tailwhip.speed));
            }
        }
        // Multiple turns override this frame's foot calls with ad[1] and ad[2].
        if (num_tw > 1)
        {
            num_tw = 2;
            tailwhip.R_F(tailwhip.ad[1], (0.04f * tailwhip.speed));
            tailwhip.L_F(tailwhip.ad[2], (0.04f * tailwhip.speed));
        }
    }
    /// <summary>
    /// Mirrors Tailwhip with twaxis turning the other way, down from 360 and returning toward -20,
    /// with the extra-turn band at 150 to 240; its costs use tailwhip.energy.
    /// </summary>
    public virtual void OpoTailwhip()
    {
        // First-frame detection as in Tailwhip; adding 1.01 also raises the opening speed, from 6
        // to 7.01 for the default 20.
        if (opotailwhip.speed == opotailwhipSpeed / 3)
        {
            cont.E.difEnergy = cont.E.difEnergy - tailwhip.energy;
            opotailwhip.speed = opotailwhip.speed + 1.01f;
        }
        if (last_trick == 0)
        {
            // MoveTowards toward -360 lowers the Euler value, which wraps from near 0 to just
            // under 360 on the first frame and then counts down.
            twaxis.transform.localRotation = Quaternion.Euler(twaxis.transform.localRotation.eulerAngles.x, twaxis.transform.localRotation.eulerAngles.y, Mathf.MoveTowards(twaxis.transform.localRotation.eulerAngles.z, -360, (30 * opotailwhip.speed) * Time.deltaTime));
            fork.transform.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, -twaxis.transform.localRotation.eulerAngles.z);
        }
        else
        {
            // On the return leg the speed steps toward 5 by up to 1 per frame.
            opotailwhip.speed = Mathf.MoveTowards(opotailwhip.speed, 5, 1);
            twaxis.transform.localRotation = Quaternion.Euler(twaxis.transform.localRotation.eulerAngles.x, twaxis.transform.localRotation.eulerAngles.y, Mathf.MoveTowardsAngle(twaxis.transform.localRotation.eulerAngles.z, -20, (30 * opotailwhip.speed) * Time.deltaTime));
            fork.transform.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, -twaxis.transform.localRotation.eulerAngles.z);
            trick = 0;
        }
        // Below 30 with a single turn, the return leg starts on the next frame.
        if (twaxis.transform.localRotation.eulerAngles.z < 30 && num_tw < 2) last_trick = 2;
        else angleTw += (30 * opotailwhip.speed) * Time.deltaTime;
        motowhip.transform.localRotation = Quaternion.Lerp(motowhip.transform.localRotation, Quaternion.Euler(0, 0, 0), 8 * Time.deltaTime);
        trick_model.transform.localRotation = Quaternion.Lerp(trick_model.transform.localRotation, defTrick_model, 8 * Time.deltaTime);
        def.R_H(def.R_hand, (1 / Time.deltaTime), 2);
        def.L_H(def.L_hand, (1 / Time.deltaTime), 2);
        def.HEAD(opotailwhip.head, (0.08f * opotailwhip.speed));
        def.SPINE(opotailwhip.spine, 1);
        def.PELVIS(def.pelvis, 1);
        // Unlike Tailwhip, any non-zero request inside the band buys a turn.
        if (twaxis.transform.localRotation.eulerAngles.z < 240 && twaxis.transform.localRotation.eulerAngles.z > 150 && cont.num_trick != 0 && !fortw)
        {
            if (!(cont.E.difEnergy < tailwhip.energy / 2))
            {
                if (num_tw < 2)
                {
                    num_tw = 2;
                    cont.E.difEnergy = cont.E.difEnergy - tailwhip.energy / 2;
                }
                else
                {
                    num_tw += 1;
                    cont.E.difEnergy = cont.E.difEnergy - tailwhip.energy / 2;
                }
                fortw = true;
            }
            else cont.num_trick = 0;
        }
        else if (twaxis.transform.localRotation.eulerAngles.z < 240 && twaxis.transform.localRotation.eulerAngles.z > 150 && cont.num_trick == 0)
        {
            num_tw = 1;
            fortw = false;
        }
        if (twaxis.transform.localRotation.eulerAngles.z < 150) fortw = false;
        // Extra turns below 70 ramp the speed toward opotailwhipSpeed + opotailwhipSpeed / 3.5,
        // 25.71 for 20, at 30 per second.
        if (num_tw > 1 && twaxis.transform.localRotation.eulerAngles.z < 70)
        {
            if (cont.num_trick == 41 || cont.num_trick == 4) opotailwhip.speed = Mathf.MoveTowards(opotailwhip.speed, opotailwhipSpeed + (opotailwhipSpeed / 3.5f), (0.3f) * Time.deltaTime * 100);
        }
        else
        {
            if (last_trick == 0)
            {
                // Above 110 the speed ramps toward opotailwhipSpeed at 80 per second for 20, since
                // 20 / 17 is 1; below it slows toward 2 at 20 per second.
                if (twaxis.transform.localRotation.eulerAngles.z > 110) opotailwhip.speed = Mathf.MoveTowards(opotailwhip.speed, opotailwhipSpeed, 0.8f * (opotailwhipSpeed / 17) * Time.deltaTime * 100);
                else opotailwhip.speed = Mathf.MoveTowards(opotailwhip.speed, (opotailwhipSpeed / 10), 0.2f * (opotailwhipSpeed / 17) * Time.deltaTime * 100);
            }
        }
        // Opening: above 290 with angleTw under 270, the left foot stays on def and the right
        // kicks out to ad[0].
        if (twaxis.transform.localRotation.eulerAngles.z > 290 && !(angleTw >= 270))
        {
            num_tw = 1;
            opotailwhip.L_F(def.L_leg, (1 / Time.deltaTime));
            opotailwhip.R_F(opotailwhip.ad[0], (0.08f * opotailwhip.speed));
        }
        else if (twaxis.transform.localRotation.eulerAngles.z > 100 && num_tw < 2)
        {
            if (twaxis.transform.localRotation.eulerAngles.z > 260) opotailwhip.R_F(opotailwhip.R_leg, (0.008f * opotailwhip.speed));
            else opotailwhip.R_F(opotailwhip.ad[4], (0.02f * opotailwhip.speed));
            if (twaxis.transform.localRotation.eulerAngles.z > 110) opotailwhip.L_F(opotailwhip.ad[3], (0.032f * opotailwhip.speed));
            else if (num_tw != 2) tailwhip.L_F(opotailwhip.ad[3], (0.05f * opotailwhip.speed));
        }
        else if (cont.num_trick != 4 && cont.num_trick != 41)
        {
            // Released between 0 and 110: the count resets; below 40 the feet come home and the
            // trick ends once all limbs pass 0.1.
            if (twaxis.transform.localRotation.eulerAngles.z < 110 && twaxis.transform.localRotation.eulerAngles.z > 0)
            {
                num_tw = 0;
                if (twaxis.transform.localRotation.eulerAngles.z < 40)
                {
                    opotailwhip.R_F(def.R_leg, (0.5f * opotailwhip.speed));
                    opotailwhip.L_F(def.L_leg, (0.5f * opotailwhip.speed));
                    if (CompleteTrick(0.1f)) trick = 0;
                }
                else
                {
                    opotailwhip.L_F(opotailwhip.ad[3], (0.12f * opotailwhip.speed));
                    opotailwhip.R_F(opotailwhip.ad[4], (0.18f * opotailwhip.speed));
                }
            }
        }
        // Multiple turns override this frame's foot calls with ad[1] and ad[2].
        if (num_tw > 1)
        {
            num_tw = 2;
            opotailwhip.R_F(opotailwhip.ad[1], (0.08f * opotailwhip.speed));
            opotailwhip.L_F(opotailwhip.ad[2], (0.08f * opotailwhip.speed));
        }
    }

    /// <summary>
    /// Decade: the fork spins at 30 * decade_speed degrees per second, trick_model yaws a little
    /// each frame, and the feet move by fork band, mirrored by stand leg. Holding request 13
    /// through the middle band sets numD to 2 and keeps it spinning, and releasing lets it end near
    /// a full turn. The cost is charged on the first frame, plus decade.energy / 1.5 once if a
    /// repeated pass crosses the end band.
    /// </summary>
    public virtual void Decade()
    {
        if (last_trick == 0)cont.E.difEnergy = cont.E.difEnergy - decade.energy;
        last_trick = 13;
        // decade_speed steps by 1 per frame toward decade.speed, so at decade.speed 10 it takes
        // ten frames to reach 300 degrees per second.
        decade_speed = (int)Mathf.MoveTowards(decade_speed, decade.speed, 1);
        def.L_H(def.L_hand, (1 / Time.deltaTime), 2);
        def.R_H(def.R_hand, (1 / Time.deltaTime), 2);
        decade.HEAD(decade.head, (0.02f * decade.speed));
        decade.PELVIS(decade.pelvis, (0.08f * decade.speed)); decade.SPINE(decade.spine, (0.08f * decade.speed));
        // Accumulates in whole degrees, truncating the sum each frame.
        angleDecade = (int)(angleDecade + (30 * decade_speed) * Time.deltaTime);
        if (cont.standLeg == 1)
        {
            fork.transform.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, fork.localRotation.eulerAngles.z + (30 * decade_speed) * Time.deltaTime);
            // Yaw offset per frame of 0.04 * speed on the first pass and half that on later ones,
            // with no deltaTime.
            if (numD == 1) trick_model.localRotation = Quaternion.Euler(trick_model.localRotation.eulerAngles.x, trick_model.localRotation.eulerAngles.y - (0.04f * decade.speed), trick_model.localRotation.eulerAngles.z);
            else trick_model.localRotation = Quaternion.Euler(trick_model.localRotation.eulerAngles.x, trick_model.localRotation.eulerAngles.y - (0.02f * decade.speed), trick_model.localRotation.eulerAngles.z);
            // Below 90 on the first pass, the left foot is held on def and the right goes out to
            // ad[1].
            if (fork.localRotation.eulerAngles.z < 90 && numD == 1)
            {
                decade.L_F(def.L_leg, (1 / Time.deltaTime));
                decade.R_F(decade.ad[1], (0.08f * decade.speed));
            }
            else if (fork.localRotation.eulerAngles.z < 250 || numD == 2)
            {
                decade.L_F(decade.L_leg, (0.08f * decade.speed));
                decade.R_F(decade.R_leg, (0.08f * decade.speed));
                // In the 90 to 250 band, holding 13 sets numD to 2, and otherwise to 1.
                if (fork.localRotation.eulerAngles.z > 90 && fork.localRotation.eulerAngles.z < 250 && cont.num_trick == 13) numD = 2;
                else
                {
                    if (fork.localRotation.eulerAngles.z > 90 && fork.localRotation.eulerAngles.z < 250) numD = 1;
                }
                // Angles past 330 reach this branch only while numD is 2, so the extra charge
                // applies only to a repeated pass, and only once per trick through forDecade.
                if (fork.localRotation.eulerAngles.z > 330 && !forDecade)
                {
                    forDecade = true;
                    cont.E.difEnergy = cont.E.difEnergy - decade.energy / 1.5f;
                }
            }
            else if (fork.localRotation.eulerAngles.z < 330)
            {
                decade.L_F(decade.ad[0], (0.08f * decade.speed));
                decade.R_F(decade.R_leg, (0.08f * decade.speed));
            }
            else
            {
                decade.L_F(def.L_leg, (0.08f * decade.speed));
                decade.R_F(def.R_leg, (0.08f * decade.speed));
            }
            // Ends between 345 and 360 on a single pass.
            if (fork.localRotation.eulerAngles.z > 345 && fork.localRotation.eulerAngles.z < 360 && numD == 1) trick = 0;
        }
        else
        {
            // Mirrored: the fork counts down, with bands at 270, 110 and 30, and the trick ends
            // between 0 and 15.
            fork.transform.localRotation = Quaternion.Euler(fork.localRotation.eulerAngles.x, fork.localRotation.eulerAngles.y, fork.localRotation.eulerAngles.z - (30 * decade_speed) * Time.deltaTime);
            if (numD == 1) trick_model.localRotation = Quaternion.Euler(trick_model.localRotation.eulerAngles.x, trick_model.localRotation.eulerAngles.y + (0.04f * decade.speed), trick_model.localRotation.eulerAngles.z);
            else trick_model.localRotation = Quaternion.Euler(trick_model.localRotation.eulerAngles.x, trick_model.localRotation.eulerAngles.y + (0.02f * decade.speed), trick_model.localRotation.eulerAngles.z);
            if (fork.localRotation.eulerAngles.z > 270 && numD == 1)
            {
                decade.R_F(def.R_leg, (1 / Time.deltaTime));
                decade.L_F(decade.ad[0], (0.08f * decade.speed));
            }
            else if (fork.localRotation.eulerAngles.z > 110)
            {
                decade.L_F(decade.L_leg, (0.08f * decade.speed));
                decade.R_F(decade.R_leg, (0.08f * decade.speed));
                if (fork.localRotation.eulerAngles.z > 110 && fork.localRotation.eulerAngles.z < 270 && cont.num_trick == 13) numD = 2;
                else
                {
                    if (fork.localRotation.eulerAngles.z > 110 && fork.localRotation.eulerAngles.z < 270) numD = 1;
                }
                if (fork.localRotation.eulerAngles.z < 30 && !forDecade)
                {
                    forDecade = true;
                    cont.E.difEnergy = cont.E.difEnergy - decade.energy / 1.5f;
                }
            }
            else if (fork.localRotation.eulerAngles.z > 30)
            {
                decade.R_F(decade.ad[1], (0.08f * decade.speed));
                decade.L_F(decade.L_leg, (0.08f * decade.speed));
            }
            else
            {
                decade.L_F(def.L_leg, (0.08f * decade.speed));
                decade.R_F(def.R_leg, (0.08f * decade.speed));
            }
            if (fork.localRotation.eulerAngles.z < 15 && fork.localRotation.eulerAngles.z > 0 && numD == 1) trick = 0;
        }
    }

    /// <summary>
    /// Eases the three crank transforms toward their Start defaults by 0.3 * 20 * deltaTime per
    /// frame, 0.1 at 60 frames per second.
    /// </summary>
    public virtual void CrankToDefault()
    {
        crank[0].localRotation = Quaternion.Lerp(crank[0].localRotation, defCrank, 0.3f * Time.deltaTime * 20);
        crank[1].localRotation = Quaternion.Lerp(crank[1].localRotation, defPedal, 0.3f * Time.deltaTime * 20);
        crank[2].localRotation = Quaternion.Lerp(crank[2].localRotation, defPedalR, 0.3f * Time.deltaTime * 20);
    }

    /// <summary>
    /// True only when all four limb position weights are strictly above value; with 0.3 and one
    /// foot at exactly 0.3, it is false.
    /// </summary>
    public virtual bool CompleteTrick(float value) => IK2.solvers.rightHand.IKPositionWeight > value && IK2.solvers.leftHand.IKPositionWeight > value && IK2.solvers.rightFoot.IKPositionWeight > value && IK2.solvers.leftFoot.IKPositionWeight > value;
    /// <summary>
    /// True when the fork's z Euler angle is below 10 degrees: 5 gives true and 355 gives false.
    /// </summary>
    public virtual bool DefRotationBike() => Mathf.Abs(fork.transform.localRotation.eulerAngles.z) % 360 < 10;
}
