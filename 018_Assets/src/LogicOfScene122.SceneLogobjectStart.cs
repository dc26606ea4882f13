/*
 * Runs a per-frame scene script as a Unity coroutine: each pass compares Taimer.Value with 52, 60
 * and 180 and runs the matching block of object actions. The checks test for equality, not for
 * crossing, so a block runs again on every frame for which the value still matches. Objects are
 * fetched from Collection by numeric id or wrapper type name on each use. The loop ends only when
 * FINISh.Value equals true.
 */
using System;
using Varwin;
using Varwin.Public;
using Varwin.PlatformAdapter;
using UnityEngine;
using Varwin.WWW;
using Varwin.Core.Behaviours;
using System.Collections.Generic;
using System.Collections;
using Varwin.Core.Behaviours.ConstructorLib;
using Varwin.LoggerTemplate;

namespace Varwin
{
    public partial class LogicOfScene122 : SceneLogic
    {
        public IEnumerator SceneLogobjectStart()
        {
            // This scope stays open for the coroutine's whole life and is closed only on the exit
            // path at the end.
            var logger = BlocklyLogger.EnterScope("^e;q;j%12c^6JmAtkIb0");
            logger.Log("G)zNt0mSxfjtwFXiQejd");
            while (true)
            {
                logger.Log("ZpP*be8%?g6[BX/4Wje6");
                if (VCompare.NotEmpty(VCompare.Equals(Taimer.Value, 52)))
                {
                    logger.Log(":z|0p)#zCQfecBg3QHp#");
                    // Deactivates object 1617 only when the zone does not contain object 522.
                    if (VCompare.NotEmpty(!VCompare.NotEmpty(Collection.Get("Varwin.Types.CustomZone_610793b3a89e405daa2ecf1527337d5a.CustomZoneWrapper").IsContainObject(Collection.Get(522))))) {
                        logger.Log("49G?S%5bX~Af#0{UH#sI");
                        Collection.Get(1617).Deactivate();
                    }
                    logger.Log("cw(Dbp[:siVP~CRW^t{s");
                    Collection.Get("Varwin.Types.VarwinAudio_5224d1b14af24efa86f01b8fcc1065c3.VarwinAudioWrapper").Stop();
                    logger.Log("}ux{z!aDyE9v@:4+V[`-");
                    Collection.Get(1644).Play();
                    logger.Log("2_g1ves?Dm8FjScYy^zw");
                    Collection.Get(1617).Deactivate();
                    logger.Log("Pf{=p9G648#+U=VSB^:*");
                    Collection.Get(1716).Activate();
                    logger.Log(")?6]_J}kTov-~GNa:+dL");
                    Collection.Get(1716).TurnOn();
                    logger.Log(")z:o.,NE@4cw0:_CAIyW");
                    // Object 1716 gets this target here, and the block for 60 later points it at
                    // 1906 instead.
                    Collection.Get(1716).SetTarget(Collection.Get(960));
                }
                logger.Log(",wjcfc$zXOt!64?AXmwT");
                if (VCompare.NotEmpty(VCompare.Equals(Taimer.Value, 60)))
                {
                    logger.Log("[kRw5-WFWjkVCCj=vAFQ");
                    Collection.Get(1300).Activate();
                    logger.Log("Le/X-LjL#mxrgU.#~[vb");
                    Collection.Get(1906).Activate();
                    logger.Log("O=Xr({b75wGMogCiK_08");
                    Collection.Get(1716).SetTarget(Collection.Get(1906));
                    logger.Log(":CKs4+:k$hr]h1yqOiRz");
                    // Started without waiting, so object 1906 moves at the same time as 1300. The
                    // two calls differ only in the sign of the last argument.
                    StartCoroutine(Collection.Get(1906).GetBehaviour<MotionBehaviour>().MoveByAxisByTime(MotionBehaviour.Axis.Y, 60, -2));
                    logger.Log("=:by|HMAn^TGc!M;mzIt");
                    // Waits for this motion to finish, so later checks, including the finish
                    // check, pause until then.
                    yield return StartCoroutine(Collection.Get(1300).GetBehaviour<MotionBehaviour>().MoveByAxisByTime(MotionBehaviour.Axis.Y, 60, 2));
                }
                logger.Log("w;0+A@jBgsbV5;|Va;RJ");
                if (VCompare.NotEmpty(VCompare.Equals(Taimer.Value, 180)))
                {
                    logger.Log("pVvp/I!8ve}N}D78_w6t");
                    Collection.Get(1629).Activate();
                    logger.Log("B}Ytedv!LCZi2p;v5!@(");
                    Collection.Get(1629).TurnOn();
                    logger.Log("X[0A}{0bg:,YuK^*p-ui");
                    Collection.Get(1629).SetTarget(Collection.Get(1284));
                }
                logger.Log("zhCG[qRZsKHGO(;?HU/$");
                if (VCompare.NotEmpty(VCompare.Equals(FINISh.Value, true)))
                {
                    logger.Log("KR|ya_d!N3]PxC0ad!Ka");
                    // Closes the scope from the start before leaving, so every EnterScope has a
                    // matching ExitScope.
                    BlocklyLogger.ExitScope(logger);
                    yield break;
                }
                // Yields one frame per pass. Without it, the endless loop would block the frame.
                yield return null;
            }
        }
    }
}
