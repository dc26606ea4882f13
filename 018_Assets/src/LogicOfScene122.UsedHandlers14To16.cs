/*
 * Three coroutine handlers for this scene react when an object is used, each taking the hand and
 * the used object as the sender. Every handler opens a logging scope on entry, logs before each
 * step and closes the scope once its last step has run. The first plays one randomly chosen item
 * from the list in noti. The second matches the sender against five specific objects, writes a
 * matching message to panel 1996 and waits for Refleksiya to finish. The third plays object 1974,
 * locks objects 1970 and 1975 against further use and touch, then spins, shrinks and starts moving
 * 1975.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Varwin;
using Varwin.Public;
using Varwin.WWW;
using Varwin.UI;
using Varwin.Models.Data;
using Varwin.ECS.Systems;
using VarwinPrototype.InteractionLibrary;
using VarwinPrototype.InputUI;
using VarwinPrototype.MotionLibrary;
using VarwinPrototype.MovementLibrary;
using VarwinPrototype.ObjectOperationsLibrary;
using VarwinPrototype.ObjectDataLibrary;
using VarwinPrototype.TransformationLibrary;
using VarwinPrototype.ParticleSystemsLibrary;
using VarwinPrototype.ProceduralLibrary;
using VarwinPrototype.TransportLibrary;
using VarwinPrototype.TriggersLibrary;
using VarwinPrototype.UserInterfaceLibrary;
using Varwin.Core.Logic;
using VarwinPrototype.CharacterControllerLibrary;
using VarwinPrototype.GatesLibrary;

namespace Varwin
{
    public partial class LogicOfScene122 : SceneLogic
    {
        private IEnumerator OnObjectUsedHandler14(object hand, Wrapper sender)
        {
			IBlocklyLogger logger = BlocklyLogger.EnterScope("#boKt(p:1Y=swJV$Vn[N");
			logger.Log("I!Pn+B^];%)8yDSct[1A");
            // One item is drawn from noti's list on each use and played at once; nothing is waited
            // on, so the coroutine ends in the same frame.
            VList.GetRandomItem(noti.Value, false).Play();
            BlocklyLogger.ExitScope(logger);
            yield break;
        }

        private IEnumerator OnObjectUsedHandler15(object hand, Wrapper sender)
        {
			IBlocklyLogger logger = BlocklyLogger.EnterScope("-G(3q-_F.!F`eywtRhtU");
			logger.Log("=PZ}%5ZBwbLp`_]PZ3$9");
            // The sender is checked against 1869, 1865, 1871, 1873 and 1867 in that order, and
            // only the first match runs. A sender that matches none of them changes no text and
            // starts no coroutine.
            if (VCompare.NotEmpty(VCompare.Equals(sender, Collection.Get(1869))))
            {
                logger.Log("d}Sm71[%EFD^gUN~GbH+");
                // Panel 1996 is shared by all five branches, so each use overwrites whatever
                // message the last matching use left there.
                Collection.Get(1996).PanelText = "Уперся ты в лабиринт осознания и чувствуешь себя нейтрально,\nчто вполне нормально.\nИногда нет сразу ответа на все вопросы, но это часть процесса.\nМожет быть, дальнейшее путешествие станет более ярким!";
                logger.Log("|NWV8t{KYD^k)q@Z.3as");
                // The scope stays open until Refleksiya, given the same sender, has finished,
                // because ExitScope only runs after this nested coroutine completes.
                yield return StartCoroutine(Refleksiya(sender));
            }
            else
            {
                // Same pattern as the branch above: set panel 1996's message for this object, then
                // wait on Refleksiya.
                if (VCompare.NotEmpty(VCompare.Equals(sender, Collection.Get(1865))))
                {
                    logger.Log("MU0`J3W-i|%}Af}|CI7;");
                    Collection.Get(1996).PanelText = "Прекрасно видеть тебя улыбающимся после знакомства с лабиринтом осознания!\nКажется, ты нашёл что-то вдохновляющее или поразительное.\nНе переставай улыбаться и вперёд к новым открытиям!";
                    logger.Log("0!{pLHGF6*=}9G1KOMCC");
                    yield return StartCoroutine(Refleksiya(sender));
                }
                else
                {
                    if (VCompare.NotEmpty(VCompare.Equals(sender, Collection.Get(1871))))
                    {
                        logger.Log("A+88r{J7A~93Ap%+#nh+");
                        Collection.Get(1996).PanelText = "Ой-ой, похоже, лабиринт осознания тебя не слишком порадовал.\nНе расстраивайся, в этом мире есть место и для сложностей.\nВозможно, это вызов для тебя поиска новых путей и решений! ";
                        logger.Log("-pdW.RfrF9W*)(/CF=(!");
                        yield return StartCoroutine(Refleksiya(sender));
                    }
                    else
                    {
                        if (VCompare.NotEmpty(VCompare.Equals(sender, Collection.Get(1873))))
                        {
                            logger.Log("~eo/#8:!sFLo[o6O`xEl");
                            Collection.Get(1996).PanelText = "Ох, грустно видеть, что лабиринт осознания призвал у тебя такие чувства.\nНо не печалься, важно помнить, что через тёмные моменты можно пройти,\nи встречаются они для нашего развития и роста.";
                            logger.Log("M{7LtroEzL/=;V8/|d/c");
                            yield return StartCoroutine(Refleksiya(sender));
                        }
                        else
                        {
                            if (VCompare.NotEmpty(VCompare.Equals(sender, Collection.Get(1867))))
                            {
                                logger.Log("-9S:rxrZi}2w2X0T~XKm");
                                Collection.Get(1996).PanelText = "Ого, смех не покидает тебя даже после знакомства с лабиринтом осознания!\nНаверное, ты увидел что-то необычное или смешное в этом опыте.\nПродолжай радоваться и веселиться!";
                                logger.Log("jCm_#5MTxPyDCLcO}tI{");
                                yield return StartCoroutine(Refleksiya(sender));
                            }
                        }
                    }
                }
            }
            BlocklyLogger.ExitScope(logger);
        }

        private IEnumerator OnObjectUsedHandler16(object hand, Wrapper sender)
        {
			IBlocklyLogger logger = BlocklyLogger.EnterScope(";og}$(y6Q^py,=rh9.])");
			logger.Log("_z_.2{RZks_+VY?OOAT;");
            // Object 1974 starts playing first, before any interaction settings change.
            Collection.Get(1974).Play();
            logger.Log("dzZwj1,GfvpBW)|J?Od^");
            // Using and touching are switched off on both 1970 and 1975 before the rotation is
            // awaited. Neither object can then be used or touched while 1975 is still animating.
            Collection.Get(1970).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>().UsingSetter = Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour.Using.NotUsable;
            logger.Log("tx71SegI)#O,[OZ3!U8|");
            Collection.Get(1970).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>().TouchingSetter = Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour.Touching.NotTouchable;
            logger.Log("%yx^ue{qj)xjRBElz_3/");
            Collection.Get(1975).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>().TouchingSetter = Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour.Touching.NotTouchable;
            logger.Log("C-^s!_@2(%Re?n31z#rm");
            Collection.Get(1975).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour>().UsingSetter = Varwin.Core.Behaviours.ConstructorLib.InteractionBehaviour.Using.NotUsable;
            logger.Log("n#td[_cOz~oVcI%si^fJ");
            // The yield holds the handler here until the rotation finishes. One full 360-degree
            // turn around Y at speed 90 takes 360 / 90 = 4 units of the speed's time base.
            yield return StartCoroutine(Collection.Get(1975).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.RotateBehaviour>().RotateAroundAxisByAngleWithSpeed(Varwin.Core.Behaviours.ConstructorLib.RotateBehaviour.Axis.Y, 360, 90));
            logger.Log("COnF,}|tx`6JasxtC|tC");
            // Rotation is stopped explicitly once the awaited turn has returned, before the scale
            // changes.
            Collection.Get(1975).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.RotateBehaviour>().StopAnyRotation();
            logger.Log("{~.},Ka@,duv}?hD*_eo");
            // The scale is set outright to 0.1 on every axis, not multiplied, so the result is the
            // same whatever size 1975 had before.
            Collection.Get(1975).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.ScaleBehaviour>().SetScale(DynamicCast.ConvertToVector3(0.1, 0.1, 0.1));
            logger.Log("tTGI8{Cv9Q!?9wYWsW=H");
            // The move along Y at speed 1 is started but not yielded on, so the scope closes right
            // away while 1975 keeps moving.
            Collection.Get(1975).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.MotionBehaviour>().MoveByAxisWithSpeed(Varwin.Core.Behaviours.ConstructorLib.MotionBehaviour.Axis.Y, 1);
            BlocklyLogger.ExitScope(logger);
        }
    }

}
