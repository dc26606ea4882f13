/*
 * Exercises the switch, the screw-in rotatable and the local plug and socket parts. Each part is
 * built on inactive objects, its serialized fields are set through reflection, and it is then
 * driven by the right-hand controller, by SendMessage trigger calls or by direct calls. The tests
 * record the parts' events in lists and compare them with the expected order. FrameLoop advances
 * frames wherever a part reacts only on a later frame or over time. Shared builders make a
 * three-state switch and a plug or socket point under its own root.
 */
using System.Collections.Generic;
using System.Linq;
using LocalSockets;
using RotatableSystem;
using SupportLibrary;
using SupportLibrary.LocalSockets;
using UnityEngine;
using Varwin;
using Varwin.PlatformAdapter.ControllerInteraction;
using Varwin.Public;
using Xunit;

namespace Parts.Tests
{
    // Switches, the rotatable system and the local sockets.
    public class SupportLibraryMechanicsTests : VarwinTest
    {
        /// <summary>
        /// Builds the switch inactive so its control method and cycle are set before it wakes; the
        /// three states start active, and the listener records each new index.
        /// </summary>
        private static GameObjectSwitchBehaviour Switch(SwitchControlMethod method, SwitchCycleBehaviour cycle, List<int> switched)
        {
            var gameObject = Inactive("Switch");
            gameObject.AddComponent<SphereCollider>();
            var switcher = gameObject.AddComponent<GameObjectSwitchBehaviour>();
            switcher.States = new[] { Placed("Off"), Placed("Low"), Placed("High") };
            switcher.CanBeSwitched = true;
            SetField(switcher, "_switchControlMethod", method);
            SetField(switcher, "_switchCycleBehaviour", cycle);
            switcher.OnStateSwitched.AddListener(switched.Add);
            gameObject.SetActive(true);
            return switcher;
        }

        [Fact]
        public void SwitchCyclesItsStatesOnItsOwnInteractionOnly()
        {
            var switched = new List<int>();
            var switcher = Switch(SwitchControlMethod.OnTouch, SwitchCycleBehaviour.Cycle, switched);
            var hand = RightHand.Controller;

            // Use and pointer click are not the switch's OnTouch method, so neither changes state.
            hand.UseEnd(switcher.gameObject);
            hand.PointerClick(switcher.gameObject);
            Assert.Empty(switched);
            // With three states the cycle goes from 0 to 1, then 2, then wraps to 0, giving the
            // recorded 1, 2, 0 and leaving only the first state shown.
            for (var i = 0; i < 3; i++)
            {
                hand.TouchEnd(switcher.gameObject);
            }

            Assert.Equal(new[] { 1, 2, 0 }, switched);
            Assert.Equal(new[] { true, false, false }, switcher.States.Select(s => s.activeSelf));
        }

        [Fact]
        public void PingPongSwitchTurnsBackAtBothEnds()
        {
            var switched = new List<int>();
            var switcher = Switch(SwitchControlMethod.OnPointer, SwitchCycleBehaviour.PingPong, switched);

            // Ping-pong reverses at the last and first state: from 0 the five clicks reach 1, 2,
            // back to 1, 0, then 1 again.
            for (var i = 0; i < 5; i++)
            {
                RightHand.Controller.PointerClick(switcher.gameObject);
            }

            Assert.Equal(new[] { 1, 2, 1, 0, 1 }, switched);
        }

        [Fact]
        public void SwitchRefusesAStateOutOfRangeOrWhenItMayNotBeSwitched()
        {
            var switched = new List<int>();
            var switcher = Switch(SwitchControlMethod.OnUse, SwitchCycleBehaviour.Cycle, switched);

            // Index 3 is past the last of three states, so it is refused with a logged error and
            // no event; the states stay as built, all active.
            switcher.SetState(3);
            switcher.CanBeSwitched = false;
            RightHand.Controller.UseEnd(switcher.gameObject);

            Assert.Empty(switched);
            Assert.Contains(Logged, e => e.Contains("index 3"));
            Assert.Equal(new[] { true, true, true }, switcher.States.Select(s => s.activeSelf));
            // The refused calls left the index at 0, so the next use switches to 1.
            switcher.CanBeSwitched = true;
            RightHand.Controller.UseEnd(switcher.gameObject);
            Assert.Equal(new[] { 1 }, switched);
        }

        [Fact]
        public void GrabbedRotatorWithTheKeyScrewsAndUnscrewsTheBolt()
        {
            // The mesh moves from the start point at the bolt's origin to the end point 0.1 below
            // it when screwed.
            var bolt = Inactive("Bolt");
            var boltInteraction = bolt.AddComponent<InteractableObjectBehaviour>();
            var mesh = Placed("Mesh", Vector3.zero, bolt.transform);
            var rotatable = bolt.AddComponent<RotatableBehaviour>();
            SetField(rotatable, "_meshForAnimation", mesh);
            SetField(rotatable, "_startPoint", Placed("Start", Vector3.zero, bolt.transform).transform);
            SetField(rotatable, "_endPoint", Placed("End", new Vector3(0f, -0.1f, 0f), bolt.transform).transform);
            var states = new List<bool>();
            rotatable.onStateChangeEvent.AddListener(states.Add);
            bolt.SetActive(true);

            var screwdriver = Inactive("Screwdriver");
            screwdriver.AddComponent<InteractableObjectBehaviour>();
            var blade = Placed("Blade", Vector3.zero, screwdriver.transform).AddComponent<SphereCollider>();
            var rotator = screwdriver.AddComponent<RotatorBehaviour>();
            screwdriver.SetActive(true);
            // Grabbing the rotator makes its blade collider a trigger, and dropping it undoes
            // that, as the asserts after the grab and the drop check.
            RightHand.Controller.Grab(screwdriver);
            Assert.True(blade.isTrigger);

            // SendMessage stands in for the physics trigger contact between the blade and the
            // bolt; while the bolt turns it can't be grabbed.
            bolt.SendMessage("OnTriggerEnter", blade);
            Assert.False(boltInteraction.IsGrabbable);
            // Running 1.1 seconds of frames lets the screwing finish before the state and the mesh
            // position are checked.
            FrameLoop.Run(1.1f);
            Assert.True(rotatable.IsScrewed);
            Assert.Equal(-0.1f, mesh.transform.localPosition.y, 4);

            // A second contact with the bolt already screwed unscrews it, so the state listener
            // ends with true then false.
            bolt.SendMessage("OnTriggerEnter", blade);
            FrameLoop.Run(1.1f);
            Assert.False(rotatable.IsScrewed);
            Assert.True(boltInteraction.IsGrabbable);
            Assert.Equal(new[] { true, false }, states);

            // After the drop the blade is no longer a trigger, and the same contact leaves the
            // bolt unscrewed.
            RightHand.Controller.ForceDropObject();
            Assert.False(blade.isTrigger);
            bolt.SendMessage("OnTriggerEnter", blade);
            FrameLoop.Run(1.1f);
            Assert.False(rotatable.IsScrewed);
        }

        /// <summary>
        /// Puts the plug or socket component on an inactive Point child of a root at the given
        /// position, so its key is set before it wakes; event names therefore end in Point.
        /// </summary>
        private static T SocketPart<T>(string name, Vector3 position, string key) where T : LocalSocketBase
        {
            var root = Placed(name, position);
            var point = Inactive(name + "Point", position, root.transform);
            point.AddComponent<SphereCollider>();
            var part = point.AddComponent<T>();
            part.ConnectionKey = key;
            point.SetActive(true);
            return part;
        }

        [Fact]
        public void ManagerConnectsAPlugToItsSocketAndDisconnectsIt()
        {
            var plug = SocketPart<LocalPlug>("Plug", Vector3.zero, "pin");
            var socket = SocketPart<LocalSocket>("Socket", new Vector3(2f, 0f, 0f), "pin");
            socket.Anchor = Placed("Anchor", new Vector3(2f, 0.5f, 0f), socket.transform).transform;
            var events = new List<string>();
            plug.OnConnected += (other, silent, key) => events.Add($"plug+{other.name}:{key}");
            socket.OnConnected += (other, silent, key) => events.Add($"socket+{other.name}:{key}");
            socket.OnDisconnected += (other, silent, key) => events.Add($"socket-{other.name}:{key}");

            // Connect returns true at once, but the test steps a frame before checking the
            // connection and the plug's root, which is then placed on the socket's anchor at (2,
            // 0.5, 0).
            Assert.True(LocalSocketManager.Connect(plug, socket, false, "k"));
            FrameLoop.Step();
            Assert.True(plug.IsConnected && socket.IsConnected);
            Assert.Same(socket, plug.ConnectedPoint);
            Assert.Equal(new Vector3(2f, 0.5f, 0f), plug.transform.root.position);

            // Disconnect reports false here, yet both sides end disconnected and the plug's parent
            // constraint has no sources left; only the socket has a disconnect listener, so one
            // removal appears in the events.
            Assert.False(LocalSocketManager.Disconnect(plug, false, "k"));
            Assert.False(plug.IsConnected || socket.IsConnected);
            Assert.Equal(0, plug.ParentConstraint.sourceCount);
            Assert.Equal(new[] { "plug+SocketPoint:k", "socket+PlugPoint:k", "socket-PlugPoint:k" }, events);
        }

        [Fact]
        public void SocketTakesOnlyAFreePlugWithOneOfItsKeys()
        {
            var plug = SocketPart<LocalPlug>("Plug", Vector3.zero, "pin");
            var socket = SocketPart<LocalSocket>("Socket", Vector3.one, "jack");
            // Plug key pin and socket key jack don't match, so the first connect fails; the plug's
            // extra keys then supply jack.
            Assert.False(LocalSocketManager.Connect(plug, socket, false, "k"));

            plug.ConnectionKeys.AddRange(new[] { "usb", "jack" });
            socket.CanConnect = false;
            Assert.False(LocalSocketManager.Connect(plug, socket, false, "k"));
            socket.CanConnect = true;
            Assert.True(LocalSocketManager.Connect(plug, socket, false, "k"));

            // The socket already holds the first plug, so a second plug with the matching key is
            // refused.
            var second = SocketPart<LocalPlug>("Second", Vector3.zero, "jack");
            Assert.False(LocalSocketManager.Connect(second, socket, false, "k"));
        }

        [Fact]
        public void PlugReportsItsGrabAFrameLaterAndHoldsItsObjectsGrabTarget()
        {
            var plug = SocketPart<LocalPlug>("Plug", Vector3.zero, "pin");
            var previewOverrider = plug.gameObject.AddComponent<LocalPlugPreviewOverrider>();
            var preview = Placed("Preview").AddComponent<PlugPreview>();
            previewOverrider.SocketKeys.Add("jack");
            previewOverrider.PreviewGameObjects.Add(preview.gameObject);
            var grabStates = new List<bool>();
            plug.GrabStateChanged += grabStates.Add;
            FrameLoop.Step();

            // The grab state is reported only on the frame after GrabStart, so the list is still
            // empty right after the call.
            plug.GrabStart(new GrabingContext { Hand = ControllerHand.Left });
            Assert.Empty(grabStates);
            FrameLoop.Step();
            Assert.Equal(new[] { true }, grabStates);
            Assert.Equal(ControllerHand.Left, plug.GrabHand);
            // The grab also marks the GrabTargetOverride on the plug's root object as grabbed.
            Assert.True(plug.transform.root.GetComponent<GrabTargetOverride>().IsGrabbed);

            plug.GrabEnd();
            FrameLoop.Step();
            Assert.Equal(new[] { true, false }, grabStates);

            // The overrider maps socket key jack to the preview object, so hiding the preview
            // deactivates it; usb isn't listed and gives null.
            preview.IsShown = false;
            Assert.False(previewOverrider.GetOverrideByKey("jack").activeSelf);
            Assert.Null(previewOverrider.GetOverrideByKey("usb"));
        }
    }
}
