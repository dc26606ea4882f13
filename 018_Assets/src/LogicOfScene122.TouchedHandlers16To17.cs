/*
 * Two touch-handler coroutines for the scene, each wrapped in a Blockly logger scope that is
 * entered first and exited last. The first compares the sender against five reaction objects in
 * order, writes the matching feedback message to the panel of object 1996, and waits for
 * Refleksiya to finish. The second plays object 1974 and blocks use and touch on objects 1970 and
 * 1975. It then spins object 1975, shrinks it and starts moving it along Y, in that order.
 */
using Varwin.Core.Behaviours.ConstructorLib;

namespace Varwin
{
    public partial class LogicOfScene122 : SceneLogic
    {
        private System.Collections.IEnumerator OnObjectTouchedHandler16(Wrapper sender)
        {
            // The scope opened here closes only at the end of the method, after any awaited
            // Refleksiya run has finished, so the log scope covers the whole reaction.
            IBlocklyLogger logger = BlocklyLogger.EnterScope("u^=g1!P4}9c]|mBm.T`D");
            /// Logger - Вывод сообщения
            logger.Log("Ol+DeTtA.#@5Y={CgT-_");
            /// If - Инициализация блока "если"
            if (VCompare.NotEmpty(VCompare.Equals(sender, Collection.Get(1869))))
            {
                // Because the branches form an else-if chain, only the first object equal to the
                // sender is handled. A sender that matches none of the five only enters and leaves
                // the logger scope.
                logger.Log("*sjFXhrEhnZqO.h7-+uw");
                /// Set - Установление значения
                Collection.Get(1996).PanelText = "Уперся ты в лабиринт осознания и чувствуешь себя нейтрально,\nчто вполне нормально.\nИногда нет сразу ответа на все вопросы, но это часть процесса.\nМожет быть, дальнейшее путешествие станет более ярким!";
                // The panel text is set before Refleksiya starts, so the message is already in
                // place when that action runs. The yield return holds this handler until
                // Refleksiya completes.
                logger.Log("~0E3/]Q#OK97z:e%$Gw=");
                /// Блок вызова пользовательского действия
                yield return StartCoroutine(Refleksiya(sender));
            }
            else if (VCompare.NotEmpty(VCompare.Equals(sender, Collection.Get(1865))))
            {
                // Each branch differs only in the object compared and the message written; this
                // one answers the smiling reaction.
                logger.Log(";`$a8q[w~DbAEeZ[vY^a");
                /// Set - Установление значения
                Collection.Get(1996).PanelText = "Прекрасно видеть тебя улыбающимся после знакомства с лабиринтом осознания!\nКажется, ты нашёл что-то вдохновляющее или поразительное.\nНе переставай улыбаться и вперёд к новым открытиям!";
                logger.Log("BYY7qcYQS[F~2{Um.D5%");
                /// Блок вызова пользовательского действия
                yield return StartCoroutine(Refleksiya(sender));
            }
            else if (VCompare.NotEmpty(VCompare.Equals(sender, Collection.Get(1871))))
            {
                logger.Log("80;Q_1gw1j-m;MDnS..z");
                /// Set - Установление значения
                Collection.Get(1996).PanelText = "Ой-ой, похоже, лабиринт осознания тебя не слишком порадовал.\nНе расстраивайся, в этом мире есть место и для сложностей.\nВозможно, это вызов для тебя поиска новых путей и решений! ";
                logger.Log("bhlIT}UJlWiX!Pl{[keu");
                /// Блок вызова пользовательского действия
                yield return StartCoroutine(Refleksiya(sender));
            }
            else if (VCompare.NotEmpty(VCompare.Equals(sender, Collection.Get(1873))))
            {
                logger.Log("s!B?BA3kG~Z3m%H1^%~M");
                /// Set - Установление значения
                Collection.Get(1996).PanelText = "Ох, грустно видеть, что лабиринт осознания призвал у тебя такие чувства.\nНо не печалься, важно помнить, что через тёмные моменты можно пройти,\nи встречаются они для нашего развития и роста.";
                logger.Log("P)jdp8:Wtcjp@Pn/~!R-");
                /// Блок вызова пользовательского действия
                yield return StartCoroutine(Refleksiya(sender));
            }
            else if (VCompare.NotEmpty(VCompare.Equals(sender, Collection.Get(1867))))
            {
                logger.Log("!MZ28A5;4,xD^P!I1[-M");
                /// Set - Установление значения
                Collection.Get(1996).PanelText = "Ого, смех не покидает тебя даже после знакомства с лабиринтом осознания!\nНаверное, ты увидел что-то необычное или смешное в этом опыте.\nПродолжай радоваться и веселиться!";
                logger.Log("NV{#F%unjzwruQTdgG@_");
                /// Блок вызова пользовательского действия
                yield return StartCoroutine(Refleksiya(sender));
            }

            // Every path reaches this line, including the case where no object matches.
            BlocklyLogger.ExitScope(logger);
        }

        private System.Collections.IEnumerator OnObjectTouchedHandler17(Wrapper sender)
        {
            IBlocklyLogger logger = BlocklyLogger.EnterScope("0rw^~Cvp_?zIsi(VBKTS");
            /// Logger - Вывод сообщения
            logger.Log("7p}b+)TzD/@T])F71euQ");
            /// Call - Вызов метода
            Collection.Get(1974).Play();
            // Use and touch are turned off on objects 1970 and 1975 before the animation, so
            // neither object can be used or touched while the sequence below plays.
            logger.Log(".F-h:L`$k.!ca;VDr?!o");
            /// Set - Установление значения
            Collection.Get(1970).GetBehaviour<InteractionBehaviour>().UsingSetter = InteractionBehaviour.Using.NotUsable;
            logger.Log("_Lntwb{ON^b|#hkZaEV`");
            /// Set - Установление значения
            Collection.Get(1970).GetBehaviour<InteractionBehaviour>().TouchingSetter = InteractionBehaviour.Touching.NotTouchable;
            logger.Log("=soj3VB,KB`*Etm6sM,f");
            /// Set - Установление значения
            Collection.Get(1975).GetBehaviour<InteractionBehaviour>().UsingSetter = InteractionBehaviour.Using.NotUsable;
            logger.Log("I]|iqnHWrJ1*=tv(QC%G");
            /// Set - Установление значения
            Collection.Get(1975).GetBehaviour<InteractionBehaviour>().TouchingSetter = InteractionBehaviour.Touching.NotTouchable;
            logger.Log("Kbz9ebDh.#Y_d2T(50ny");
            /// Блок запуска корутины
            yield return StartCoroutine(Collection.Get(1975).GetBehaviour<RotateBehaviour>().RotateAroundAxisByAngleWithSpeed(RotateBehaviour.Axis.Y, 360, 90));
            // This line is reached only after the awaited rotation has turned 360 around Y at
            // speed 90. StopAnyRotation then halts any rotation still active on object 1975.
            logger.Log("/QshVpxQDA{p5~Q?hpRi");
            /// Call - Вызов метода
            Collection.Get(1975).GetBehaviour<RotateBehaviour>().StopAnyRotation();
            // The scale is set only after the rotation has stopped, because the steps run in
            // order.
            logger.Log("kjHn)yUGZNdcFhex7zVr");
            /// Set - Установление значения
            Collection.Get(1975).GetBehaviour<ScaleBehaviour>().SetScale(DynamicCast.ConvertToVector3(0.1, 0.1, 0.1));
            logger.Log("q{zMYdi}f7hd9{U?euqA");
            /// Call - Вызов метода
            Collection.Get(1975).GetBehaviour<MotionBehaviour>().MoveByAxisWithSpeed(MotionBehaviour.Axis.Y, 1);
            BlocklyLogger.ExitScope(logger);
        }
    }
}
