/*
 * Eight coroutine handlers, numbered 8 to 15, run the same steps and differ only in their log
 * strings. Each opens a logging scope, writes one log entry, calls Play on the item
 * VList.GetRandomItem returns from noti.Value, and then closes the scope. None of them reads
 * sender, so the result doesn't depend on which object was touched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Varwin;
using Varwin.Types;
using Varwin.Data;
using Varwin.Data.ServerData;
using Varwin.Models.Data;
using Varwin.PlatformAdapter;
using Varwin.Public;
using Varwin.UI;
using Varwin.WWW;
using Object = UnityEngine.Object;
using Varwin.Core.Physics;
using Varwin.Core.Physics.PositionConstraints;
using Varwin.Core.Physics.RotationConstraints;
using Events = Varwin.Public.Events;

namespace Varwin
{
    public partial class LogicOfScene122 : SceneLogic
    {
        /// <summary>
        /// As an iterator, nothing here runs when the method is called. The whole body runs on the
        /// first MoveNext, which then returns false because of yield break, so the handler
        /// completes in a single step.
        /// </summary>
        private IEnumerator OnObjectTouchedHandler8(Wrapper sender)
        {
            IBlocklyLogger logger = BlocklyLogger.EnterScope("GXch~l;Ahe%B[ZQo?PGN");
            logger.Log("./[QBJ;N`f04j6V^*p5g");
            // noti.Value is read when the step runs, so the handler uses whatever noti holds at
            // that moment.
            VList.GetRandomItem(noti.Value, false).Play();
            // ExitScope receives the same logger that EnterScope returned, which pairs the two
            // calls; keep them matched if you add steps between them.
            BlocklyLogger.ExitScope(logger);
            yield break;
        }
        private IEnumerator OnObjectTouchedHandler9(Wrapper sender)
        {
            IBlocklyLogger logger = BlocklyLogger.EnterScope("oiKWcDeSJ=LX|c8.WDuS");
            logger.Log("EQu|HFL/IE09^w6gJpm1");
            VList.GetRandomItem(noti.Value, false).Play();
            BlocklyLogger.ExitScope(logger);
            yield break;
        }
        private IEnumerator OnObjectTouchedHandler10(Wrapper sender)
        {
            IBlocklyLogger logger = BlocklyLogger.EnterScope("U4jd++{tw|7DHrWKcoV)");
            logger.Log("2F[3;(Ui;I6[0U8eo*R+");
            VList.GetRandomItem(noti.Value, false).Play();
            BlocklyLogger.ExitScope(logger);
            yield break;
        }
        private IEnumerator OnObjectTouchedHandler11(Wrapper sender)
        {
            IBlocklyLogger logger = BlocklyLogger.EnterScope("u)c)p,Xq2$ZSQf_q(@s3");
            logger.Log("?Rjyo57%XO!BrxIC-/(2");
            VList.GetRandomItem(noti.Value, false).Play();
            BlocklyLogger.ExitScope(logger);
            yield break;
        }
        private IEnumerator OnObjectTouchedHandler12(Wrapper sender)
        {
            IBlocklyLogger logger = BlocklyLogger.EnterScope("MQ[{%;p=LBZ|We(7xDAW");
            logger.Log("@ke-ky-}Gi%tpet;Qcf#");
            VList.GetRandomItem(noti.Value, false).Play();
            BlocklyLogger.ExitScope(logger);
            yield break;
        }
        private IEnumerator OnObjectTouchedHandler13(Wrapper sender)
        {
            IBlocklyLogger logger = BlocklyLogger.EnterScope("x_.y#,?kYUUhA|cF9~`-");
            logger.Log(")|XG#:1,57QM12tW,}sF");
            VList.GetRandomItem(noti.Value, false).Play();
            BlocklyLogger.ExitScope(logger);
            yield break;
        }
        private IEnumerator OnObjectTouchedHandler14(Wrapper sender)
        {
            IBlocklyLogger logger = BlocklyLogger.EnterScope("`z7%@yI3/XH/S#B.-KU{");
            logger.Log("{f^kj=m;}Vu?NKkXk9RR");
            VList.GetRandomItem(noti.Value, false).Play();
            BlocklyLogger.ExitScope(logger);
            yield break;
        }
        /// <summary>
        /// This handler repeats handler 8 step for step, so any change to the shared behaviour must
        /// be made in all eight handlers.
        /// </summary>
        private IEnumerator OnObjectTouchedHandler15(Wrapper sender)
        {
            IBlocklyLogger logger = BlocklyLogger.EnterScope("rv?25jw|%TzAo.f-UQ`[");
            logger.Log("X=yuCHdgB{l4NgA]sSCQ");
            VList.GetRandomItem(noti.Value, false).Play();
            BlocklyLogger.ExitScope(logger);
            yield break;
        }
    }
}
