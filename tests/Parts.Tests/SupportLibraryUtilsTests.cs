/*
 * Checks the support library's extension methods and static utilities: localized names, child grab
 * state, highlighting, forced drop, bounds, visibility, layers, smooth movement and easing curves,
 * type helpers and the XR node waits. Utilities that return coroutines are started through Run on
 * a throwaway MonoBehaviour. FrameLoop steps or timed runs then advance them, so each test can
 * check what a routine has done after a given number of frames or seconds. Language and platform
 * mode start as the base class sets them and are changed inside the tests whose cases depend on
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SupportLibrary;
using UnityEngine;
using UnityEngine.XR;
using Varwin;
using Varwin.PlatformAdapter;
using Varwin.PlatformAdapter.ControllerInteraction;
using Xunit;

namespace Parts.Tests
{
    // The extension methods and utilities.
    public class SupportLibraryUtilsTests : VarwinTest
    {
        /// <summary>
        /// Starts a routine on a new object's MonoBehaviour; Unity runs it up to its first yield
        /// during this call.
        /// </summary>
        private static Coroutine Run(IEnumerator routine) => Placed("Runner").AddComponent<MonoBehaviour>().StartCoroutine(routine);

        [Fact]
        public void LocalizedNameAndLocaleFollowTheLanguageSetting()
        {
            var lamp = Spawner.Spawn<Wrapper>(Placed("Lamp"), 1).GetGameObject();
            var names = lamp.GetComponent<Varwin.Public.VarwinObjectDescriptor>().DisplayNames;
            names.Add(new LocalizationString { key = SystemLanguage.English, value = "Lamp" });
            names.Add(new LocalizationString { key = SystemLanguage.Russian, value = "Лампа" });
            // The bulb is a plain child of the spawned lamp and takes its localized name from the
            // lamp's display names.
            var part = Placed("Bulb", Vector3.zero, lamp.transform);

            Assert.Equal("Lamp", part.GetVarwinLocalizedName());
            Settings.Instance.Language = "ru";
            Assert.Equal("Лампа", part.GetVarwinLocalizedName());
            Assert.Equal(SystemLanguage.Russian, names.GetCurrentLocale());
            // GetCurrentLocale gives Chinese for cn even though no Chinese name is in the list,
            // and English for de.
            Settings.Instance.Language = "cn";
            Assert.Equal(SystemLanguage.Chinese, names.GetCurrentLocale());
            Settings.Instance.Language = "de";
            Assert.Equal(SystemLanguage.English, names.GetCurrentLocale());
        }

        [Fact]
        public void GrabStateHighlightAndForceDropReachThePlayersControllers()
        {
            var box = Spawner.Spawn<Wrapper>(Placed("Box"), 1);
            var gameObject = box.GetGameObject();
            // VR mode is set before the child grab state is changed; the Detachable added a frame
            // later still ends up not grabbable.
            ProjectData.PlatformMode = PlatformMode.Vr;
            Run(gameObject.transform.SetChildGrabState(false));
            FrameLoop.Step();
            var detachable = Placed("Handle", Vector3.zero, gameObject.transform).AddComponent<Detachable>();
            FrameLoop.Step();
            Assert.False(detachable.IsGrabbable);

            // Highlighting is toggled through the wrapper and shows in the object's Highlighter
            // component.
            box.SetHighlightState(true);
            Assert.True(gameObject.GetComponent<Highlighter>().IsEnabled);
            box.SetHighlightState(false);
            Assert.False(gameObject.GetComponent<Highlighter>().IsEnabled);

            var dropped = false;
            gameObject.AddComponent<GrabbableBehaviour>().OnGrabEndEvent.AddListener(_ => dropped = true);
            // Nothing holds the box yet, so TryForceDrop fails; once the left hand grabs it,
            // IsGrabbed reports that hand, and the forced drop succeeds and fires the grab end
            // event.
            Assert.False(gameObject.TryForceDrop());
            InputAdapter.Instance.PlayerController.Nodes.LeftHand.Controller.Grab(gameObject);
            Assert.True(gameObject.IsGrabbed(out var hand));
            Assert.Equal(ControllerHand.Left, hand);
            Assert.True(gameObject.TryForceDrop());
            Assert.True(dropped);
        }

        [Fact]
        public void BoundsVisibilityAndLayersCoverTheObjectsChildren()
        {
            var table = Placed("Table");
            var leg = Placed("Leg", new Vector3(2f, 0f, 0f), table.transform);
            var legRenderer = leg.AddComponent<Renderer>();
            var label = Placed("Label", new Vector3(0f, 3f, 0f), table.transform);
            label.AddComponent<CanvasRenderer>();
            var labelRect = label.AddComponent<RectTransform>();
            labelRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 2f);
            labelRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 1f);
            var lamp = Placed("Lamp", Vector3.zero, leg.transform);
            lamp.AddComponent<Camera>();

            // The asserted box is the union of a unit box around the leg's renderer at x 2 (1.5 to
            // 2.5 on x, -0.5 to 0.5 on y and z) and the 2 by 1 label rectangle centred at y 3 (-1
            // to 1 on x, 2.5 to 3.5 on y); the camera under the leg doesn't widen it.
            var bounds = table.transform.CalculateBounds();
            Assert.Equal(new Vector3(-1f, -0.5f, -0.5f), bounds.min);
            Assert.Equal(new Vector3(2.5f, 3.5f, 0.5f), bounds.max);

            table.SetVisible(false);
            Assert.False(legRenderer.enabled);

            // Camera is an excluded type, so the lamp that carries a camera keeps layer 0 while
            // the other three move to 5.
            table.SetLayerRecursively(5, new[] { typeof(Camera) });
            Assert.Equal(new[] { 5, 5, 5, 0 }, new[] { table, leg, label, lamp }.Select(o => o.layer));
        }

        [Fact]
        public void MoveTransformSmoothEasesInAndOutAndEndsOnTheTarget()
        {
            var target = Placed("Target", new Vector3(4f, 0f, 0f));
            target.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            var mover = Placed("Mover");

            // The target is at x 4 and turned 90 degrees about y; with a one-second move the mover
            // is near x 2 at half time and exactly on the target's position and rotation once the
            // time has passed.
            Run(InterpolationUtils.MoveTransformSmooth(target.transform, mover.transform, 1f));
            FrameLoop.Run(0.5f);
            Assert.Equal(2f, mover.transform.position.x, 1);
            FrameLoop.Run(0.6f);
            Assert.Equal(target.transform.position, mover.transform.position);
            Assert.True(target.transform.rotation == mover.transform.rotation);

            // Sinusoidal easing maps 0, 0.5 and 1 to themselves, so it is symmetric about the
            // midpoint; the exponential curve gives 2^-5 = 0.03125 at 0.5 but exactly 0 and 1 at
            // the ends.
            Assert.Equal(new[] { 0f, 0.5f, 1f }, new[] { 0f, 0.5f, 1f }.Select(InterpolationUtils.SinusoidalInterpolation).Select(v => MathF.Round(v, 4)));
            Assert.Equal(new[] { 0f, 0.03125f, 1f }, new[] { 0f, 0.5f, 1f }.Select(InterpolationUtils.ExponentialInterpolation));
        }

        [Fact]
        public void TypesUtilsTellListsShuffleAndFindComponentsFromDynamicValues()
        {
            Assert.True(TypesUtils.IsObjectIsAList(new List<int>()));
            Assert.False(TypesUtils.IsObjectIsAList(5));
            var numbers = Enumerable.Range(0, 20).ToList();
            // Shuffle keeps every element, so sorting the result gives 0 to 19 back.
            Assert.Equal(Enumerable.Range(0, 20), numbers.Shuffle().OrderBy(n => n));

            var wrapper = Spawner.Spawn<Wrapper>(Placed("Crate"), 1);
            var body = wrapper.GetGameObject().AddComponent<Rigidbody>();
            // GetComponentFromDynamic accepts a wrapper, its GameObject or the component itself;
            // from a Transform it gives null for Rigidbody here.
            Assert.Same(body, TypesUtils.GetComponentFromDynamic<Rigidbody>(wrapper));
            Assert.Same(body, TypesUtils.GetComponentFromDynamic<Rigidbody>(wrapper.GetGameObject()));
            Assert.Same(body, TypesUtils.GetComponentFromDynamic<Rigidbody>(body));
            Assert.Same(wrapper.GetGameObject(), TypesUtils.GetComponentFromDynamic<GameObject>(wrapper));
            Assert.Null(TypesUtils.GetComponentFromDynamic<Rigidbody>(wrapper.GetGameObject().transform));
        }

        [Fact]
        public void WaitForNodePresenceAnswersWhenTheDeviceAppearsOrTimeRunsOut()
        {
            var answers = new List<bool>();
            // In desktop mode the answer false arrives during Run itself, before any frame.
            Run(XRUtils.WaitForNodePresence(XRNode.LeftHand, answers.Add));
            Assert.Equal(new[] { false }, answers);

            ProjectData.PlatformMode = PlatformMode.Vr;
            // In VR the left device appears after 0.5 seconds and is reported true on the next
            // frame. The right device never appears, so its one-second timeout gives false after
            // the further 0.6 seconds. Making the left device absent at the end adds no answer.
            Run(XRUtils.WaitForNodePresence(XRNode.LeftHand, answers.Add, 1f));
            Run(XRUtils.WaitForNodePresence(XRNode.RightHand, answers.Add, 1f));
            FrameLoop.Run(0.5f);
            InputDevices.SetDevicePresent(XRNode.LeftHand, true);
            FrameLoop.Step();
            Assert.Equal(new[] { false, true }, answers);
            FrameLoop.Run(0.6f);
            InputDevices.SetDevicePresent(XRNode.LeftHand, false);
            Assert.Equal(new[] { false, true, false }, answers);
        }

        [Fact]
        public void NodeTransformsAndTheHandsRootBoneComeFromThePlayer()
        {
            var nodes = InputAdapter.Instance.PlayerController.Nodes;
            Assert.Same(nodes.Rig.Transform, XRUtils.GetNodeTransform(XRNode.TrackingReference));
            Assert.Same(nodes.Head.Transform, XRUtils.GetNodeTransform(XRNode.Head));
            // XRNode value 0 has no mapping here and throws ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => XRUtils.GetNodeTransform((XRNode)0));

            bool modelShown = false, handShown = false;
            // The right-hand routine waits for a hand model and the left-hand one for the hand
            // game object, which is hidden first; neither finishes on the first step.
            Run(Wait(XRUtils.WaitForHandNodeGameObjectPresence(XRNode.RightHand), () => modelShown = true));
            nodes.LeftHand.Transform.gameObject.SetActive(false);
            Run(Wait(XRUtils.WaitForHandNodeHandGameObjectPresence(XRNode.LeftHand), () => handShown = true));
            Assert.Null(XRUtils.GetHandRootBone(XRNode.RightHand));
            FrameLoop.Step();
            Assert.False(modelShown || handShown);

            // Once a skinned model with a root bone sits under the right hand and the left hand is
            // shown again, GetHandRootBone finds the wrist; the test steps once more before both
            // callbacks have run.
            var model = Placed("HandModel", Vector3.zero, nodes.RightHand.Transform).AddComponent<SkinnedMeshRenderer>();
            model.rootBone = Placed("Wrist", Vector3.zero, model.transform).transform;
            nodes.LeftHand.Transform.gameObject.SetActive(true);
            FrameLoop.Step();
            Assert.Same(model.rootBone, XRUtils.GetHandRootBone(XRNode.RightHand));
            FrameLoop.Step();
            Assert.True(handShown && modelShown);
        }

        /// <summary>
        /// Runs the routine to its end and then the action, so a flag shows that the wait finished.
        /// </summary>
        private static IEnumerator Wait(IEnumerator routine, Action then)
        {
            yield return routine;
            then();
        }
    }
}
