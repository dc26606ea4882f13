/*
 * Part of a scene-logic class. Setup subscribes a ValueChanged handler on each scene variable and
 * then starts a set of coroutines that run side by side. PrepareScene runs a fixed chain of
 * preparation coroutines, each one finishing before the next begins. A grab handler turns gravity
 * on and kinematic mode off for the object with id 1720, so physics then moves it.
 */
using System.Collections;

using Varwin;
using Varwin.Core.Behaviours.ConstructorLib;
using Varwin.Models.Data;
using Varwin.Public;
using UnityEngine.AI;
using Varwin.Core.Behaviours;
using UnityEngine;
using Varwin.UI;

namespace Varwin
{
    public partial class LogicOfScene122 : SceneLogic
    {
        /// <summary>
        /// Runs when an object is grabbed. The hand and sender arguments are not read, so every
        /// grab does the same thing to object 1720.
        /// </summary>
        private IEnumerator OnObjectGrabbedHandler1(object hand, Wrapper sender)
        {
            var logger = BlocklyLogger.EnterScope("uWl1Qw|10-2DjW9xw5f5");
            logger.Log("BYC3P)S6~$BktMw-;qL*");
            // Each setter looks up the object and its PhysicsBehaviour again instead of reusing a
            // reference. Gravity is enabled first, and kinematic mode is switched off second.
            Collection.Get(1720).GetBehaviour<Varwin.Core.Behaviours.ConstructorLib.PhysicsBehaviour>().GravitySetter =
                Varwin.Core.Behaviours.ConstructorLib.PhysicsBehaviour.Gravity.Enabled;
            logger.Log("l(~/by=Xa?{/n,Gqy4X(");
            Collection
                .Get(1720)
                .GetBehaviour<
                    Varwin.Core.Behaviours.ConstructorLib.PhysicsBehaviour
                >()
                .KinematicSetter = Varwin.Core.Behaviours.ConstructorLib.PhysicsBehaviour.Kinematic.Disabled;
            // The scope is closed only on the normal path. If either setter throws, the coroutine
            // ends before this line.
            BlocklyLogger.ExitScope(logger);
            // Because nothing is yielded before the end, the whole handler completes within the
            // frame it starts.
            yield break;
        }

        protected override IEnumerator PrepareScene()
        {
            // Each yield return StartCoroutine waits for the child coroutine to finish. Variables
            // are therefore initialised before any text is set, and exits are chosen only after
            // the reflection pictures are listed.
            yield return StartCoroutine(InitializeVariables());
            yield return StartCoroutine(SetText());
            yield return StartCoroutine(ListReflectionPictures());
            yield return StartCoroutine(ChooseExit());
            yield return StartCoroutine(HideReflections());
            yield return StartCoroutine(RotateCorridors());
            // The final null yield delays the completion of preparation by one more frame.
            yield return null;
        }

        /// <summary>
        /// Both platform-switch overrides are empty, so switching between VR and desktop triggers
        /// no scene logic.
        /// </summary>
        protected override void OnPlatformModeChangedToVr() { }

        protected override void OnPlatformModeChangedToDesktop() { }

        protected override void Setup()
        {
            // Subscribing before the coroutines start matters. StartCoroutine runs each body up to
            // its first yield immediately, so any variable changes made there still reach their
            // handlers.
            Zvuki_labirinta.ValueChanged += OnValueChanged__Zvuki_labirinta;
            Tsitati.ValueChanged += OnValueChanged__Tsitati;
            Spisok_vikhodov.ValueChanged += OnValueChanged__Spisok_vikhodov;
            obekti_v_labirinte.ValueChanged += OnValueChanged__obekti_v_labirinte;
            kartinki_refleksiya.ValueChanged += OnValueChanged__kartinki_refleksiya;
            zoni_zvukov_labirinta.ValueChanged += OnValueChanged__zoni_zvukov_labirinta;
            START.ValueChanged += OnValueChanged__START;
            Tekst_s_tsitatami.ValueChanged += OnValueChanged__Tekst_s_tsitatami;
            nomer_tsitati.ValueChanged += OnValueChanged__nomer_tsitati;
            Spisok_vikhodov_KARTA.ValueChanged += OnValueChanged__Spisok_vikhodov_KARTA;
            noti.ValueChanged += OnValueChanged__noti;
            sluchainaya_tsitata.ValueChanged += OnValueChanged__sluchainaya_tsitata;
            schyotchik_dlya_poiska_tsitati.ValueChanged +=
                OnValueChanged__schyotchik_dlya_poiska_tsitati;
            Tochka_vikhoda_KARTA.ValueChanged += OnValueChanged__Tochka_vikhoda_KARTA;
            Taimer.ValueChanged += OnValueChanged__Taimer;
            vibor_vikhoda.ValueChanged += OnValueChanged__vibor_vikhoda;
            Kopiya_tsitat.ValueChanged += OnValueChanged__Kopiya_tsitat;
            Dostizheniya_s_tsitatami.ValueChanged += OnValueChanged__Dostizheniya_s_tsitatami;
            naidennii_tekst.ValueChanged += OnValueChanged__naidennii_tekst;
            Tochka_vikhoda.ValueChanged += OnValueChanged__Tochka_vikhoda;
            FINISh.ValueChanged += OnValueChanged__FINISh;
            Podschyot_naidennikh_tsitat.ValueChanged +=
                OnValueChanged__Podschyot_naidennikh_tsitat;
            // None of these coroutines is awaited. They all begin in this call and then run side
            // by side.
            StartCoroutine(RunTimer());
            StartCoroutine(SceneLogobjectStart());
            StartCoroutine(BlinkLight());
            StartCoroutine(BlinkIndicatorRoutine());
            StartCoroutine(CollectorTeleportRoutine());
            StartCoroutine(START_0(0));
            StartCoroutine(START_6(0));
            StartCoroutine(START_Update_7(0));
        }
    }
}
