/*
 * Two endless coroutines drive scene timing from unscaled real time. RunTimer adds one to Taimer
 * each second while START is true and, on the ticks where Taimer equals 65, 90 and 110, switches
 * objects off or on. BlinkLight gives one light a random colour, holds it, then flickers it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Varwin;
using Varwin.Core.Behaviours.ConstructorLib;
using Varwin.Core.Behaviours.Ui;
using Varwin.PRO.Scripts;

namespace Varwin
{
    public partial class LogicOfScene122 : SceneLogic
    {
        /// <summary>
        /// Taimer is only checked for equality, so a threshold action runs on the tick where Taimer
        /// equals that value. For example, going from 64 to 65 turns off and deactivates object
        /// 1716.
        /// </summary>
        private IEnumerator RunTimer()
        {
            IBlocklyLogger logger = BlocklyLogger.EnterScope(")V9I$v0zCX44)?q)M4!@");
            logger.Log("pi1BlhHVH8q:/3T,B]AH");
            while (true)
            {
                logger.Log("]{[cC0j`)%cU2XZAY$IY");
                if (VCompare.NotEmpty(VCompare.Equals(START.Value, true)))
                {
                    logger.Log("6cZykxB{k.jrvv]nIgru");
                    // The wait comes before the increment, so the first tick lands one second
                    // after START turns true. If START is cleared during the wait, that tick is
                    // still counted.
                    yield return new WaitForSecondsRealtime(DynamicCast.ConvertToFloat(1));
                    logger.Log("}?yb3!UA6mMg1#044%c+");
                    Taimer.Value = VMath.Sum(Taimer.Value, 1);
                    logger.Log(")Q/P.b@gbaDqiwC_x%PI");
                    if (VCompare.NotEmpty(VCompare.Equals(Taimer.Value, 65)))
                    {
                        logger.Log("xdupYP:j1I4YD,l4r0rY");
                        Collection.Get(1716).TurnOff();
                        logger.Log(".f:aHJsK2pL$2ToUUwUm");
                        Collection.Get(1716).Deactivate();
                    }
                    logger.Log("zZ!`%wj5t9H%^r+x3S?H");
                    if (VCompare.NotEmpty(VCompare.Equals(Taimer.Value, 90)))
                    {
                        logger.Log("fI[ymplv0y]v4P~6~pcO");
                        Collection.Get(1617).Activate();
                    }
                    logger.Log("ioTH`ozQq@PFk.r.K{c$");
                    if (VCompare.NotEmpty(VCompare.Equals(Taimer.Value, 110)))
                    {
                        logger.Log("S]M~:3U!~,cQv+GMMw.D");
                        Collection.Get(1717).Activate();
                    }
                }
                // When START is false, this yield is the only one in the loop, and it keeps the
                // loop from spinning inside a single frame.
                yield return null;
            }
        }

        private IEnumerator BlinkLight()
        {
            IBlocklyLogger logger = BlocklyLogger.EnterScope(":;YLeHzk.w=SxTfk!kAi");
            logger.Log("nt.^t`7~}+8QYlAv1(d6");
            while (true)
            {
                logger.Log("m+IG`qq=gj$4h`GLr^KC");
                // Each channel is a random float and alpha stays fixed at 1.
                Collection.Get(1297).GetBehaviour<LightBehaviour>().ChangeColor(VMath.RandomFloat(), VMath.RandomFloat(), VMath.RandomFloat(), 1);
                logger.Log("4Id=f1@Ydl#oTj=4+T7k");
                yield return new WaitForSecondsRealtime(DynamicCast.ConvertToFloat(3));
                logger.Log("#lrCU@=;?as0tm_bv)#Z");
                // Five off/on pairs of 0.3 s each take 3 s. With the 3 s hold above, each colour
                // cycle lasts about 6 s.
                for (int count = 0, i = 5; count < i; count++)
                {
                    logger.Log("A}!ze!id~O(w$P$!Sgf;");
                    Collection.Get(1297).Deactivate();
                    logger.Log("oW)bt3q5M-Sy84^O9)T}");
                    yield return new WaitForSecondsRealtime(DynamicCast.ConvertToFloat(0.3f));
                    logger.Log("GWkAAUSt9yl+Z==#rML.");
                    Collection.Get(1297).Activate();
                    logger.Log("Lb-9e++/udLj-jjp_XgH");
                    yield return new WaitForSecondsRealtime(DynamicCast.ConvertToFloat(0.3f));
                }
                yield return null;
            }
        }
    }
}
