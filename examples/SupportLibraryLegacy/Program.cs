/*
 * Installs one PlayerController and runs five demos that share its right hand. Build creates each
 * component on an inactive object, lets a set-up callback fill its fields, then activates it. Drag
 * grabs at a path's first point, steps one frame per later point and drops. The plug is wired to a
 * GrabbableBehaviour on its parent, carried near the socket, and then joined through
 * LocalSocketManager.
 */
using System;
using SupportLibrary;
using SupportLibrary.LocalSockets;
using UnityEngine;
using Varwin.PlatformAdapter;

namespace SupportLibraryLegacyExample
{
    // Plays the host's part for the legacy copy (011): the player's right hand grabs a lever, a valve and a
    // slider, uses a switch and carries a plug to its socket; the parts hear it through the legacy interfaces.
    public static class Program
    {
        /// <summary>
        /// Created when the class initialises, and installed into InputAdapter first thing in Main,
        /// before any demo reads the hand.
        /// </summary>
        private static readonly PlayerController Player = new PlayerController();
        private static PlayerNode Hand => Player.Nodes.RightHand;

        public static void Main()
        {
            InputAdapter.Instance.PlayerController = Player;
            Lever();
            Valve();
            Slider();
            Switch();
            PlugAndSocket();
        }

        // Adds the component to a new inactive object, lets the caller set its fields, then wakes it, as a prefab.
        private static T Build<T>(string name, Action<T> setUp) where T : Component
        {
            var gameObject = new GameObject(name);
            // Deactivated before AddComponent, so the new component's Awake and OnEnable wait
            // until setUp has filled its fields.
            gameObject.SetActive(false);
            var component = gameObject.AddComponent<T>();
            setUp(component);
            gameObject.SetActive(true);
            return component;
        }

        private static Transform New(string name, Vector3 position = default)
        {
            var transform = new GameObject(name).transform;
            transform.position = position;
            return transform;
        }

        // Holds the object with the hand at the first point, moves it through the others, one frame each, lets go.
        private static void Drag(Component grabbed, Action afterEachMove, params Vector3[] path)
        {
            Hand.Transform.position = path[0];
            Hand.Controller.Grab(grabbed.gameObject);
            // The range skips the first point, which is only the grab point. An empty path throws
            // on path[0], and a single point grabs and drops without any move.
            foreach (var point in path[1..])
            {
                Hand.Transform.position = point;
                FrameLoop.Step();
                afterEachMove?.Invoke();
            }

            Hand.Controller.ForceDropObject();
        }

        /// <summary>
        /// Rotates from about axis. Around(Vector3.right, 30, Vector3.up) gives about (0, 0.87,
        /// 0.5).
        /// </summary>
        private static Vector3 Around(Vector3 axis, float degrees, Vector3 from) => Quaternion.AngleAxis(degrees, axis) * from;

        private static void Lever()
        {
            var lever = Build<LeverHandleBehaviour>("LeverHandle", l =>
            {
                l.LeverHandleVisual = New("LeverVisual");
                (l.Axis, l.MinAngle, l.MaxAngle) = (Vector3.right, -45f, 45f);
            });
            lever.OnValueChanged.AddListener(v => Console.WriteLine($"lever: angle {lever.CurrentAngle:F0}, value {v:F2}"));
            lever.OnReachedMaxAngle.AddListener(() => Console.WriteLine("lever: max angle reached"));
            lever.OnRelease.AddListener(() => Console.WriteLine("lever: released"));
            // The second point is 30° from up and the third 60°, which lies past the 45° MaxAngle.
            Drag(lever, null, Vector3.up, Around(Vector3.right, 30f, Vector3.up), Around(Vector3.right, 60f, Vector3.up));
        }

        private static void Valve()
        {
            var valve = Build<ValveWheelBehaviour>("ValveGrip", v =>
            {
                (v.ValveWheelVisual, v.WheelKernel) = (New("Wheel"), New("Kernel"));
                (v.Axis, v.KernelAxis, v.NumberOfTurns) = (Vector3.forward, Vector3.forward, 1);
            });
            valve.OnReachedRight.AddListener(() => Console.WriteLine("valve: right end reached"));
            // Right, up, left, down, right, up: five quarter steps around the z axis, one more
            // than a full turn, with the wheel printed after each step.
            Drag(valve, () => Console.WriteLine($"valve: {valve.CurrentWheelAngle:F0}°, kernel at {valve.WheelKernel.localPosition.z:F4}"),
                Vector3.right, Vector3.up, -Vector3.right, -Vector3.up, Vector3.right, Vector3.up);
        }

        private static void Slider()
        {
            var visual = New("SliderVisual");
            var slider = Build<SliderHandleBehaviour>("SliderGrip", s =>
            {
                // The private visual is set by reflection inside setUp, so it is in place before
                // the slider wakes. A renamed field makes GetField return null and SetValue throw.
                typeof(SliderHandleBehaviour).GetField("_sliderHandleVisual", System.Reflection.BindingFlags.Instance |
                    System.Reflection.BindingFlags.NonPublic).SetValue(s, visual);
                (s.MinAnchor, s.MaxAnchor) = (New("Min"), New("Max", Vector3.right));
                (s.SliderVariant, s.TotalSteps) = (SliderHandleBehaviour.SliderType.Step, 4);
            });
            // One frame runs before the listener is added, so start-up value changes are not
            // printed.
            FrameLoop.Step();
            slider.OnValueChanged.AddListener(v => Console.WriteLine($"slider: value {v:F2}"));
            Drag(slider, null, Vector3.zero, new Vector3(0.6f, 0.1f, 0f));
            Console.WriteLine($"slider: let go, handle at {visual.position}");
        }

        private static void Switch()
        {
            var switcher = Build<GameObjectSwitchBehaviour>("Switch", s =>
            {
                s.States = new[] { new GameObject("Off"), new GameObject("On") };
                s.CanBeSwitched = true;
            });
            switcher.OnStateSwitched.AddListener(i => Console.WriteLine($"switch: {switcher.States[i].name}"));
            // Two UseEnd calls with no UseStart ask the switch to change state twice.
            Hand.Controller.UseEnd(switcher.gameObject);
            Hand.Controller.UseEnd(switcher.gameObject);
        }

        // The plug's object carries a GrabbableBehaviour whose events an object maker wires to the plug.
        private static void PlugAndSocket()
        {
            var socket = Build<LocalSocket>("SocketPoint", s => s.ConnectionKey = "jack");
            // With worldPositionStays false, the socket point keeps its local zero and lands at
            // the Socket's world position (1, 2, 0).
            socket.transform.SetParent(New("Socket", new Vector3(1f, 2f, 0f)), false);
            var plug = Build<LocalPlug>("PlugPoint", p => p.ConnectionKey = "jack");
            // The assignment's value is the new Plug transform, stored as plugObject. The plug
            // point keeps its world position at the origin.
            var plugObject = plug.transform.parent = New("Plug");
            var grabbable = plugObject.gameObject.AddComponent<GrabbableBehaviour>();
            // The grab events are wired by hand here, so grabbing the Plug object reaches the
            // plug's GrabStart and GrabEnd.
            grabbable.OnGrabStartEvent.AddListener(plug.GrabStart);
            grabbable.OnGrabEndEvent.AddListener(plug.GrabEnd);
            plug.GrabStateChanged += grabbed => Console.WriteLine($"plug: {(grabbed ? $"grabbed by the {plug.GrabHand} hand" : "let go")}");
            socket.OnConnected += (other, silent, key) => Console.WriteLine($"socket: {other.name} connected");
            socket.OnDisconnected += (other, silent, key) => Console.WriteLine($"socket: {other.name} disconnected");
            FrameLoop.Step();

            // The carry ends at (0.9, 1.9, 0), about 0.14 from the socket at (1, 2, 0).
            Drag(grabbable, null, Vector3.zero, new Vector3(0.9f, 1.9f, 0f));
            // The connection is still requested explicitly after the carry.
            Console.WriteLine($"plug-socket: connect -> {LocalSocketManager.Connect(plug, socket, false, "example")}");
            FrameLoop.Step();
            Console.WriteLine($"plug-socket: plug's object now at {plugObject.position}");
            LocalSocketManager.Disconnect(plug, false, "example");
        }
    }
}
