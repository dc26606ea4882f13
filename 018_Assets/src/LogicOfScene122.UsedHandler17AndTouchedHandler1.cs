/*
 * Two coroutine handlers of a partial scene-logic class. The first plays object 1974, switches off
 * using and touching on objects 1970 and 1975, waits for 1975 to finish a full turn around Y, then
 * stops its rotation, shrinks it and starts it moving up. The second waits for dver to finish.
 * Each logs inside a logger scope opened at start and closed at end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Varwin;
using Varwin.Core.Behaviours.ConstructorLib;
using Varwin.Public;
using Object = UnityEngine.Object;

namespace Varwin
{
    public partial class LogicOfScene122 : SceneLogic
    {
        private IEnumerator OnObjectUsedHandler17(dynamic hand, Wrapper sender)
        {
            IBlocklyLogger logger = BlocklyLogger.EnterScope("#5WirK(n9g=DqNS^Ac#u");
            logger.Log("{3*bhpaxL/-0LgHkDs`o");
            Collection.Get(1974).Play();

            logger.Log("9Y[a;F6|`B}WF[(N5|mx");
            // Done before the rotation wait, so neither object can be used or touched again while
            // the sequence runs.
            Collection.Get(1970).GetBehaviour<InteractionBehaviour>().UsingSetter = InteractionBehaviour.Using.NotUsable;

            logger.Log("*YjCKL*{Uswrw|So(ZgB");
            Collection.Get(1970).GetBehaviour<InteractionBehaviour>().TouchingSetter = InteractionBehaviour.Touching.NotTouchable;

            logger.Log("YTRoDzW~!(_n6!zGlYe3");
            Collection.Get(1975).GetBehaviour<InteractionBehaviour>().UsingSetter = InteractionBehaviour.Using.NotUsable;

            logger.Log("eg78P:erDyGR=xnE-/yt");
            Collection.Get(1975).GetBehaviour<InteractionBehaviour>().TouchingSetter = InteractionBehaviour.Touching.NotTouchable;

            logger.Log("c*,%[[uh#chQ]~6S{agG");
            // Yielding the started coroutine pauses this handler until the 360-degree turn at
            // speed 90 completes.
            yield return StartCoroutine(Collection.Get(1975).GetBehaviour<RotateBehaviour>().RotateAroundAxisByAngleWithSpeed(RotateBehaviour.Axis.Y, 360, 90));

            logger.Log("JA%XIxzQi+u5V6P+*q~v");
            Collection.Get(1975).GetBehaviour<RotateBehaviour>().StopAnyRotation();

            logger.Log("{,#;_]1|c~5!Oz$hxH3Z");
            Collection.Get(1975).GetBehaviour<ScaleBehaviour>().SetScale(DynamicCast.ConvertToVector3(0.1, 0.1, 0.1));

            logger.Log("68Wk3Top]c4BlRR,jJ^|");
            // Motion is started but not awaited, so the scope exits right after.
            Collection.Get(1975).GetBehaviour<MotionBehaviour>().MoveByAxisWithSpeed(MotionBehaviour.Axis.Y, 1);

            BlocklyLogger.ExitScope(logger);
        }

        private IEnumerator OnObjectTouchedHandler1(Wrapper sender)
        {
            IBlocklyLogger logger = BlocklyLogger.EnterScope("*zk0wQSS$i5_%}TZf{[S");
            logger.Log("]R?bEOT`,Z4e@$bynsLL");
            // The scope stays open until dver's coroutine ends.
            yield return StartCoroutine(dver());

            BlocklyLogger.ExitScope(logger);
        }
    }
}
