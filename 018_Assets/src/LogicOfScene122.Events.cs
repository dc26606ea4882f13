/*
 * Subscribes this scene logic's handler methods to events raised by objects in the scene, inside
 * the Events override of SceneLogic. Each target is looked up through Collection, either by a
 * number or by a wrapper type-name string. For touch, use and grab events the subscription goes to
 * that object's InteractionBehaviour, while zone-entry events are attached to the looked-up object
 * itself. Every registration passes the event and the handler as plain strings to
 * LogicUtils.AddEventHandler and is preceded by a logger.Log call. All of this runs between one
 * BlocklyLogger.EnterScope and its matching ExitScope.
 */
using UnityEngine;
using Varwin;
using Varwin.Registry;
using Varwin.Public;
using Varwin.UI.Runtime;
using UnityEngine.EventSystems;
using UI = Varwin.UI;

namespace Varwin
{
public partial class LogicOfScene122 : SceneLogic
{
    #region EventHandlers

    /// <summary>
    /// Runs the registrations strictly one after another with no branching, so the set of
    /// subscriptions is fixed by this method's body. Handler names carry their own counter per
    /// event kind: OnObjectUsedHandler runs 1 to 17, OnObjectTouchedHandler 1 to 18,
    /// Zone_0_ObjectEnteredHandler 1 to 15, and the grab pair has one each. A new subscription
    /// needs the next free number for its event kind.
    /// </summary>
    protected override void Events()
    {
        // Opens a logging scope whose logger is used for every step below. The same instance must
        // be handed to ExitScope at the end of the method so the scope is closed.
        IBlocklyLogger logger = BlocklyLogger.EnterScope("Tj{$K;1!^lwo(zG2CnbP");
        // Each registration is preceded by its own log call with a distinct fixed string, so a log
        // trail shows how far registration got before any failure.
        logger.Log("e~j^(+x]|R:P6]$HPljB");
        // Collection.Get with a number returns an object whose InteractionBehaviour is fetched
        // here, because the OnObjectUsed event is attached to that behaviour rather than to the
        // object. The event and handler are named only by strings, so the compiler cannot check
        // them and a renamed handler method would not be flagged at build time.
        LogicUtils.AddEventHandler(this, Collection.Get(1532).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUsed", "OnObjectUsedHandler1");


        logger.Log("^Z*j^yZ+jP_lNFj*6=Du");
        // The string overload of Collection.Get selects the target by its wrapper type name
        // instead of a number. Changing that type name would break this lookup even though the
        // code still compiles.
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.Door02_f5c7a7a7c9d04777bf4fa2bab4dcbca1.Door02Wrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler1");


        logger.Log("ia}*^@0#L.rP#d9]zAO`");
        // From here on, fifteen zone registrations in a row attach Zone_0_ObjectEntered directly
        // to the looked-up object, not to an InteractionBehaviour. Each uses a different number
        // and a different handler, from 1 to 15, so every object gets its own handler method.
        LogicUtils.AddEventHandler(this, Collection.Get(1535), "Zone_0_ObjectEntered", "Zone_0_ObjectEnteredHandler1");


        logger.Log("4Y/#;Br,]A!O88ON%o8i");
        LogicUtils.AddEventHandler(this, Collection.Get(1656), "Zone_0_ObjectEntered", "Zone_0_ObjectEnteredHandler2");


        logger.Log("X^0+o2N`O(O~Na/Hjfi]");
        LogicUtils.AddEventHandler(this, Collection.Get(1543), "Zone_0_ObjectEntered", "Zone_0_ObjectEnteredHandler3");


        logger.Log("!n4#!Hp|bu}5[EHTEg=n");
        LogicUtils.AddEventHandler(this, Collection.Get(1653), "Zone_0_ObjectEntered", "Zone_0_ObjectEnteredHandler4");


        logger.Log("]B09P(|HK~Pv$_`B^@=|");
        // The numbers passed to Collection.Get in this run are not in sorted order. Each handler
        // suffix is tied to its own line, not to the numeric order of the lookups.
        LogicUtils.AddEventHandler(this, Collection.Get(1547), "Zone_0_ObjectEntered", "Zone_0_ObjectEnteredHandler5");


        logger.Log("7hzi*F2oE%`#QEYX8%I+");
        LogicUtils.AddEventHandler(this, Collection.Get(1655), "Zone_0_ObjectEntered", "Zone_0_ObjectEnteredHandler6");


        logger.Log("387XJ25^_LLeH-M5Rjew");
        LogicUtils.AddEventHandler(this, Collection.Get(1537), "Zone_0_ObjectEntered", "Zone_0_ObjectEnteredHandler7");


        logger.Log("*dW90M3Bu?$@zRqE:o|X");
        LogicUtils.AddEventHandler(this, Collection.Get(1626), "Zone_0_ObjectEntered", "Zone_0_ObjectEnteredHandler8");


        logger.Log("3%/3LJe`NF]OB`AY2w@i");
        LogicUtils.AddEventHandler(this, Collection.Get(1624), "Zone_0_ObjectEntered", "Zone_0_ObjectEnteredHandler9");


        logger.Log("_%J]Wir@^:YaCUCdL1JM");
        LogicUtils.AddEventHandler(this, Collection.Get(1622), "Zone_0_ObjectEntered", "Zone_0_ObjectEnteredHandler10");


        logger.Log("zh-X%Sc$d.MWc@9hR8t7");
        LogicUtils.AddEventHandler(this, Collection.Get(1620), "Zone_0_ObjectEntered", "Zone_0_ObjectEnteredHandler11");


        logger.Log("^FV_TG$3.6yS[.ShupsE");
        LogicUtils.AddEventHandler(this, Collection.Get(1647), "Zone_0_ObjectEntered", "Zone_0_ObjectEnteredHandler12");


        logger.Log("0S1w*?ZqyT4p/cOSXd|h");
        LogicUtils.AddEventHandler(this, Collection.Get(1649), "Zone_0_ObjectEntered", "Zone_0_ObjectEnteredHandler13");


        logger.Log("@#UVhS`{/]s%{QM|mfdw");
        LogicUtils.AddEventHandler(this, Collection.Get(1628), "Zone_0_ObjectEntered", "Zone_0_ObjectEnteredHandler14");


        logger.Log("v7I;4lSZ8[c}JOHT}Q$a");
        // This is the last zone registration. Zone_0_ObjectEnteredHandler15 is the highest zone
        // handler number used.
        LogicUtils.AddEventHandler(this, Collection.Get(1651), "Zone_0_ObjectEntered", "Zone_0_ObjectEnteredHandler15");


        logger.Log("1M/=nq%bOy.}60g}CqPQ");
        // Registration returns to the InteractionBehaviour pattern for touch events. The
        // touched-handler counter continues at 2 after the door's registration.
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.VText_176c93d4d27b4f769e31f784b49afb30.VTextWrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler2");


        logger.Log("MBAmg?R=|-37(pqffMh+");
        // The same object is looked up twice, here for touch and on the next registration for use.
        // GetBehaviour is called separately each time, and the two events get independent
        // handlers: OnObjectTouchedHandler3 and OnObjectUsedHandler2.
        LogicUtils.AddEventHandler(this, Collection.Get(1053).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler3");


        logger.Log("E],MW%bG:~rt0=Y]Xr[H");
        LogicUtils.AddEventHandler(this, Collection.Get(1053).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUsed", "OnObjectUsedHandler2");


        logger.Log("/6qT|N^eRLr3cxzUY40g");
        // The grab pair on one object registers the release event before the grab event. Each of
        // the two is the only handler of its event kind in this method, hence the suffix 1 on
        // both.
        LogicUtils.AddEventHandler(this, Collection.Get(1720).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUnGrabbed", "OnObjectUnGrabbedHandler1");


        logger.Log("L.non[qcA2)l$o}7vo;a");
        LogicUtils.AddEventHandler(this, Collection.Get(1720).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectGrabbed", "OnObjectGrabbedHandler1");


        logger.Log(".ZPNKNAV1c?caHlc%XVI");
        // Objects selected by type-name string also take both touch and use subscriptions. The
        // string is repeated verbatim for each one, so an edit must change every copy.
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.SMPropStatue01_b734c077a7254cee9bc77de14959ea6d.SMPropStatue01Wrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler4");


        logger.Log("CmwkWc?{i;vG2B{FICCp");
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.SMPropStatue01_b734c077a7254cee9bc77de14959ea6d.SMPropStatue01Wrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUsed", "OnObjectUsedHandler3");


        logger.Log("=8*,UN32:{7Rs4W+MaA(");
        // Used and touched registrations for the rug and small table are interleaved, not grouped
        // by object. The handler suffix follows the order of registration, not the object.
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.PropRug01_cb0c0d364f7542c39e2bbd9c87bf2a2d.PropRug01Wrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUsed", "OnObjectUsedHandler4");


        logger.Log("!D$4+`MKVn{_27Xg$C;v");
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.PropSmallTable08_439583dad6924abdb8f227592a065e6d.PropSmallTable08Wrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUsed", "OnObjectUsedHandler5");


        logger.Log("^ZUD?KqU[Muz~!H_lbq^");
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.PropRug01_cb0c0d364f7542c39e2bbd9c87bf2a2d.PropRug01Wrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler5");


        logger.Log("J;3)M%PRXE1]C|1BdIM*");
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.PropSmallTable08_439583dad6924abdb8f227592a065e6d.PropSmallTable08Wrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler6");


        logger.Log("ne3d;[iqE4H@mb*?%_K7");
        // The flower pot and the object looked up as 1742 alternate between used and touched
        // registrations. This pairs OnObjectUsedHandler6 and 7 with OnObjectTouchedHandler7 and 8.
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.PropFlowerPot01_0333331020c7411c80575db0155864d9.PropFlowerPot01Wrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUsed", "OnObjectUsedHandler6");


        logger.Log("=7VFT:Y)CS}l^^+^ReZA");
        LogicUtils.AddEventHandler(this, Collection.Get(1742).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUsed", "OnObjectUsedHandler7");


        logger.Log("[3*X2Dw_cq[:?](j`)A.");
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.PropFlowerPot01_0333331020c7411c80575db0155864d9.PropFlowerPot01Wrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler7");


        logger.Log("pCBe4V,-/0mV-b8k-c}-");
        LogicUtils.AddEventHandler(this, Collection.Get(1742).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler8");


        logger.Log("2#aa.y*X03v=A4i2T}gx");
        LogicUtils.AddEventHandler(this, Collection.Get(1734).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUsed", "OnObjectUsedHandler8");


        logger.Log("pRecU:Miv,60FgRDoE0I");
        // The window is found by type-name string, while its neighbours in this block are found by
        // number. Both lookups end in the same InteractionBehaviour registration.
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.Window_c7310d9d21e74527b98dbbbb31e942f6.WindowWrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUsed", "OnObjectUsedHandler9");


        logger.Log("7h#-:lkWoy{}+tPF1eLT");
        LogicUtils.AddEventHandler(this, Collection.Get(1734).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler9");


        logger.Log("?Nl~+dn8Hn!JUee.fgSX");
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.Window_c7310d9d21e74527b98dbbbb31e942f6.WindowWrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler10");


        logger.Log("C6vi-j}Xs`6}F)-~P}nR");
        // Objects 1664 and 1032 are both registered for use first and then for touch. This gives
        // used handlers 10 and 11 and touched handlers 11 and 12.
        LogicUtils.AddEventHandler(this, Collection.Get(1664).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUsed", "OnObjectUsedHandler10");


        logger.Log("Ku;YiwrjwT:*Vx30/Q=?");
        LogicUtils.AddEventHandler(this, Collection.Get(1032).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUsed", "OnObjectUsedHandler11");


        logger.Log("U2J_T##yTMz0Q5oROPtI");
        LogicUtils.AddEventHandler(this, Collection.Get(1664).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler11");


        logger.Log("ao?`R9F*q1m(=XTZ_}}S");
        LogicUtils.AddEventHandler(this, Collection.Get(1032).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler12");


        logger.Log("B]T/kHo?HOzS1GUtuN/}");
        // The clock and the plant each subscribe to both use and touch. Their touched handlers, 13
        // and 14, come in the opposite order from their used handlers, 12 and 13.
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.PropBigClock_d2544954eb574350ae7b96d41d46df15.PropBigClockWrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUsed", "OnObjectUsedHandler12");


        logger.Log("hPWOv0Uv9%Y1!`G*h{_]");
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.PropPlant03_6423e7e67bf5429dbb8d31a66d57aebf.PropPlant03Wrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUsed", "OnObjectUsedHandler13");


        logger.Log("U9bjMKNSUFkY))P13P|s");
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.PropPlant03_6423e7e67bf5429dbb8d31a66d57aebf.PropPlant03Wrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler13");


        logger.Log(",L?x,uQ($i`fylFhpz]u");
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.PropBigClock_d2544954eb574350ae7b96d41d46df15.PropBigClockWrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler14");


        logger.Log("w^*T_OVTxcc?sHfzB[sZ");
        // The bed's use and touch registrations are adjacent. They take used handler 14 and
        // touched handler 15.
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.PropSingleBedYellow_1b55822b4278419ba047e84fe1aed360.PropSingleBedYellowWrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUsed", "OnObjectUsedHandler14");


        logger.Log("X%3KAG#vBO_g]A2h8zcd");
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.PropSingleBedYellow_1b55822b4278419ba047e84fe1aed360.PropSingleBedYellowWrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler15");


        logger.Log("9[,f17x3.mh.L!?*)3Qx");
        // For the image, touch is registered before use, the reverse of the bed just above. The
        // image gets touched handler 16 and used handler 15.
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.VarwinImage_a04929dca29d4babbbd1fb979d93af47.VarwinImageWrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler16");


        logger.Log("#Gys~FfSN5;`h0`|=z[V");
        LogicUtils.AddEventHandler(this, Collection.Get("Varwin.Types.VarwinImage_a04929dca29d4babbbd1fb979d93af47.VarwinImageWrapper")
.GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUsed", "OnObjectUsedHandler15");


        logger.Log("|dP{:gKngYV[P/fmynr5");
        // The final four registrations cover objects 1970 and 1975, use first and then touch. They
        // bring the highest suffixes: OnObjectUsedHandler17 and OnObjectTouchedHandler18.
        LogicUtils.AddEventHandler(this, Collection.Get(1970).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUsed", "OnObjectUsedHandler16");


        logger.Log("Y/``Dmi,IWY?fK6b_`})");
        LogicUtils.AddEventHandler(this, Collection.Get(1975).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectUsed", "OnObjectUsedHandler17");


        logger.Log("=%DZ9Lya(*FVi87+.GdX");
        LogicUtils.AddEventHandler(this, Collection.Get(1970).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler17");


        logger.Log("mN0g{jL@E%f`r6Sv0=o8");
        LogicUtils.AddEventHandler(this, Collection.Get(1975).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>(), "OnObjectTouched", "OnObjectTouchedHandler18");


        // Closes the scope opened at the top with the same logger instance. This step is reached
        // only if every preceding registration returned normally.
        BlocklyLogger.ExitScope(logger);
    }

    #endregion
}
}
