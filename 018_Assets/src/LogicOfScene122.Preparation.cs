/*
 * Sets up the scene's working data and a few scene actions as Unity coroutines in a partial class
 * of the scene logic. InitializeVariables starts three nested coroutines that fill list variables
 * from the children of scene objects, seed the quote list and reset flags, then waits on a shared
 * counter until all have reported back. The ChooseExit variants pick one random index and use it
 * in both the exit list and the map list, then teleport the player, while the other coroutines
 * rotate the corridors, refresh the reflection picture list or deactivate objects. Each method
 * wraps its steps in a BlocklyLogger scope and logs before each step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Varwin;
using Varwin.Core.Behaviours.ConstructorLib;
using Object = System.Object;

namespace Varwin
{
    public partial class LogicOfScene122 : SceneLogic
    {
        /// <summary>
        /// Yields null while any nested coroutine is unfinished and yields true as its last value.
        /// A caller that runs it with yield return or StartCoroutine can continue only once all the
        /// variables below are assigned.
        /// </summary>
        IEnumerator InitializeVariables()
        {
            // Shared by the three local coroutines, which capture it. It is raised once before
            // each StartCoroutine and lowered once by each coroutine, so it returns to zero only
            // after every started coroutine has run its body.
            var runningCoroutinesCounter = 0;

            // Fills the sound list and the sound zone list with the children of two scene objects.
            // Each .Value is replaced outright, so running it again drops the previous contents
            // rather than appending to them.
            IEnumerator DeclareSounds()
            {
                // EnterScope is paired with the ExitScope below, and each logger.Log line marks
                // the step that follows it.
                var logger = BlocklyLogger.EnterScope("}K1hY2?0@O+`}ALeX2-[");

                logger.Log("`(;GyIw8{f)H}Yp:z#7i");
                logger.Log("U{_se+NRl2lw8;TyN$/~");
                        Zvuki_labirinta.Value = Collection.GetChildren(Collection.Get(1618));
                logger.Log("}h4AJ;/e8f[Vl|KrM8Nz");
                        zoni_zvukov_labirinta.Value = Collection.GetChildren(Collection.Get(1617));
                BlocklyLogger.ExitScope(logger);

                // The counter is lowered before the yield, so the body has finished its work by
                // the time InitializeVariables sees the change.
                runningCoroutinesCounter--;
                yield return null;
            }

            // Seeds the quote text, resets the START flag, and fetches the quote label objects and
            // the quote achievement objects, all before its single yield.
            IEnumerator DeclareQuotes()
            {
                var logger = BlocklyLogger.EnterScope("YHxCd!3gV!P_Vrx*In`R");

                logger.Log("1~7M_6T%dP_#?A{PsMrv");
                logger.Log("cVTUSSux/]lzQLhX%x](");
                        // Quotes are plain strings in a List<object> so they can be stored in the
                        // same kind of variable as the object lists. An embedded \n splits a quote
                        // across two lines wherever the text is shown.
                        Tsitati.Value = new List<object>
                        {
                            "Осознание - ключ к свободе мысли",
                            "В момент осознания происходит пробуждение сознания",
                            "Осознание проливает свет на затемненные уголки\nнашего внутреннего мира",
                            "В каждом акте осознания мы ощущаем прикосновение истины",
                            "Осознание меняет направление ветра в нашем парусе жизни",
                            "Осознание - это звезда,\nосвещающая путь к пониманию",
                            "Волны осознания разбивают берега наших ограничений",
                            "Осознание расширяет границы восприятия\nи позволяет увидеть мир в новом свете",
                            "В гармонии с осознанием\nмы становимся частью природы своей души",
                            "Когда мы познаем себя,\nначинается театр осознания",
                            "В каждой звезде осознания\nмы находим частицу вселенной своей сущности",
                            "Осознание - это оголённая жемчужина нашего бытия",
                            "В осознании мы видим своё отражение\nи начинаем понимать свою истинную суть",
                            "Осознание - это ключ к двери внутреннего мира,\nкоторую каждый должен отпереть самостоятельно",
                            "В каждом листе осознания мы находим след нашего прошлого\nи обещание будущего",
                            "Самое важное в жизни - это не то, что у тебя есть, а кем ты являешься",
                            "Иногда самое сильное действие - это ничего не делать",
                            "Жизнь как океан: иногда спокойна, \nиногда бурлит, но всегда полна возможностей",
                            "Время лечит, время меняет, \nвремя научит ценить то, что считали незначительным",
                            "Иногда радугу видно только после дождя.\nНе унывай во время грозы",
                            "Счастье находится в мелочах,\nнаучись видеть красоту в обыденном",
                            "Лучший способ предсказать будущее - создать его",
                            "Иногда нужно потеряться, чтобы найти себя",
                            "Пусть уходящее время станет тобой не кем-то прошлым, а кем-то лучшим",
                            "Всегда есть выбор: усмотреть препятствия или увидеть возможности",
                            "Секрет счастья в умении принимать себя таким, \nкакой ты есть, и стремиться к лучшему",
                            "Цель - это не финишная лента,\nа повод начать новый забег",
                            "Смотри на мир вокруг себя не глазами, а сердцем",
                            "Иногда лучшие решения находятся в самых неожиданных местах",
                            "Любовь - это не только эмоция,\nэто выбор и действие",
                            "Отчаяние - единственный спутник\nв пустоте твоей души",
                            "Тьма ждет тебя в конце каждого туннеля,\nчтобы поглотить тебя целиком",
                            "Когда ты чувствуешь, что тебя охраняют тени,\nэто уже слишком поздно",
                            "Каждое дыхание - напоминание о том,\nчто смерть неспешно подкрадывается",
                            "Улыбка твоего отражения в зеркале -\n- предвестие твоего исчезновения",
                            "Взгляд темной души никогда не оставит тебя в покое",
                            "Шепот ветра в лесу - не ласка природы,\nа предвестие грядущей беды",
                            "Внутри тебя спрятано что-то зловещее, \nготовое вырваться наружу",
                            "Тень, следящая за тобой, не устает ждать своего момента",
                            "Сознание твоего бессилия - самая настоящая боль",
                            "Сквозь тени слышно зловещее хихиканье,\nоно приближается к тебе",
                            "От одиночества\nв углу комнаты начинают расти чудовища",
                            "Запах твоего страха привлекает нечисть, \nоставайся в покое",
                            "Не представляй себе, что кроется во мраке.\nТам твои худшие кошмары",
                            "Когда затмение закрывает солнце -\n- это знак, что душа уже ушла",
                            "Твоя боль - пища для темного,\nчто безжалостно ждет своего обеда",
                            "Осознание своих ошибок порой более мучительно, чем их совершение",
                            "Познание истины часто приносит больше страданий, чем ложь, которой мы обманываем себя",
                            "Сознание своей ничтожности в огромной вселенной может вызвать апатию и отчаяние",
                            "Самое печальное осознание — это понимание того, что мы не можем изменить прошлое",
                            "Иногда осознание своих слабостей делает нас более уязвимыми перед жестокостью мира",
                            "Чем глубже мы погружаемся в суть вещей, тем больше открываем для себя тьмы внутри себя",
                            "Осознание того, что мы не можем контролировать все аспекты своей жизни, может вызвать чувство беспомощности",
                            "Иногда осознание того, что все пройдет, может быть более ужасным, чем ожидание неизбежного",
                            "Осознание времени, потраченного впустую, может быть тяжелым бременем на пути к самосовершенствованию",
                            "Самое страшное осознание — это осознание бессмысленности всего сущего",
                            "Осознание - это ключ к преодолению любых препятствий и достижению высот успеха",
                            "Только осознав свои ошибки, можно начать путь к самосовершенствованию.",
                            "Чем глубже твоё осознание, тем яснее становится твоя жизнь",
                            "Осознание своих целей и мечтаний помогает двигаться к ним с уверенностью и настойчивостью",
                            "Истинное счастье приходит к тем, кто осознает и ценит то, что имеет.",
                            "Осознание важности момента делает жизнь насыщенной и яркой",
                            "Принимай решения осознанно, чтобы их результаты были более благоприятными",
                            "Осознание своих эмоций поможет контролировать их и не дать им управлять тобой",
                            "Познание себя - первый шаг к саморазвитию и самопознанию",
                            "Лишь осознав своё значение, ты сможешь по-настоящему сиять"
                        };
                logger.Log("bu?I/7c8z@4|f,vr;[Z#");
                        // START is set to false each time this runs, which resets the flag on
                        // every initialization.
                        START.Value = false;
                logger.Log("VIWG4rLPTWQW-.{G:?3}");
                        Tekst_s_tsitatami.Value = Collection.GetChildren(Collection.Get(1060));
                logger.Log("8_RqMRL=f6g!c`MoxtnO");
                        // Starts as a new empty list rather than a copy of Tsitati, so it holds
                        // nothing until other logic adds entries.
                        Kopiya_tsitat.Value = new List<object>();
                logger.Log("mP4}mJkuQ7@NVeAP%O_l");
                        Dostizheniya_s_tsitatami.Value = Collection.GetChildren(Collection.Get(1667));
                BlocklyLogger.ExitScope(logger);

                runningCoroutinesCounter--;
                yield return null;
            }

            // Fills noti with the children of one scene object. Like the other local coroutines,
            // it does all its work before its only yield.
            IEnumerator DeclareNotes()
            {
                var logger = BlocklyLogger.EnterScope("9vNG`X0Y`FC3|ND(xU.5");

                logger.Log("VA+Mk%4]!uk2+$KQ*]y,");
                logger.Log("1D3Lc/mWp;$fWx[K3)u=");
                        noti.Value = Collection.GetChildren(Collection.Get(1828));
                BlocklyLogger.ExitScope(logger);

                runningCoroutinesCounter--;
                yield return null;
            }

            // Each increment comes before its StartCoroutine. Unity runs a started coroutine at
            // once up to its first yield, and these bodies lower the counter before yielding, so
            // the count goes 1→0 three times in a row.
            runningCoroutinesCounter++;
            StartCoroutine(DeclareSounds());
            runningCoroutinesCounter++;
            StartCoroutine(DeclareQuotes());
            runningCoroutinesCounter++;
            StartCoroutine(DeclareNotes());

            // With the bodies as they stand, the counter is already 0 here, so the loop does not
            // iterate. It only waits if a body is changed to yield before its decrement.
            while (runningCoroutinesCounter > 0)
            {
                yield return null;
            }

            // Yielding true instead of ending the enumerator gives the caller one final value and
            // costs one more resume.
            yield return true;
        }
        
        /// <summary>
        /// Rebuilds both exit lists each call, so changes to the children of either parent are
        /// picked up. It then teleports the player and sets the label text, all before the one
        /// yield.
        /// </summary>
        IEnumerator ChooseExit() // Объявление функции "Выбор варианта телепорта и телепорт на карте"
        {
            var logger = BlocklyLogger.EnterScope("AfKbuk1z%i2-`6eU0Lxd");

            logger.Log("H?upp}ZCLDy??wf*Wmqr");
            logger.Log("kw,S{Q7p72$aYb52$B`n");
                    Spisok_vikhodov.Value = Collection.GetChildren(Collection.Get(1296)); // Заполняем Список выходов ребенками точки выхода.
                logger.Log("T7s_2G3LGGX-z%$aSOK/");
                    Spisok_vikhodov_KARTA.Value = Collection.GetChildren(Collection.Get(1303)); // Заполняем Список выходов карты ребенками точки выхода карты.
                logger.Log("xw~-1yFl5-k~*$#|zHDL");
                    // The draw starts at 1, and the next line subtracts 1 to get a zero-based
                    // index. For example, with four exits a draw of 3 selects index 2.
                    vibor_vikhoda.Value = VMath.RandomInt(1, Spisok_vikhodov.Value.Count); // Выбираем в случаном порядке вариант телепорта.
                logger.Log("qA7Nvc`{;5)N@|cY,gVS");
                    // The same index is used for both lists, so the map point matches the exit
                    // point only if both parents list their children in the same order. The map
                    // list must also have at least as many children as the exit list.
                    Tochka_vikhoda.Value = VList.GetItem(Spisok_vikhodov.Value, vibor_vikhoda.Value - 1, false); // Получаем оьъект точки выхода.
                logger.Log(";Q[+@**Q24Suy_(.Vj+o");
                    Tochka_vikhoda_KARTA.Value = VList.GetItem(Spisok_vikhodov_KARTA.Value, vibor_vikhoda.Value - 1, false); // Получаем оьъект точки выхода куарты.
                logger.Log("lGBhp4c(W~C,2Wi2wYYj");
                    // The player moves to the selected exit. The map point is only stored in
                    // Tochka_vikhoda_KARTA for other code to use.
                    Collection.Get(1284).GetBehaviour<MotionBehaviour>().TeleportTo(Tochka_vikhoda.Value); // Телепортация игрока к точке выхода.
                    // The label receives the literal string "False", not a boolean value.
                    Collection.Get(1795).GetBehaviour<LabelBehaviour>().Text = "False"; // Выкл. табличку.
            BlocklyLogger.ExitScope(logger);

            yield return null;

        }
        
        /// <summary>
        /// Starts rotation of the object behind 1664 around Y at speed 15. The method does not stop
        /// that rotation, so repeated calls reissue the same request.
        /// </summary>
        IEnumerator RotateCorridors() // Вращение всех элеменов: корридоров, отражений, потолка и пола
        {
            var logger = BlocklyLogger.EnterScope("mk3(e%yA:S-:=`c?[J;V");

            logger.Log("/G.Z9{t-n|PsB%$_SDI,");
                    Collection.Get(1664).GetBehaviour<RotateBehaviour>().RotateAroundAxisWithSpeed(RotateBehaviour.Axis.Y, 15); // Вращение основных корридоров
            logger.Log(":Vjr3@y?V]eH=C/10)wY");
            BlocklyLogger.ExitScope(logger);

            yield return null;

        }
        
        /// <summary>
        /// Same random pick, paired indices and teleport as ChooseExit, but it does not set the
        /// label text. It uses the same logger scope and messages as ChooseExit.
        /// </summary>
        IEnumerator ChooseExit2()
        {
            var logger = BlocklyLogger.EnterScope("AfKbuk1z%i2-`6eU0Lxd");

            logger.Log("H?upp}ZCLDy??wf*Wmqr");
            logger.Log("kw,S{Q7p72$aYb52$B`n");
                    Spisok_vikhodov.Value = Collection.GetChildren(Collection.Get(1296));
                logger.Log("T7s_2G3LGGX-z%$aSOK/");
                    Spisok_vikhodov_KARTA.Value = Collection.GetChildren(Collection.Get(1303));
                logger.Log("xw~-1yFl5-k~*$#|zHDL");
                    // Lists are zero-based, which is why the draw from 1 is reduced by one on the
                    // next lines. A draw of 1 therefore maps to the first child of each parent.
                    vibor_vikhoda.Value = VMath.RandomInt(1, Spisok_vikhodov.Value.Count);
                logger.Log("qA7Nvc`{;5)N@|cY,gVS");
                    Tochka_vikhoda.Value = VList.GetItem(Spisok_vikhodov.Value, vibor_vikhoda.Value - 1, false);
                logger.Log(";Q[+@**Q24Suy_(.Vj+o");
                    Tochka_vikhoda_KARTA.Value = VList.GetItem(Spisok_vikhodov_KARTA.Value, vibor_vikhoda.Value - 1, false);
                logger.Log("lGBhp4c(W~C,2Wi2wYYj");
                    Collection.Get(1284).GetBehaviour<MotionBehaviour>().TeleportTo(Tochka_vikhoda.Value);
            BlocklyLogger.ExitScope(logger);

            yield return null;

        }
        
        /// <summary>
        /// Replaces kartinki_refleksiya with the current children of the object behind 1874. Any
        /// earlier list assigned there is discarded rather than merged.
        /// </summary>
        IEnumerator ListReflectionPictures() // Обьект reflections
        {
            var logger = BlocklyLogger.EnterScope("3A]}{]QvLIkVMVLEsG/k");

            logger.Log("Isr%fe8bh6`#oVCoNVh0");
            logger.Log("4:~Vece]mBJ%DK[e4PLH");
                    kartinki_refleksiya.Value = Collection.GetChildren(Collection.Get(1874));
            BlocklyLogger.ExitScope(logger);

            yield return null;
            
        }
        
        /// <summary>
        /// Issues the same rotation as RotateCorridors, but both log lines run before the rotate
        /// call instead of one on each side of it.
        /// </summary>
        IEnumerator RotateCorridors2() // Вращение всех элеменов: корридоров, отражений, потолка и пола
        {
            var logger = BlocklyLogger.EnterScope("mk3(e%yA:S-:=`c?[J;V");

            logger.Log("/G.Z9{t-n|PsB%$_SDI,");
            logger.Log(":Vjr3@y?V]eH=C/10)wY");
                    // Speed 15 on the Y axis matches RotateCorridors, so either method leaves the
                    // corridor object rotating the same way.
                    Collection.Get(1664).GetBehaviour<RotateBehaviour>().RotateAroundAxisWithSpeed(RotateBehaviour.Axis.Y, 15); // Вращение основных корридоров
            BlocklyLogger.ExitScope(logger);

            yield return null;

        }
        
        /// <summary>
        /// Behaves like ChooseExit2 line for line: it rebuilds both lists, draws an index, stores
        /// the paired points and teleports the player.
        /// </summary>
        IEnumerator ChooseExit3()
        {
            var logger = BlocklyLogger.EnterScope("AfKbuk1z%i2-`6eU0Lxd");

            logger.Log("H?upp}ZCLDy??wf*Wmqr");
            logger.Log("kw,S{Q7p72$aYb52$B`n");
                    Spisok_vikhodov.Value = Collection.GetChildren(Collection.Get(1296));
                logger.Log("T7s_2G3LGGX-z%$aSOK/");
                    Spisok_vikhodov_KARTA.Value = Collection.GetChildren(Collection.Get(1303));
                logger.Log("xw~-1yFl5-k~*$#|zHDL");
                    // If the exit parent has children in a different order from the map parent,
                    // the stored map point will not correspond to the exit the player reaches.
                    vibor_vikhoda.Value = VMath.RandomInt(1, Spisok_vikhodov.Value.Count);
                logger.Log("qA7Nvc`{;5)N@|cY,gVS");
                    Tochka_vikhoda.Value = VList.GetItem(Spisok_vikhodov.Value, vibor_vikhoda.Value - 1, false);
                logger.Log(";Q[+@**Q24Suy_(.Vj+o");
                    Tochka_vikhoda_KARTA.Value = VList.GetItem(Spisok_vikhodov_KARTA.Value, vibor_vikhoda.Value - 1, false);
                logger.Log("lGBhp4c(W~C,2Wi2wYYj");
                    Collection.Get(1284).GetBehaviour<MotionBehaviour>().TeleportTo(Tochka_vikhoda.Value);
            BlocklyLogger.ExitScope(logger);

            yield return null;

        }
        
        /// <summary>
        /// Refreshes kartinki_refleksiya exactly as ListReflectionPictures does, under the same
        /// logger scope.
        /// </summary>
        IEnumerator ListReflectionPictures2()
        {
            var logger = BlocklyLogger.EnterScope("3A]}{]QvLIkVMVLEsG/k");

            logger.Log("Isr%fe8bh6`#oVCoNVh0");
            logger.Log("4:~Vece]mBJ%DK[e4PLH");
                    kartinki_refleksiya.Value = Collection.GetChildren(Collection.Get(1874));
            BlocklyLogger.ExitScope(logger);

            yield return null;
            
        }
        
        /// <summary>
        /// Deactivates three objects one after another, with a log line before each. None is
        /// activated again here, so showing them again is left to other code.
        /// </summary>
        IEnumerator HideReflections() // Выкл. все отражения улучшений
        {
            var logger = BlocklyLogger.EnterScope(".ISHO`6GJmq~aXsQ8U#v");

            logger.Log("3rWXFYCYEDm5=G@^h5(3");
            logger.Log("?XQg%Xk;7{uGN~Jx@mrT");
                    // Each object is fetched by number at the moment of the call. The order of the
                    // three deactivations only affects the order of the log lines.
                    Collection.Get(1999).Deactivate();
            logger.Log("6|mt1Vo%{Fe6sVp3O.,B");
                    Collection.Get(2001).Deactivate();
            logger.Log("n{!a?C99d*L]z1tdMR#I");
                    Collection.Get(1997).Deactivate();
            BlocklyLogger.ExitScope(logger);

            // All three deactivations happen before this yield, so they take effect in the frame
            // the coroutine is started, and the coroutine ends on its next resume.
            yield return null;
            
        }
    }
}
