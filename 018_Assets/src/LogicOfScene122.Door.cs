/*
 * Runs a one-shot scene-finish sequence as a Unity coroutine. It stops an audio object, switches
 * scene objects on and off, and moves one object to another's position. It writes the found-quote
 * count and the timer value into two panels and sets the FINISh flag. It then shows or hides
 * objects 1997 and 2001 depending on the timer and the count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Varwin.Core.Logic;
using Varwin;
using Varwin.Data;
using Varwin.Data.ServerData;
using Varwin.WWW;
using Varwin.Public;

namespace Varwin
{
    public partial class LogicOfScene122 : SceneLogic
    {
        private IEnumerator dver()
        {
            // The scope opened here is closed at the end of the method, and each Log call between
            // them marks the step that follows.
            IBlocklyLogger logger = BlocklyLogger.EnterScope("vji*D(;L$vMJ6Fn-^**2");
            logger.Log("R6OFr#Jz_A88x5M/|AQ]");
            Collection.Get("Varwin.Types.VarwinAudio_5224d1b14af24efa86f01b8fcc1065c3.VarwinAudioWrapper").Stop();
            logger.Log("A@[n6fX+HI%dH_}hRdGC");
            Collection.Get(1904).Activate();
            logger.Log("Wj!?nOsRfvY_95]4WgZd");
            Collection.Get(1300).Deactivate();
            logger.Log("!jp~D(y--V-_+ZeZotZY");
            Collection.Get(1906).Deactivate();
            logger.Log("`}7@RY|!=VGT!tc%.ie5");
            Collection.Get(1527).Deactivate();
            logger.Log("XnCxBu)ns/r~x#yFz|[z");
            Collection.Get(522).TeleportToObject(Collection.Get(1619));
            logger.Log("qt~:m~PBS+jZ7}g^;`R4");
            Collection.Get(993).Play();
            logger.Log("oASsv#cS.Lq!==IT|f`Y");
            // For a count of 7, the panel reads "… 7 / 20".
            Collection.Get(1985).PanelText = VString.Concat("Поглощено высказываний: ", Podschyot_naidennikh_tsitat.Value, " / 20");
            logger.Log("@QgdV9q;d:K9vDJf=1Pg");
            Collection.Get(1990).PanelText = VString.Concat("Для выхода из лабиринта осознания, вам понадобилось ", Taimer.Value, " секунд!");
            logger.Log("5sqYdeBp{if()TkuC9tO");
            Collection.Get(1629).TurnOff();
            logger.Log("pR[}/NtJ/U=/vc?nIq#g");
            Collection.Get(1629).Deactivate();
            logger.Log("a+M;l=zaV;LHKi]LdJ44");
            Collection.Get(1716).Deactivate();
            logger.Log("sr-f%-2@S5/j$l5Fb8+e");
            FINISh.Value = true;
            logger.Log("-pGH:u-*h|Z39`MSdCk:");
            Collection.Get(1908).Play();
            logger.Log("k#IjV{_Bx+44Vp|bb8kK");
            Collection.Get(1999).Activate();
            logger.Log("uk|ia`]!-8NRQPJ$k[oo");
            // A timer of 95 activates 1997, and 120 deactivates it; if neither comparison holds,
            // 1997 keeps its current state.
            if (VCompare.NotEmpty(VCompare.Less(Taimer.Value, 120)))
            {
                logger.Log("ym73mPrw#mgNo^B.DNlp");
                Collection.Get(1997).Activate();
            }
            else
            {
                if (VCompare.NotEmpty(VCompare.GreaterOrEquals(Taimer.Value, 120)))
                {
                    logger.Log("6NBAOT{_^U^t]b5|Gc:K");
                    Collection.Get(1997).Deactivate();
                }
            }
            logger.Log("eh5K^eZbI5.%)MYO],-O");
            // A count of 20 activates 2001, and 19 deactivates it; a count above 20 passes neither
            // test, so 2001 is left unchanged.
            if (VCompare.NotEmpty(VCompare.Equals(Podschyot_naidennikh_tsitat.Value, 20)))
            {
                logger.Log("Kf)fhWZ=p$R}H;Q}O(pl");
                Collection.Get(2001).Activate();
            }
            else
            {
                if (VCompare.NotEmpty(VCompare.Less(Podschyot_naidennikh_tsitat.Value, 20)))
                {
                    logger.Log("+?IH]Ar0+PCAhJnmoMoR");
                    Collection.Get(2001).Deactivate();
                }
            }
            // The scope exits before the yield, so every step above runs within a single frame.
            BlocklyLogger.ExitScope(logger);
            yield return null;
        }
    }
}
