/*
 * Drives the interaction behaviours, handle mechanics, switches, rotatable bolt and local sockets
 * through the right-hand controller's grab, touch, use and pointer calls. The tests move the hand
 * and step frames so grabbed handles follow it. Handles are built on inactive proxies whose
 * visuals and limits are set first, then activated by the grab helper. Reach events from the
 * lever, slider and valve all count into one field, and switch indexes collect in a shared list.
 * Positions and angles are traced from the hand's moves and compared with clamped or stepped
 * values, and log messages are checked through the base class's Logged list.
 */
using System.Collections.Generic;
using System.Linq;
using LocalSockets;
using Parts.Tests;
using RotatableSystem;
using SupportLibrary;
using SupportLibrary.LocalSockets;
using UnityEngine;
using Varwin;
using Varwin.PlatformAdapter.ControllerInteraction;
using Varwin.Public;
using Xunit;

namespace SupportLibraryLegacy.Tests
{
    // The interaction behaviours, handles, switches, rotatable system and local sockets through the legacy callbacks the hand makes, and 011's own ping-pong and state check.
    public class InteractionTests : VarwinTest
    {
        /// <summary>
        /// Counts max-angle, max-value and right-end events; xUnit makes a new instance per test,
        /// so each test starts from zero.
        /// </summary>
        private int _reached;

        /// <summary>
        /// Moves the hand and steps one frame so that a grabbed handle reacts to the new position.
        /// </summary>
        private static void MoveHandTo(Vector3 position)
        {
            RightHand.Transform.position = position;
            FrameLoop.Step();
        }

        /// <summary>
        /// Activates the proxy only now, after its fields are set, and places the hand before the
        /// grab so the grab starts from that point.
        /// </summary>
        private static void Grab(GameObject proxy, Vector3 handAt)
        {
            proxy.SetActive(true);
            RightHand.Transform.position = handAt;
            RightHand.Controller.Grab(proxy);
        }

        /// <summary>
        /// Rotates a point about an axis through the origin, placing the hand a given angle round a
        /// handle's axis.
        /// </summary>
        private static Vector3 Turned(float degrees, Vector3 axis, Vector3 from) => Quaternion.AngleAxis(degrees, axis) * from;

        [Fact]
        public void BehavioursFollowTheLegacyCallbacks()
        {
            var target = Placed("Target");
            var grabbable = target.AddComponent<GrabbableBehaviour>();
            var touchable = target.AddComponent<TouchableBehaviour>();
            var usable = target.AddComponent<UsableBehaviour>();
            var pointable = target.AddComponent<PointableBehaviour>();
            GrabingContext grab = null;
            grabbable.OnGrabStartEvent.AddListener(context => grab = context);
            var hand = RightHand.Controller;

            // Each call sets one behaviour's flag, and the grab context records the hand's own
            // game object and side.
            hand.Grab(target);
            hand.TouchStart(target);
            hand.UseStart(target);
            hand.PointerIn(target);
            hand.PointerDown(target);
            Assert.True(grabbable.IsGrabbed && touchable.IsTouched && usable.IsUsing && pointable.IsInFocus && pointable.IsPressed);
            Assert.Equal((RightHand.Transform.gameObject, ControllerHand.Right), (grab.GameObject, grab.Hand));

            // Dropping, ending touch and use, releasing and leaving with the pointer clear every
            // flag again.
            hand.ForceDropObject();
            hand.TouchEnd(target);
            hand.UseEnd(target);
            hand.PointerUp(target);
            hand.PointerOut(target);
            Assert.False(grabbable.IsGrabbed || touchable.IsTouched || usable.IsUsing || pointable.IsInFocus || pointable.IsPressed);
        }

        [Fact]
        public void LeverTurnsWithTheHandBetweenItsAngles()
        {
            // The lever proxy starts at (1, 1, 1) and turns about x between -45 and 45 degrees;
            // the hand starts straight up.
            var proxy = Inactive("LeverHandle", Vector3.one);
            var lever = proxy.AddComponent<LeverHandleBehaviour>();
            lever.LeverHandleVisual = Placed("LeverVisual").transform;
            (lever.Axis, lever.MinAngle, lever.MaxAngle) = (Vector3.right, -45f, 45f);
            lever.OnReachedMaxAngle.AddListener(() => _reached++);
            Grab(proxy, Vector3.up);

            // Turning the hand 30 degrees gives angle 30 and value (30 + 45) / 90 = 75/90; at 80
            // degrees the angle clamps to 45 and the max event fires once.
            MoveHandTo(Turned(30f, Vector3.right, Vector3.up));
            Assert.Equal(30f, lever.CurrentAngle, 2);
            Assert.Equal(75f / 90f, lever.CurrentValue, 3);
            MoveHandTo(Turned(80f, Vector3.right, Vector3.up));
            Assert.Equal((45f, 1), (lever.CurrentAngle, _reached));

            // After the drop the proxy is at the origin, where the visual was placed, and a value
            // of 0 puts the angle back at the minimum, -45.
            RightHand.Controller.ForceDropObject();
            Assert.Equal(Vector3.zero, proxy.transform.position);
            lever.CurrentValue = 0f;
            Assert.Equal(-45f, lever.CurrentAngle);
        }

        [Fact]
        public void SliderStepsAlongItsAnchors()
        {
            // The slider runs from Min at the origin to Max at x 1 in four steps, with its visual
            // set through the serialized field.
            var proxy = Inactive("SliderHandle");
            var slider = proxy.AddComponent<SliderHandleBehaviour>();
            var visual = Placed("SliderVisual").transform;
            SetField(slider, "_sliderHandleVisual", visual);
            (slider.MinAnchor, slider.MaxAnchor) = (Placed("Min").transform, Placed("Max", Vector3.right).transform);
            (slider.SliderVariant, slider.TotalSteps) = (SliderHandleBehaviour.SliderType.Step, 4);
            slider.OnMaxValueReached.AddListener(() => _reached++);
            slider.CurrentValue = 0f; // before Start
            Grab(proxy, Vector3.zero);

            // The hand at x 0.6, 0.2 off the line in y, lands the visual on 0.5; at 0.9 the visual
            // reaches 1 and fires the max event.
            MoveHandTo(new Vector3(0.6f, 0.2f, 0f));
            Assert.Equal(0.5f, visual.position.x, 4);
            MoveHandTo(new Vector3(0.9f, 0f, 0f));
            Assert.Equal((1f, 1), (visual.position.x, _reached));
            // Past the end at 1.2 the visual stays at the max and the event doesn't fire again;
            // before the start at -0.3 it clamps to 0.
            MoveHandTo(new Vector3(1.2f, 0f, 0f));
            Assert.Equal(1, _reached);
            MoveHandTo(new Vector3(-0.3f, 0f, 0f));
            Assert.Equal(0f, visual.position.x, 4);
            // On release the proxy is moved onto the visual, and a value of 0.1 snaps down to the
            // step at 0.
            RightHand.Controller.ForceDropObject();
            Assert.Equal(visual.position, proxy.transform.position);
            slider.CurrentValue = 0.1f;
            Assert.Equal(0f, visual.position.x, 4);
        }

        [Fact]
        public void ValveTurnsUpToItsTurnsAndMovesItsKernel()
        {
            // Wheel and kernel both move along z, and the valve is limited to two turns.
            var proxy = Inactive("Valve");
            var valve = proxy.AddComponent<ValveWheelBehaviour>();
            (valve.ValveWheelVisual, valve.WheelKernel) = (Placed("Wheel").transform, Placed("Kernel").transform);
            (valve.Axis, valve.KernelAxis, valve.NumberOfTurns) = (Vector3.forward, Vector3.forward, 2);
            valve.OnReachedRight.AddListener(() => _reached++);
            Grab(proxy, Vector3.right);

            // The hand goes round in ten quarter-turn frames, 900 degrees in all, but the angle
            // stops at the limit of 2 × 360 = 720 and the kernel sits at 0.02 on z.
            for (var quarter = 1; quarter <= 10; quarter++)
            {
                MoveHandTo(Turned(90f * quarter, Vector3.forward, Vector3.right));
            }

            Assert.Equal(720f, valve.CurrentWheelAngle, 2);
            Assert.Equal(0.02f, valve.WheelKernel.localPosition.z, 5);
            Assert.True(_reached > 0);
            RightHand.Controller.ForceDropObject();
            // A state of 0.25 of the 720-degree range is 180 degrees, which the wheel's local
            // rotation shows.
            valve.SetWheelState(0.25f);
            Assert.True(Quaternion.AngleAxis(180f, Vector3.forward) == valve.ValveWheelVisual.localRotation);
        }

        [Fact]
        public void ValveOfNoTurnLimitTurnsOnWithFiniteValuesAndAValveNeedsNoKernel()
        {
            // A valve with no kernel still wakes, and its object is moved to its wheel visual at
            // (0, 1, 0).
            var bare = Inactive("Bare").AddComponent<ValveWheelBehaviour>();
            bare.ValveWheelVisual = Placed("BareWheel", Vector3.up).transform;
            bare.gameObject.SetActive(true);
            Assert.Equal(Vector3.up, bare.transform.position);

            var proxy = Inactive("Valve");
            var valve = proxy.AddComponent<ValveWheelBehaviour>();
            (valve.ValveWheelVisual, valve.WheelKernel) = (Placed("Wheel").transform, Placed("Kernel").transform);
            (valve.Axis, valve.KernelAxis) = (Vector3.forward, Vector3.forward); // NumberOfTurns 0: no limit
            valve.OnReachedRight.AddListener(() => _reached++);
            var values = new List<float>();
            valve.OnValueChanged.AddListener(values.Add);
            Grab(proxy, Vector3.right);
            // Five quarter turns with no turn limit give 450 degrees and a last value of 450 / 360
            // = 1.25; the right-end event never fires, every value is finite and the kernel stays
            // put.
            for (var quarter = 1; quarter <= 5; quarter++)
            {
                MoveHandTo(Turned(90f * quarter, Vector3.forward, Vector3.right));
            }

            Assert.Equal(450f, valve.CurrentWheelAngle, 2);
            Assert.Equal(1.25f, values.Last(), 3);
            Assert.True(_reached == 0 && values.All(float.IsFinite) && valve.WheelKernel.localPosition == Vector3.zero);
        }

        [Fact]
        public void LimitedGrabbableKeepsItsTargetInReachAndReturnsIt()
        {
            // Target and grip start 0.45 along z, and the source point is at the origin.
            var target = Placed("Target", new Vector3(0f, 0f, 0.45f), Placed("Parent").transform);
            var proxy = Inactive("Grip", new Vector3(0f, 0f, 0.45f));
            var limited = proxy.AddComponent<LimitedGrabbableBehaviour>();
            (limited.TargetObject, limited.SourcePoint) = (target.transform, Placed("Source").transform);
            Grab(proxy, proxy.transform.position);
            // The hand pulls to z 2, but after a second the target has stopped within 0.01 of z
            // 0.5; after the drop it goes back to 0.45.
            MoveHandTo(new Vector3(0f, 0f, 2f));
            FrameLoop.Run(1f);
            Assert.True((target.transform.position - new Vector3(0f, 0f, 0.5f)).magnitude < 0.01f);

            RightHand.Controller.ForceDropObject();
            FrameLoop.Run(1f);
            Assert.True((target.transform.position - new Vector3(0f, 0f, 0.45f)).magnitude < 0.01f);
        }

        /// <summary>
        /// Collects switch indexes from every switch a test builds, in the order they change.
        /// </summary>
        private readonly List<int> _switched = new List<int>();

        /// <summary>
        /// Takes the first count of the three named states, all active, and builds the switch
        /// inactive so its method and cycle are set before it wakes.
        /// </summary>
        private GameObjectSwitchBehaviour Switch(SwitchControlMethod method, SwitchCycleBehaviour cycle, int count = 3)
        {
            var switcher = Inactive("Switch").AddComponent<GameObjectSwitchBehaviour>();
            switcher.States = new[] { "Off", "Low", "High" }.Take(count).Select(n => Placed(n)).ToArray();
            SetField(switcher, "_switchControlMethod", method);
            SetField(switcher, "_switchCycleBehaviour", cycle);
            switcher.CanBeSwitched = true;
            switcher.OnStateSwitched.AddListener(_switched.Add);
            switcher.gameObject.SetActive(true);
            return switcher;
        }

        [Fact]
        public void SwitchCyclesItsStatesOnItsOwnInteractionOnly()
        {
            var switcher = Switch(SwitchControlMethod.OnUse, SwitchCycleBehaviour.Cycle);
            var hand = RightHand.Controller;

            // Touch and pointer click aren't the OnUse method, so only the three uses switch: 1,
            // 2, then a wrap to 0.
            hand.TouchEnd(switcher.gameObject);
            hand.PointerClick(switcher.gameObject);
            Enumerable.Range(0, 3).ToList().ForEach(_ => hand.UseEnd(switcher.gameObject));

            Assert.Equal(new[] { 1, 2, 0 }, _switched);
            Assert.Equal(new[] { true, false, false }, switcher.States.Select(s => s.activeSelf));
        }

        [Fact]
        public void PingPongTurnsBackAndStatesOutOfRangeOrNotAllowedAreRefused()
        {
            var switcher = Switch(SwitchControlMethod.OnPointer, SwitchCycleBehaviour.PingPong);

            // Six clicks run 1, 2, 1, 0, 1, 2; index -1 is refused with the one logged error, and
            // state 0 is refused without a log while switching is off.
            Enumerable.Range(0, 6).ToList().ForEach(_ => RightHand.Controller.PointerClick(switcher.gameObject));
            switcher.SetState(-1);
            switcher.CanBeSwitched = false;
            switcher.SetState(0);
            Assert.Equal(new[] { 1, 2, 1, 0, 1, 2 }, _switched);
            Assert.Equal(new[] { "Error: [SwitchBehaviourBase] Can't set state with index -1: index out of range" }, Logged);
        }

        [Fact]
        public void RefusedSwitchKeepsItsIndexAndASingleStatePingPongStaysOnIt()
        {
            var switcher = Switch(SwitchControlMethod.OnUse, SwitchCycleBehaviour.Cycle);
            // The refused use keeps index 0, so the next use gives 1.
            switcher.CanBeSwitched = false;
            RightHand.Controller.UseEnd(switcher.gameObject);
            switcher.CanBeSwitched = true;
            RightHand.Controller.UseEnd(switcher.gameObject);
            // With one state, ping-pong has nowhere to turn, so each of the three uses reports 0
            // and nothing is logged.
            var single = Switch(SwitchControlMethod.OnUse, SwitchCycleBehaviour.PingPong, 1);

            Enumerable.Range(0, 3).ToList().ForEach(_ => RightHand.Controller.UseEnd(single.gameObject));
            Assert.Equal(new[] { 1, 0, 0, 0 }, _switched);
            Assert.Empty(Logged);
        }

        [Fact]
        public void GrabbedRotatorWithTheKeyScrewsAndUnscrewsTheBolt()
        {
            var bolt = Inactive("Bolt");
            var boltInteraction = bolt.AddComponent<InteractableObjectBehaviour>();
            var rotatable = bolt.AddComponent<RotatableBehaviour>();
            var mesh = Placed("Mesh", Vector3.zero, bolt.transform).transform;
            SetField(rotatable, "_meshForAnimation", mesh.gameObject);
            // The start point is the bolt itself and the end is one unit below, so the screwed
            // mesh ends at -up.
            SetField(rotatable, "_startPoint", bolt.transform);
            SetField(rotatable, "_endPoint", Placed("End", -Vector3.up, bolt.transform).transform);
            bolt.SetActive(true);
            var screwdriver = Inactive("Screwdriver");
            screwdriver.AddComponent<InteractableObjectBehaviour>();
            // The blade collider is on the screwdriver object itself and is passed to the bolt's
            // trigger handler.
            var blade = screwdriver.AddComponent<SphereCollider>();
            screwdriver.AddComponent<RotatorBehaviour>();
            screwdriver.SetActive(true);

            RightHand.Controller.Grab(screwdriver);
            // SendMessage stands in for the trigger contact; the bolt can't be grabbed while it
            // turns, and 1.1 seconds lets each turn finish.
            bolt.SendMessage("OnTriggerEnter", blade);
            Assert.False(boltInteraction.IsGrabbable);
            FrameLoop.Run(1.1f);
            Assert.Equal((true, -Vector3.up), (rotatable.IsScrewed, mesh.localPosition));
            // A second contact unscrews the bolt and makes it grabbable again.
            bolt.SendMessage("OnTriggerEnter", blade);
            FrameLoop.Run(1.1f);
            Assert.Equal((false, true), (rotatable.IsScrewed, boltInteraction.IsGrabbable));
        }

        private static T SocketPart<T>(string name, Vector3 position, string key) where T : LocalSocketBase
        {
            // The Point child is placed directly active under its named root, so event names end
            // in Point.
            var part = Placed(name + "Point", position, Placed(name, position).transform).AddComponent<T>();
            part.ConnectionKey = key;
            return part;
        }

        [Fact]
        public void GrabbedPlugConnectsToASocketOfOneOfItsKeysAndDisconnects()
        {
            var plug = SocketPart<LocalPlug>("Plug", Vector3.zero, "pin");
            // The plug's extra key jack matches the socket's key.
            plug.ConnectionKeys.AddRange(new[] { "usb", "jack" });
            var socket = SocketPart<LocalSocket>("Socket", new Vector3(2f, 0f, 0f), "jack");
            socket.Anchor = Placed("Anchor", new Vector3(2f, 0.5f, 0f), socket.transform).transform;
            var events = new List<string>();
            socket.OnConnected += (other, silent, key) => events.Add($"+{other.name}:{key}");
            socket.OnDisconnected += (other, silent, key) => events.Add($"-{other.name}:{key}");
            plug.GrabStateChanged += state => events.Add($"grabbed {state}");
            // The grabbable on the plug's root forwards grab start and end to the plug.
            var grabbable = plug.transform.root.gameObject.AddComponent<GrabbableBehaviour>();
            grabbable.OnGrabStartEvent.AddListener(plug.GrabStart);
            grabbable.OnGrabEndEvent.AddListener(plug.GrabEnd);
            FrameLoop.Step();

            RightHand.Controller.Grab(grabbable.gameObject);
            // The plug records the grab on the next frame: the right hand, and the root's
            // GrabTargetOverride marked grabbed.
            FrameLoop.Step();
            Assert.Equal(ControllerHand.Right, plug.GrabHand);
            Assert.True(grabbable.GetComponent<GrabTargetOverride>().IsGrabbed);
            Assert.True(LocalSocketManager.Connect(plug, socket, false, "k"));
            // After the drop and one frame, the root sits on the socket's anchor at (2, 0.5, 0).
            RightHand.Controller.ForceDropObject();
            FrameLoop.Step();
            Assert.Equal(new Vector3(2f, 0.5f, 0f), grabbable.transform.position);
            // Disconnect reports false while the socket still sees the plug leave; the events show
            // grab, connect, release, then disconnect, in that order.
            Assert.False(LocalSocketManager.Disconnect(plug, false, "k"));
            Assert.Equal(new[] { "grabbed True", "+PlugPoint:k", "grabbed False", "-PlugPoint:k" }, events);

            // An overrider added afterwards maps the socket's key jack to a preview that is shown.
            var overrider = plug.gameObject.AddComponent<LocalPlugPreviewOverrider>();
            overrider.SocketKeys.Add("jack");
            overrider.PreviewGameObjects.Add(Placed("Preview").AddComponent<PlugPreview>().gameObject);
            Assert.True(overrider.GetOverrideByKey(socket.ConnectionKey).GetComponent<PlugPreview>().IsShown);
        }
    }
}
