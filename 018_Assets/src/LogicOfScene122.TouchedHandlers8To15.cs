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
        private IEnumerator OnObjectTouchedHandler8(Wrapper sender)
        {
            IBlocklyLogger __h = BlocklyLogger.EnterScope("GXch~l;Ahe%B[ZQo?PGN");
            __h.Log("./[QBJ;N`f04j6V^*p5g");
            VList.GetRandomItem(noti.Value, false).Play();
            BlocklyLogger.ExitScope(__h);
            yield break;
        }
        private IEnumerator OnObjectTouchedHandler9(Wrapper sender)
        {
            IBlocklyLogger __s = BlocklyLogger.EnterScope("oiKWcDeSJ=LX|c8.WDuS");
            __s.Log("EQu|HFL/IE09^w6gJpm1");
            VList.GetRandomItem(noti.Value, false).Play();
            BlocklyLogger.ExitScope(__s);
            yield break;
        }
        private IEnumerator OnObjectTouchedHandler10(Wrapper sender)
        {
            IBlocklyLogger __c = BlocklyLogger.EnterScope("U4jd++{tw|7DHrWKcoV)");
            __c.Log("2F[3;(Ui;I6[0U8eo*R+");
            VList.GetRandomItem(noti.Value, false).Play();
            BlocklyLogger.ExitScope(__c);
            yield break;
        }
        private IEnumerator OnObjectTouchedHandler11(Wrapper sender)
        {
            IBlocklyLogger __y = BlocklyLogger.EnterScope("u)c)p,Xq2$ZSQf_q(@s3");
            __y.Log("?Rjyo57%XO!BrxIC-/(2");
            VList.GetRandomItem(noti.Value, false).Play();
            BlocklyLogger.ExitScope(__y);
            yield break;
        }
        private IEnumerator OnObjectTouchedHandler12(Wrapper sender)
        {
            IBlocklyLogger __d = BlocklyLogger.EnterScope("MQ[{%;p=LBZ|We(7xDAW");
            __d.Log("@ke-ky-}Gi%tpet;Qcf#");
            VList.GetRandomItem(noti.Value, false).Play();
            BlocklyLogger.ExitScope(__d);
            yield break;
        }
        private IEnumerator OnObjectTouchedHandler13(Wrapper sender)
        {
            IBlocklyLogger __i = BlocklyLogger.EnterScope("x_.y#,?kYUUhA|cF9~`-");
            __i.Log(")|XG#:1,57QM12tW,}sF");
            VList.GetRandomItem(noti.Value, false).Play();
            BlocklyLogger.ExitScope(__i);
            yield break;
        }
        private IEnumerator OnObjectTouchedHandler14(Wrapper sender)
        {
            IBlocklyLogger __k = BlocklyLogger.EnterScope("`z7%@yI3/XH/S#B.-KU{");
            __k.Log("{f^kj=m;}Vu?NKkXk9RR");
            VList.GetRandomItem(noti.Value, false).Play();
            BlocklyLogger.ExitScope(__k);
            yield break;
        }
        private IEnumerator OnObjectTouchedHandler15(Wrapper sender)
        {
            IBlocklyLogger __m = BlocklyLogger.EnterScope("rv?25jw|%TzAo.f-UQ`[");
            __m.Log("X=yuCHdgB{l4NgA]sSCQ");
            VList.GetRandomItem(noti.Value, false).Play();
            BlocklyLogger.ExitScope(__m);
            yield break;
        }
    }
}
