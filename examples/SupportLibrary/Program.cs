/*
 * Installs a PlayerController and keeps its right-hand node, then runs five demos in order, all
 * sharing that hand. Each demo builds its object inactive, sets fields, hooks listeners and
 * activates it. It then moves the hand one frame at a time through positions while it grabs,
 * turns, slides or uses. The plug and socket are joined by calling LocalSocketManager directly
 * rather than by a hand move.
 */
using System;
using SupportLibrary;
using SupportLibrary.LocalSockets;
using UnityEngine;
using Varwin.PlatformAdapter;

namespace SupportLibraryExample
{
    // Plays the host's part: builds a lever, a valve, a slider, a switch and a plug-socket pair, and moves
    // the player's right hand to grab, turn, slide, touch and connect them, printing what they report.
    public static class Program
    {
        /// <summary>
        /// Set in Main before any demo runs; MoveHand and every grab read it.
        /// </summary>
        private static PlayerNode _hand;

        public static void Main()
        {
            InputAdapter.Instance.PlayerController = new PlayerController();
            _hand = InputAdapter.Instance.PlayerController.Nodes.RightHand;
            Lever();
            Valve();
            Slider();
            Switch();
            PlugAndSocket();
        }

        // An object built inactive, so that its components wake with their fields set, as from a prefab.
        private static GameObject Prefab(string name, Vector3 position = default)
        {
            var gameObject = new GameObject(name);
            // Kept inactive until the caller has set the fields, so the components' Awake and
            // OnEnable run later with those values.
            gameObject.SetActive(false);
            gameObject.transform.position = position;
            return gameObject;
        }

        private static void MoveHand(Vector3 position)
        {
            _hand.Transform.position = position;
            // One frame runs after each move so the grabbed behaviour sees the new hand position.
            FrameLoop.Step();
        }

        private static void Lever()
        {
            var handle = Prefab("LeverHandle");
            var lever = handle.AddComponent<LeverHandleBehaviour>();
            lever.LeverHandleVisual = new GameObject("LeverVisual").transform;
            lever.Axis = Vector3.right;
            lever.MinAngle = -45f;
            lever.MaxAngle = 45f;
            lever.OnValueChanged.AddListener(v => Console.WriteLine($"lever: value {v:F2}, angle {lever.CurrentAngle:F0}"));
            lever.OnReachedMaxAngle.AddListener(() => Console.WriteLine("lever: max angle reached"));
            // The lever is activated only after its visual, axis, angle limits and listeners are
            // in place.
            handle.SetActive(true);

            MoveHand(Vector3.up);
            _hand.Controller.Grab(handle);
            // Rotating up by 30° and then 60° about the x axis moves the hand along a unit circle.
            // The second point lies past the 45° MaxAngle.
            MoveHand(Quaternion.AngleAxis(30f, Vector3.right) * Vector3.up);
            MoveHand(Quaternion.AngleAxis(60f, Vector3.right) * Vector3.up);
            _hand.Controller.ForceDropObject();
        }

        private static void Valve()
        {
            var grip = Prefab("ValveGrip");
            var valve = grip.AddComponent<ValveWheelBehaviour>();
            valve.ValveWheelVisual = new GameObject("Wheel").transform;
            valve.Axis = Vector3.forward;
            valve.NumberOfTurns = 1;
            valve.WheelKernel = new GameObject("Kernel").transform;
            valve.KernelAxis = Vector3.forward;
            valve.OnReachedRight.AddListener(() => Console.WriteLine("valve: right end reached"));
            grip.SetActive(true);

            MoveHand(Vector3.right);
            _hand.Controller.Grab(grip);
            for (var quarter = 1; quarter <= 5; quarter++)
            {
                // Five quarter turns come to 90°, 180°, 270°, 360° and 450° in total, so the last
                // move goes past the one turn set in NumberOfTurns.
                MoveHand(Quaternion.AngleAxis(90f * quarter, Vector3.forward) * Vector3.right);
                Console.WriteLine($"valve: {valve.CurrentWheelAngle:F0}°, value {valve.CurrentValue:F2}, kernel at {valve.WheelKernel.localPosition.z:F4}");
            }

            _hand.Controller.ForceDropObject();
        }

        private static void Slider()
        {
            var grip = Prefab("SliderGrip");
            var slider = grip.AddComponent<SliderHandleBehaviour>();
            // The visual field is private and is set by reflection before activation. If the field
            // name changes, GetField returns null and SetValue throws NullReferenceException.
            typeof(SliderHandleBehaviour).GetField("_sliderHandleVisual", System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic).SetValue(slider, new GameObject("SliderVisual").transform);
            slider.MinAnchor = new GameObject("Min").transform;
            slider.MaxAnchor = new GameObject("Max").transform;
            slider.MaxAnchor.position = Vector3.right;
            slider.SliderVariant = SliderHandleBehaviour.SliderType.Step;
            slider.TotalSteps = 4;
            grip.SetActive(true);
            // One frame runs before the listener is added, so anything the slider raises while
            // starting up is not printed.
            FrameLoop.Step();
            slider.OnValueChanged.AddListener(v => Console.WriteLine($"slider: value {v:F2}"));

            MoveHand(Vector3.zero);
            _hand.Controller.Grab(grip);
            // The hand moves 0.6 of the way from the Min anchor at the origin to the Max anchor at
            // (1, 0, 0), and 0.1 off the line.
            MoveHand(new Vector3(0.6f, 0.1f, 0f));
            _hand.Controller.ForceDropObject();
            Console.WriteLine($"slider: released, handle at {slider.HandleVisual.position}");
        }

        private static void Switch()
        {
            var button = Prefab("Switch");
            button.AddComponent<SphereCollider>();
            var switcher = button.AddComponent<GameObjectSwitchBehaviour>();
            switcher.States = new[] { new GameObject("Off"), new GameObject("On") };
            switcher.CanBeSwitched = true;
            switcher.OnStateSwitched.AddListener(i => Console.WriteLine($"switch: state {switcher.States[i].name}"));
            button.SetActive(true);

            // Two UseEnd calls with no UseStart, so the switch is asked to change state twice.
            _hand.Controller.UseEnd(button);
            _hand.Controller.UseEnd(button);
        }

        private static T SocketPart<T>(string name, Vector3 position) where T : LocalSocketBase
        {
            var root = new GameObject(name);
            // The point is built inactive as a child of an active root. The key and handlers are
            // then set before it wakes, and SetParent keeps its world position.
            var point = Prefab(name + "Point", position);
            point.transform.SetParent(root.transform);
            point.AddComponent<SphereCollider>();
            var part = point.AddComponent<T>();
            part.ConnectionKey = "jack";
            part.OnConnected += (other, silent, key) => Console.WriteLine($"{name}: connected to {other.name}");
            part.OnDisconnected += (other, silent, key) => Console.WriteLine($"{name}: disconnected from {other.name}");
            point.SetActive(true);
            return part;
        }

        private static void PlugAndSocket()
        {
            var plug = SocketPart<LocalPlug>("Plug", Vector3.zero);
            var socket = SocketPart<LocalSocket>("Socket", new Vector3(1f, 2f, 0f));
            // One frame lets both parts finish waking before they are connected.
            FrameLoop.Step();

            // The connection is requested directly through the manager, with the hand not
            // involved.
            Console.WriteLine($"plug-socket: connect -> {LocalSocketManager.Connect(plug, socket, false, "example")}");
            FrameLoop.Step();
            Console.WriteLine($"plug-socket: plug's object now at {plug.transform.root.position}");
            LocalSocketManager.Disconnect(plug, false, "example");
        }
    }
}
