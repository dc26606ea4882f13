/*
 * Exercises support-library behaviours without a running engine: each test builds objects with
 * Placed, Inactive or Spawner and advances simulated time with FrameLoop.Step or FrameLoop.Run. It
 * then asserts on callbacks collected in _events, on the Logged output, or on component state.
 * Several tests change global settings such as ProjectData.GameMode, ProjectData.PlatformMode,
 * Settings.Instance.Language and CameraManager.DesktopEditorCamera. Coroutine utilities go through
 * Run, so the frame loop drives them like any behaviour.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DesktopEditorGizmo;
using Parts.Tests;
using SupportLibrary;
using SupportLibrary.Physics;
using SupportLibraryV2;
using UnityEngine;
using Varwin;
using Varwin.SocketLibrary;
using Xunit;

namespace SupportLibraryLegacy.Tests
{
    // Collisions, delayed interaction, audio, highlight, mode subscribers, the editor icon and the utilities, and 011's own mode reactions, grab state loop and list check.
    public class UtilityTests : VarwinTest
    {
        /// <summary>
        /// Callbacks append to this list in firing order, so one ordered assertion checks both
        /// which events fired and their sequence. xUnit builds a new instance for each test, so the
        /// list starts empty every time.
        /// </summary>
        private readonly List<string> _events = new List<string>();

        /// <summary>
        /// Spawns a Wrapper over a placed object under the given id and hands back the wrapped
        /// GameObject, so tests can add components to it directly.
        /// </summary>
        private static GameObject VarwinObject(string name, int id) => Spawner.Spawn<Wrapper>(Placed(name), id).GetGameObject();

        [Fact]
        public void CollisionBehaviourReportsEnterStayAndExitByWrapper()
        {
            var collision = VarwinObject("Self", 1).AddComponent<CollisionBehaviour>();
            // With one exit frame, the exit is reported once a frame passes without a further
            // trigger contact. The two steps below reach that point after the two stay messages.
            collision.ExitFramesCount = 1;
            // The collider sits on the child "Part", yet the events name "Other", so the reported
            // wrapper comes from the Varwin object that owns the collider.
            var part = Placed("Part", Vector3.zero, VarwinObject("Other", 2).transform).AddComponent<SphereCollider>();
            collision.OnCollisionEnter += w => _events.Add("enter " + w.GetGameObject().name);
            collision.OnCollisionStay += w => _events.Add("stay");
            collision.OnCollisionExit += w => _events.Add("exit " + w.GetGameObject().name);

            // The first trigger contact is reported as an enter and the second as a stay.
            collision.gameObject.SendMessage("OnTriggerStay", part);
            collision.gameObject.SendMessage("OnTriggerStay", part);
            FrameLoop.Step();
            FrameLoop.Step();
            Assert.Equal(new[] { "enter Other", "stay", "exit Other" }, _events);
        }

        [Fact]
        public void DelayedInteractionSucceedsOnlyWhenHeldLongEnough()
        {
            // The object starts inactive so the handlers are attached before the component's
            // enable logic runs.
            var button = Inactive("Button");
            var trigger = button.AddComponent<SphereCollider>();
            var delayed = button.AddComponent<DelayedInteraction>();
            delayed.DelayedInteractionSuccess += () => _events.Add("success");
            delayed.DelayedInteractionInterrupted += () => _events.Add("interrupted");
            button.SetActive(true);
            FrameLoop.Run(1f);
            Assert.True(trigger.enabled);
            var progress = 0f;
            // Progress is tracked only after the one-second warm-up, so only the two touches below
            // feed it.
            delayed.ProgressChanged += p => progress = p;

            // A 0.5 s touch that ends early raises interrupted, and a 1.1 s touch raises success
            // with progress at 1. The required hold therefore lies between 0.5 s and 1.1 s.
            RightHand.Controller.TouchStart(button);
            FrameLoop.Run(0.5f);
            RightHand.Controller.TouchEnd(button);
            RightHand.Controller.TouchStart(button);
            FrameLoop.Run(1.1f);
            Assert.Equal((1f, "interrupted success"), (progress, string.Join(" ", _events)));
        }

        [Fact]
        public void AudioPlaysByNameTellsTheEndAndLogsAnUnknownName()
        {
            var speaker = Inactive("Speaker");
            var audio = speaker.AddComponent<AudioBehaviour>();
            // 44100 samples at 44100 Hz make a one-second clip.
            audio.AudioClips = new[] { AudioClip.Create("horn", 44100, 1, 44100, false) };
            speaker.SetActive(true);
            audio.OnEndPlaying += _events.Add;

            audio.Play("horn");
            FrameLoop.Run(0.5f);
            // The clip plays 0.5 s, pauses for 0.5 s, then resumes for 0.6 s. The 1.1 s of playing
            // time passes the clip's end, so the end event fires once with the clip name.
            audio.TogglePause();
            FrameLoop.Run(0.5f);
            audio.TogglePause();
            FrameLoop.Run(0.6f);
            // An unknown name only logs an error and raises no end event.
            audio.Play("gong");
            Assert.Equal(new[] { "horn" }, _events);
            Assert.Equal(new[] { "Error: [AudioBehaviour]. Audio clip with name 'gong' not found!" }, Logged);
        }

        [Fact]
        public void HighlightIsLeftAloneWhileTheJointHighlightIsOn()
        {
            // The parent highlighter uses the joint config, and child HighlightBehaviours keep
            // their own highlighters off while it is enabled.
            var controllerHighlight = HighlightAdapter.Instance.AddHighlighter(VarwinObject("Lamp", 1));
            controllerHighlight.Config = HighlightAdapter.Instance.Configs.JointHighlight;
            controllerHighlight.IsEnabled = true;
            var highlight = Placed("Shade", Vector3.zero, controllerHighlight.transform).AddComponent<HighlightBehaviour>();
            var other = Placed("Base", Vector3.zero, controllerHighlight.transform).AddComponent<HighlightBehaviour>();
            other.HighlightColor = new Color(1f, 0f, 0f);
            // One step lets each HighlightBehaviour create its Highlighter before the test reads
            // it.
            FrameLoop.Step();
            var own = highlight.GetComponent<Highlighter>();

            highlight.EnableHighlight();
            FrameLoop.Step();
            Assert.False(own.IsEnabled);
            // The earlier enable request on "Shade" is kept. After the joint highlight is off, a
            // step turns it on with the default cyan, while "Base" keeps its red override.
            controllerHighlight.IsEnabled = false;
            other.EnableHighlight();
            FrameLoop.Step();
            Assert.Equal((true, Color.cyan), (own.IsEnabled, own.Config.OverlayColor));
            Assert.Equal(new Color(1f, 0f, 0f), other.GetComponent<Highlighter>().Config.OverlayColor);
        }

        [Fact]
        public void ModeSubscribersReactToEditMode()
        {
            var cabinet = Inactive("Cabinet");
            var door = Placed("Door", Vector3.zero, cabinet.transform).AddComponent<SphereCollider>();
            var toggle = cabinet.AddComponent<InternalObjectInteractionToggle>();
            var body = cabinet.AddComponent<Rigidbody>();
            cabinet.AddComponent<EditorOnlyCollisionDetection>();
            var overrider = cabinet.AddComponent<SocketConnectionOverrider>();
            var frame = Placed("Frame").AddComponent<Rigidbody>();
            SetField(overrider, "_overrideConnectionTo", frame);
            overrider.enabled = false; // so that only a mode switch subscribes it
            cabinet.SetActive(true);
            var plug = Placed("Plug").AddComponent<PlugPoint>();

            // In edit mode the toggle does not disable the door collider, and the socket joint
            // connects to the cabinet's own body.
            toggle.IsActive = false;
            ProjectData.GameMode = GameMode.Edit;
            cabinet.GetComponent<SocketPoint>().Connect(plug);
            Assert.True(door.enabled && body.detectCollisions);
            Assert.Same(body, plug.Joint.connectedBody);

            // After switching to view mode, the same toggle disables the door and collision
            // detection. The overrider, enabled by the mode change, redirects the joint to
            // "Frame".
            toggle.IsActive = false;
            ProjectData.GameMode = GameMode.View;
            cabinet.GetComponent<SocketPoint>().Connect(plug);
            Assert.False(door.enabled || body.detectCollisions);
            Assert.Same(frame, plug.Joint.connectedBody);
        }

        [Fact]
        public void EditorIconIsHiddenInPlayAndFacesTheEditorCamera()
        {
            Placed("PlayIcon").AddComponent<IconGizmoBehaviour>();
            // Outside edit mode the icon creates no canvas.
            Assert.Empty(Object.FindObjectsOfType<Canvas>());

            ProjectData.GameMode = GameMode.Edit;
            // The editor camera sits at z = 0.5 in front of an icon at the origin, and after a
            // step the canvas faces forward along +z.
            CameraManager.DesktopEditorCamera = Placed("EditorCamera", new Vector3(0f, 0f, 0.5f)).AddComponent<Camera>();
            var icon = Placed("EditIcon").AddComponent<IconGizmoBehaviour>();
            FrameLoop.Step();
            Assert.Equal(Vector3.forward, icon.GetComponentInChildren<Canvas>().transform.rotation * Vector3.forward);
            Assert.Equal(Vector3.one * 0.25f, icon.GetComponentInChildren<UnityEngine.UI.Image>().transform.localScale);
        }

        /// <summary>
        /// The coroutine is hosted on a fresh "Runner" object so the frame loop advances it.
        /// </summary>
        private static void Run(IEnumerator routine) => Placed("Runner").AddComponent<MonoBehaviour>().StartCoroutine(routine);

        [Fact]
        public void ExtensionsGiveNameBoundsAndHighlight()
        {
            var lamp = VarwinObject("Lamp", 1);
            var names = lamp.GetComponent<Varwin.Public.VarwinObjectDescriptor>().DisplayNames;
            // The name is read through the child "Bulb", so lookup climbs to the parent's
            // descriptor. Setting the language to "ru" selects the Russian entry.
            names.Add(new LocalizationString { key = SystemLanguage.English, value = "Lamp" });
            names.Add(new LocalizationString { key = SystemLanguage.Russian, value = "Лампа" });
            var bulb = Placed("Bulb", new Vector3(2f, 0f, 0f), lamp.transform);
            bulb.AddComponent<Renderer>();

            Settings.Instance.Language = "ru";
            Assert.Equal("Лампа", bulb.GetVarwinLocalizedName());
            // The bulb renderer's bounds, centred at x = 2 with half-size 0.5, give a maximum of
            // (2.5, 0.5, 0.5).
            Assert.Equal(new Vector3(2.5f, 0.5f, 0.5f), lamp.transform.CalculateBounds().max);
            lamp.GetWrapper().SetHighlightState(true);
            Assert.True(lamp.GetComponent<Highlighter>().IsEnabled);
        }

        [Fact]
        public void ChildGrabStateWaitsForThePlatformsDetachable()
        {
            var box = Placed("Box");
            var detachable = Placed("Handle", Vector3.zero, box.transform).AddComponent<Detachable>();
            var desktopDetachable = box.AddComponent<DesktopDetachable>();
            // In spectator mode the routine waits, so both detachables stay grabbable. Once the
            // mode becomes VR, only the child Detachable is made ungrabbable.
            ProjectData.PlatformMode = PlatformMode.Spectator;

            Run(box.transform.SetChildGrabState(false));
            FrameLoop.Step();
            Assert.True(detachable.IsGrabbable && desktopDetachable.IsGrabbable);
            ProjectData.PlatformMode = PlatformMode.Vr;
            FrameLoop.Step();
            Assert.False(detachable.IsGrabbable);
            Assert.True(desktopDetachable.IsGrabbable);
        }

        [Fact]
        public void MoveTransformSmoothEasesOntoTheTarget()
        {
            var target = Placed("Target", new Vector3(4f, 0f, 0f));
            var mover = Placed("Mover");

            // Halfway through the one-second move, x is about 2 of the target's 4, checked to one
            // decimal. After 1.1 s the mover sits exactly on the target.
            Run(InterpolationUtils.MoveTransformSmooth(target.transform, mover.transform, 1f));
            FrameLoop.Run(0.5f);
            Assert.Equal(2f, mover.transform.position.x, 1);
            FrameLoop.Run(0.6f);
            Assert.Equal(target.transform.position, mover.transform.position);
            // Sinusoidal easing maps 0.5 to 0.5, and exponential easing maps it to 1/32.
            Assert.Equal((0.5f, 0.03125f), (InterpolationUtils.SinusoidalInterpolation(0.5f), InterpolationUtils.ExponentialInterpolation(0.5f)));
        }

        [Fact]
        public void TypesUtilsTakeOnlyIListsAndFindComponents()
        {
            // Lists and arrays count as lists, while strings and HashSets do not.
            Assert.True(TypesUtils.IsObjectIsAList(new List<int>()) && TypesUtils.IsObjectIsAList(new[] { 1 }));
            Assert.False(TypesUtils.IsObjectIsAList("abc") || TypesUtils.IsObjectIsAList(new HashSet<int>()));

            var wrapper = Spawner.Spawn<Wrapper>(Placed("Crate"), 1);
            var body = wrapper.GetGameObject().AddComponent<Rigidbody>();
            // From a wrapper, this returns the named component or the GameObject itself. A value
            // that is not a wrapper, such as 5, yields null.
            Assert.Same(body, TypesUtils.GetComponentFromDynamic<Rigidbody>(wrapper));
            Assert.Same(wrapper.GetGameObject(), TypesUtils.GetComponentFromDynamic<GameObject>(wrapper));
            Assert.Null(TypesUtils.GetComponentFromDynamic<Rigidbody>(5));
        }
    }
}
