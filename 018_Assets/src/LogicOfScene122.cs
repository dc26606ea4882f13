/*
 * Coroutine handlers for a Varwin scene, named for touch, zone-entry and release events, each
 * driving scene objects fetched by numeric id through Collection.Get and their behaviours. Every
 * handler opens a BlocklyLogger scope, writes a log entry before each action, and closes the scope
 * as its last step, so log entries follow the actions in order. Most zone handlers pass the zone
 * target to Zvuki_v_labirinte and wait for it. One zone handler checks for a single zone and acts
 * at once. The release handler waits four real-time seconds before it resets an object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using Varwin;
using Varwin.Core;
using Varwin.Core.Logic;
using Varwin.Public;
using Varwin.UI;
using Varwin.Core.Behaviours.ConstructorLib;
using Object = UnityEngine.Object;
using Varwin.PlatformAdapter;

namespace Varwin
{
    public partial class LogicOfScene122 : SceneLogic
    {
        /// <summary>
        /// Makes objects 1970 and 1975 neither usable nor touchable, then spins 1975 and waits for
        /// the spin to end before stopping it, shrinking it and moving it. Object 1974 gets Play at
        /// the start, so it runs alongside the spin rather than after it.
        /// </summary>
        private IEnumerator OnObjectTouchedHandler18(Wrapper sender)
        {
        IBlocklyLogger logger = BlocklyLogger.EnterScope("=Z85QEKCr!gL~1vz/9Pe");
        logger.Log("Rp}ylaz*}%LSwRG9N=s.");
        Collection.Get(1974).Play();
        logger.Log("^P[7959r[MoX._%SJ?wy");
        // All four interaction settings are applied before the rotation starts, so they already
        // hold for the whole spin and for the steps after it.
        Collection.Get(1970).GetBehaviour<InteractionBehaviour>().UsingSetter = InteractionBehaviour.Using.NotUsable;
        logger.Log("%KP.Ib.{Ltvyn2XPBZ[%");
        Collection.Get(1970).GetBehaviour<InteractionBehaviour>().TouchingSetter = InteractionBehaviour.Touching.NotTouchable;
        logger.Log("guP)RkE8i*[7xQ/(JAP}");
        Collection.Get(1975).GetBehaviour<InteractionBehaviour>().UsingSetter = InteractionBehaviour.Using.NotUsable;
        logger.Log("u:1F(q[HB9EK`kCtPXh7");
        Collection.Get(1975).GetBehaviour<InteractionBehaviour>().TouchingSetter = InteractionBehaviour.Touching.NotTouchable;
        logger.Log(":rJ!I$/ODh=Z)(O]J0Ch");
        // Yielding the started coroutine pauses this handler until the rotation with angle 360 and
        // speed 90 finishes. The stop, scale and move calls below run only after that, and moving
        // them above this line would apply them during the spin.
        yield return this.StartCoroutine(Collection.Get(1975).GetBehaviour<RotateBehaviour>().RotateAroundAxisByAngleWithSpeed(RotateBehaviour.Axis.Y, 360, 90));
        logger.Log(";}i$-upGUM`+S1Q;L+:h");
        Collection.Get(1975).GetBehaviour<RotateBehaviour>().StopAnyRotation();
        logger.Log("DT?]UcFPa;-Viv9OA3-A");
        // The three doubles are converted to one Vector3 of (0.1, 0.1, 0.1), the same factor on
        // every axis.
        Collection.Get(1975).GetBehaviour<ScaleBehaviour>().SetScale(DynamicCast.ConvertToVector3(0.1, 0.1, 0.1));
        logger.Log("hDLVQ|;@uUDGVm%w`vY`");
        Collection.Get(1975).GetBehaviour<MotionBehaviour>().MoveByAxisWithSpeed(MotionBehaviour.Axis.Y, 1);
        // The scope is closed only when execution reaches this point, which is after the awaited
        // rotation has completed.
        BlocklyLogger.ExitScope(logger);
        }

        /// <summary>
        /// Handlers 1 and 3 to 15 have the same body. Each hands zoneTarget to Zvuki_v_labirinte,
        /// waits for that coroutine, and ignores sender. Any change meant for all of them has to be
        /// repeated in every copy.
        /// </summary>
        private IEnumerator Zone_0_ObjectEnteredHandler1(Wrapper zoneTarget, Wrapper sender)
        {
        IBlocklyLogger logger = BlocklyLogger.EnterScope("rrGd-{?]JdE$M+O}IU1g");
        logger.Log("sP(m!t;7YZqkH4oqS(+8");
        yield return this.StartCoroutine(Zvuki_v_labirinte(zoneTarget));
        BlocklyLogger.ExitScope(logger);
        }

        /// <summary>
        /// Unlike the other zone handlers, this one does not call Zvuki_v_labirinte. It reacts only
        /// when the target is object 522, and it finishes in the same frame.
        /// </summary>
        private IEnumerator Zone_0_ObjectEnteredHandler2(Wrapper zoneTarget, Wrapper sender)
        {
        IBlocklyLogger logger = BlocklyLogger.EnterScope("vlRbgs?veCQgJ[Qpaab|");
        logger.Log("TE?jl!;{z`g43$OQ6@e^");
        // VCompare.Equals produces the comparison result and VCompare.NotEmpty turns it into the
        // bool the if needs. Any other zone target skips both actions, but the scope is still
        // exited.
        if (VCompare.NotEmpty(VCompare.Equals(zoneTarget, Collection.Get(522))))
        {
            logger.Log("2MW}D]kvLQE^~Ur^uY5c");
            Collection.Get(1658).Play();
            logger.Log("dfd@Isg;$_aQ=5z1aU)M");
            // Play on 1658 is called before 1656 is deactivated, so the two happen in that order
            // within the same frame.
            Collection.Get(1656).Deactivate();
        }
        BlocklyLogger.ExitScope(logger);
        // This method has no other yield, so yield break is what makes it an iterator that can
        // return IEnumerator. It ends the coroutine at once.
        yield break;
        }

        private IEnumerator Zone_0_ObjectEnteredHandler3(Wrapper zoneTarget, Wrapper sender)
        {
        IBlocklyLogger logger = BlocklyLogger.EnterScope("g}wT4evt.fBA]2nKDZ/Q");
        logger.Log("1#qrqn{rF0duCR$pY9go");
        yield return this.StartCoroutine(Zvuki_v_labirinte(zoneTarget));
        BlocklyLogger.ExitScope(logger);
        }

        private IEnumerator Zone_0_ObjectEnteredHandler4(Wrapper zoneTarget, Wrapper sender)
        {
        IBlocklyLogger logger = BlocklyLogger.EnterScope("|h%z~Nd?{([px;YK],^7");
        logger.Log("gW.6h$N92^JMKx(vD2h%");
        yield return this.StartCoroutine(Zvuki_v_labirinte(zoneTarget));
        BlocklyLogger.ExitScope(logger);
        }

        private IEnumerator Zone_0_ObjectEnteredHandler5(Wrapper zoneTarget, Wrapper sender)
        {
        IBlocklyLogger logger = BlocklyLogger.EnterScope("RZKF$Ki]7d*zC-f=I%L0");
        logger.Log("0KSI`jCK!R`5^/WthPlA");
        yield return this.StartCoroutine(Zvuki_v_labirinte(zoneTarget));
        BlocklyLogger.ExitScope(logger);
        }

        private IEnumerator Zone_0_ObjectEnteredHandler6(Wrapper zoneTarget, Wrapper sender)
        {
        IBlocklyLogger logger = BlocklyLogger.EnterScope("2H7Uy@+0{FIHgZPLntz`");
        logger.Log("0PZx)+b/t#~1,Lzg[NtY");
        yield return this.StartCoroutine(Zvuki_v_labirinte(zoneTarget));
        BlocklyLogger.ExitScope(logger);
        }

        private IEnumerator Zone_0_ObjectEnteredHandler7(Wrapper zoneTarget, Wrapper sender)
        {
        IBlocklyLogger logger = BlocklyLogger.EnterScope("$NapQc]S0McQB4L/d]uy");
        logger.Log("E2#WQ/k[NGwA:T]CZ*(T");
        yield return this.StartCoroutine(Zvuki_v_labirinte(zoneTarget));
        BlocklyLogger.ExitScope(logger);
        }

        private IEnumerator Zone_0_ObjectEnteredHandler8(Wrapper zoneTarget, Wrapper sender)
        {
        IBlocklyLogger logger = BlocklyLogger.EnterScope("^rp~0Vw2I:d[ZsjG0_|*");
        logger.Log("H2P@N`mG.i%ALYllkIg.");
        yield return this.StartCoroutine(Zvuki_v_labirinte(zoneTarget));
        BlocklyLogger.ExitScope(logger);
        }

        private IEnumerator Zone_0_ObjectEnteredHandler9(Wrapper zoneTarget, Wrapper sender)
        {
        IBlocklyLogger logger = BlocklyLogger.EnterScope("{Tv0Zxfmk0n_nb5mSMo)");
        logger.Log(",IqI|1owgV{5etbQiAfn");
        yield return this.StartCoroutine(Zvuki_v_labirinte(zoneTarget));
        BlocklyLogger.ExitScope(logger);
        }

        private IEnumerator Zone_0_ObjectEnteredHandler10(Wrapper zoneTarget, Wrapper sender)
        {
        IBlocklyLogger logger = BlocklyLogger.EnterScope("f=a+6bWQ+.DHS)PL{*_T");
        logger.Log("3uM6WMdIgSV8Sz7DK$wd");
        yield return this.StartCoroutine(Zvuki_v_labirinte(zoneTarget));
        BlocklyLogger.ExitScope(logger);
        }

        private IEnumerator Zone_0_ObjectEnteredHandler11(Wrapper zoneTarget, Wrapper sender)
        {
        IBlocklyLogger logger = BlocklyLogger.EnterScope("~,+-PYwl(W`eR]RK]Bs?");
        logger.Log("H+|tDesvr4E?N8hMrP^=");
        yield return this.StartCoroutine(Zvuki_v_labirinte(zoneTarget));
        BlocklyLogger.ExitScope(logger);
        }

        private IEnumerator Zone_0_ObjectEnteredHandler12(Wrapper zoneTarget, Wrapper sender)
        {
        IBlocklyLogger logger = BlocklyLogger.EnterScope("[IQ+cV5[MEm+?;BQSnWg");
        logger.Log("$B.XAJzMl_tlz.mzQBY}");
        yield return this.StartCoroutine(Zvuki_v_labirinte(zoneTarget));
        BlocklyLogger.ExitScope(logger);
        }

        private IEnumerator Zone_0_ObjectEnteredHandler13(Wrapper zoneTarget, Wrapper sender)
        {
        IBlocklyLogger logger = BlocklyLogger.EnterScope("dT}8f~Zw{~oMD-(1oAa3");
        logger.Log("G/.J}Izpn:MB{iqw7=7y");
        yield return this.StartCoroutine(Zvuki_v_labirinte(zoneTarget));
        BlocklyLogger.ExitScope(logger);
        }

        private IEnumerator Zone_0_ObjectEnteredHandler14(Wrapper zoneTarget, Wrapper sender)
        {
        IBlocklyLogger logger = BlocklyLogger.EnterScope("IXPAN1f-]]C]P(0FV+#n");
        logger.Log("L})`tm)m+~STm=J^vb0F");
        yield return this.StartCoroutine(Zvuki_v_labirinte(zoneTarget));
        BlocklyLogger.ExitScope(logger);
        }

        private IEnumerator Zone_0_ObjectEnteredHandler15(Wrapper zoneTarget, Wrapper sender)
        {
        IBlocklyLogger logger = BlocklyLogger.EnterScope("-5,R~X!fF@6IRx}-glp1");
        logger.Log("xAeVKyTd.2`a5ZW!x^`K");
        yield return this.StartCoroutine(Zvuki_v_labirinte(zoneTarget));
        BlocklyLogger.ExitScope(logger);
        }

        /// <summary>
        /// The hand argument is not read. Only the fixed objects 1720 and 1633 are affected.
        /// </summary>
        private IEnumerator OnObjectUnGrabbedHandler1(object hand, Wrapper sender)
        {
        IBlocklyLogger logger = BlocklyLogger.EnterScope("*M@Fwk6M_O,@kaQswR}$");
        logger.Log("i[I3!|B@.;X2yDG5b1Bg");
        // WaitForSecondsRealtime counts unscaled time, so the 4-second delay stays 4 seconds even
        // if Time.timeScale is changed or set to 0.
        yield return new WaitForSecondsRealtime(DynamicCast.ConvertToFloat(4));
        logger.Log("Mw3A+`Qf+?8RoQ}760?p");
        // Teleporting to 1633 puts 1720 at that object's position. The next line then sets its
        // rotation to (0, 0, 0) instead of keeping whatever rotation it had after being released.
        Collection.Get(1720).GetBehaviour<MotionBehaviour>().TeleportTo(Collection.Get(1633));
        logger.Log("kc|=6;HB,T-a,/b5._X!");
        Collection.Get(1720).GetBehaviour<RotateBehaviour>().SetRotation(DynamicCast.ConvertToVector3(0, 0, 0));
        logger.Log("DTBtC!3VJ-(p@_t-aGkQ");
        // Gravity and kinematic mode are changed only after the teleport and rotation reset, so
        // they apply to the object in its new pose.
        Collection.Get(1720).GetBehaviour<PhysicsBehaviour>().GravitySetter = PhysicsBehaviour.Gravity.Disabled;
        logger.Log("Z@n6uns6l)-8v|h?-5w-");
        Collection.Get(1720).GetBehaviour<PhysicsBehaviour>().KinematicSetter = PhysicsBehaviour.Kinematic.Enabled;
        BlocklyLogger.ExitScope(logger);
        }
    }
}
