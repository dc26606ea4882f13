/*
 * Exercises support library behaviours mostly through their Unity entry points. Trigger callbacks
 * are sent with SendMessage, hand contact comes from the simulated right hand, and time passes
 * through FrameLoop. Most behaviours are added to inactive objects and activated only after their
 * events, clips or fields are set, so their start-up code sees the finished setup. Errors are
 * checked through the Logged messages, and game mode changes go through ProjectData.GameMode.
 */
using System.Collections.Generic;
using System.Linq;
using DesktopEditorGizmo;
using SupportLibrary;
using SupportLibrary.Physics;
using SupportLibraryV2;
using UnityEngine;
using Varwin;
using Varwin.SocketLibrary;
using Xunit;

namespace Parts.Tests
{
    // Collisions, delayed interaction, audio, highlight, game mode subscribers and the editor icon.
    public class SupportLibraryBehaviourTests : VarwinTest
    {
        /// <summary>
        /// Spawns a Wrapper for a placed object of that name with the given id. The collision and
        /// highlight tests use it to give their objects a Varwin identity.
        /// </summary>
        private static Wrapper VarwinObject(string name, int id) => Spawner.Spawn<Wrapper>(Placed(name), id);

        [Fact]
        public void CollisionBehaviourReportsEnterStayAndExitOfOtherVarwinObjects()
        {
            var self = VarwinObject("Self", 1).GetGameObject();
            self.AddComponent<SphereCollider>();
            var collision = self.AddComponent<CollisionBehaviour>();
            collision.ExitFramesCount = 2;
            var other = VarwinObject("Other", 2);
            var otherCollider = Placed("Part", Vector3.zero, other.GetGameObject().transform).AddComponent<SphereCollider>();
            var events = new List<string>();
            collision.OnCollisionEnter += w => events.Add("enter " + w.GetGameObject().name);
            collision.OnCollisionStay += w => events.Add("stay " + w.GetGameObject().name);
            collision.OnCollisionExit += w => events.Add("exit " + w.GetGameObject().name);

            // Two stays from a child collider of Other give one enter and then one stay. Stays
            // from a collider with no Varwin object and from self's own collider add nothing.
            self.SendMessage("OnTriggerStay", otherCollider);
            self.SendMessage("OnTriggerStay", otherCollider);
            self.SendMessage("OnTriggerStay", Placed("NotVarwin").AddComponent<SphereCollider>());
            self.SendMessage("OnTriggerStay", self.GetComponent<Collider>());
            Assert.Equal(new[] { "enter Other", "stay Other" }, events);
            // Collided holds Other's Wrapper, found from the collider of its child.
            Assert.Equal(other, collision.Collided.Single());

            // With ExitFramesCount at 2, two frames without a stay must not report an exit; the
            // third reports it and empties Collided.
            FrameLoop.Step();
            FrameLoop.Step();
            Assert.Equal(2, events.Count);
            FrameLoop.Step();
            Assert.Equal("exit Other", events.Last());
            Assert.Empty(collision.Collided);
        }

        private DelayedInteraction Delayed(List<string> events)
        {
            // The trigger must start disabled when the object wakes and be enabled within a
            // second.
            var gameObject = Inactive("Button");
            var trigger = gameObject.AddComponent<SphereCollider>();
            var delayed = gameObject.AddComponent<DelayedInteraction>();
            delayed.DelayedInteractionSuccess += () => events.Add("success");
            delayed.DelayedInteractionInterrupted += () => events.Add("interrupted");
            delayed.InteractionEnded += () => events.Add("ended");
            gameObject.SetActive(true);
            Assert.False(trigger.enabled);
            FrameLoop.Run(1f);
            Assert.True(trigger.enabled);
            return delayed;
        }

        [Fact]
        public void DelayedInteractionSucceedsWhenHeldLongEnough()
        {
            var events = new List<string>();
            var delayed = Delayed(events);
            var progress = new List<float>();
            delayed.ProgressChanged += progress.Add;

            // A touch held for 1.1 seconds, beyond the delay, reports success before ended.
            RightHand.Controller.TouchStart(delayed.gameObject);
            FrameLoop.Run(1.1f);
            RightHand.Controller.TouchEnd(delayed.gameObject);

            Assert.Equal(new[] { "success", "ended" }, events);
            Assert.Equal(1f, progress.Last());
            // Pairs each progress value with the next, so a repeated or falling report fails the
            // check.
            Assert.True(progress.Zip(progress.Skip(1), (a, b) => a < b).All(x => x));
        }

        [Fact]
        public void DelayedInteractionReleasedEarlyOrOfTheOtherKindIsNotASuccess()
        {
            var events = new List<string>();
            var delayed = Delayed(events);

            // A use, not a touch, must raise nothing even when it is held past the delay.
            RightHand.Controller.UseStart(delayed.gameObject);
            FrameLoop.Run(1.1f);
            Assert.Empty(events);

            // Releasing a touch after half a second reports ended at once and interrupted
            // afterwards.
            RightHand.Controller.TouchStart(delayed.gameObject);
            FrameLoop.Run(0.5f);
            RightHand.Controller.TouchEnd(delayed.gameObject);
            FrameLoop.Run(1f);
            Assert.Equal(new[] { "ended", "interrupted" }, events);
        }

        private static AudioBehaviour Audio(params string[] clips)
        {
            var gameObject = Inactive("Speaker");
            var audio = gameObject.AddComponent<AudioBehaviour>();
            // Each clip is one second long: 44100 samples at 44100 Hz on one channel.
            audio.AudioClips = clips.Select(n => AudioClip.Create(n, 44100, 1, 44100, false)).ToArray();
            gameObject.SetActive(true);
            return audio;
        }

        [Fact]
        public void AudioBehaviourPlaysByNameAndTellsWhenTheClipEnds()
        {
            var audio = Audio("bell", "horn");
            var ended = new List<string>();
            audio.OnEndPlaying += ended.Add;

            // Half a second of play and 0.4 more after the pause stays short of the one-second
            // clip. The next 0.2 passes its end, and OnEndPlaying reports horn once.
            audio.Play("horn");
            FrameLoop.Run(0.5f);
            audio.TogglePause();
            FrameLoop.Step();
            Assert.False(audio.AudioSource.isPlaying);
            audio.TogglePause();
            FrameLoop.Run(0.4f);
            Assert.True(audio.AudioSource.isPlaying);
            FrameLoop.Run(0.2f);
            Assert.Equal(new[] { "horn" }, ended);

            audio.PlayRandom();
            Assert.True(audio.AudioSource.isPlaying);
            audio.Stop();
            Assert.False(audio.AudioSource.isPlaying);
        }

        [Fact]
        public void AudioBehaviourLogsAnErrorForAnEmptyListOrAnUnknownClip()
        {
            // An empty clip list and a missing name each log exactly one error, in call order.
            Audio().PlayRandom();
            Audio("bell").Play("gong");

            Assert.Equal(new[] { "Error: [AudioBehaviour]. List of audio clips is empty.",
                "Error: [AudioBehaviour]. Audio clip with name 'gong' not found!" }, Logged);
        }

        [Fact]
        public void HighlightShowsItsColourUnlessTheControllersJointOrCollisionHighlightIsOn()
        {
            var root = VarwinObject("Lamp", 1).GetGameObject();
            // The root carries the controller's highlighter, and each child has a
            // HighlightBehaviour with its own colour. After one frame the part has a Highlighter
            // of its own.
            var controllerHighlight = HighlightAdapter.Instance.AddHighlighter(root);
            var part = Placed("Shade", Vector3.zero, root.transform);
            var highlight = part.AddComponent<HighlightBehaviour>();
            highlight.HighlightColor = new Color(1f, 0f, 0f);
            var other = Placed("Base", Vector3.zero, root.transform).AddComponent<HighlightBehaviour>();
            other.HighlightColor = new Color(0f, 0f, 1f);
            FrameLoop.Step();
            var own = part.GetComponent<Highlighter>();

            // While the controller highlighter is on with the collision config, enabling the
            // part's highlight must keep the part's outline off.
            controllerHighlight.Config = HighlightAdapter.Instance.Configs.CollisionHighlight;
            controllerHighlight.IsEnabled = true;
            highlight.EnableHighlight();
            FrameLoop.Step();
            Assert.False(own.IsEnabled);

            // Once the controller highlighter is off, the part's earlier request shows without
            // another EnableHighlight call. Each child keeps its own outline colour.
            controllerHighlight.IsEnabled = false;
            other.EnableHighlight();
            FrameLoop.Step();
            Assert.True(own.IsEnabled);
            Assert.Equal(new Color(1f, 0f, 0f), own.Config.OutlineColor);
            Assert.Equal(new Color(0f, 0f, 1f), other.GetComponent<Highlighter>().Config.OutlineColor);

            highlight.DisableHighlight();
            FrameLoop.Step();
            Assert.False(own.IsEnabled);
        }

        [Fact]
        public void ModeSubscribersReactToTheGameMode()
        {
            // The components are added while the cabinet is inactive; on activation the body
            // starts with collisions off.
            var cabinet = Inactive("Cabinet");
            var door = Placed("Door", Vector3.zero, cabinet.transform).AddComponent<SphereCollider>();
            var toggle = cabinet.AddComponent<InternalObjectInteractionToggle>();
            var body = cabinet.AddComponent<Rigidbody>();
            cabinet.AddComponent<EditorOnlyCollisionDetection>();
            cabinet.SetActive(true);
            Assert.False(body.detectCollisions);

            // With IsActive false, edit mode disables the child collider and view mode enables it
            // again. Body collisions go on in edit mode and off in view mode.
            toggle.IsActive = false;
            ProjectData.GameMode = GameMode.Edit;
            Assert.False(door.enabled);
            Assert.True(body.detectCollisions);
            ProjectData.GameMode = GameMode.View;
            Assert.True(door.enabled);
            Assert.False(body.detectCollisions);

            var socketObject = Inactive("Socket");
            var overrider = socketObject.AddComponent<SocketConnectionOverrider>();
            var frame = Placed("Frame").AddComponent<Rigidbody>();
            // The override body is put into the private field before activation.
            SetField(overrider, "_overrideConnectionTo", frame);
            socketObject.SetActive(true);
            var plug = Placed("Plug").AddComponent<PlugPoint>();
            // After connecting, the plug's joint must be attached to the override body.
            socketObject.GetComponent<SocketPoint>().Connect(plug);
            Assert.Same(frame, plug.Joint.connectedBody);

            // An overrider activated with no target logs an error.
            Inactive("Unset").AddComponent<SocketConnectionOverrider>().gameObject.SetActive(true);
            Assert.Contains(Logged, m => m.Contains("Socket override target is not set!"));
        }

        [Fact]
        public void EditorIconIsHiddenInPlayAndFacesAndScalesToTheEditorCamera()
        {
            // With the starting game mode, an icon must create no canvas.
            Placed("PlayIcon").AddComponent<IconGizmoBehaviour>();
            Assert.False(GameObject.FindObjectsOfType<Canvas>().Any());

            ProjectData.GameMode = GameMode.Edit;
            // With the editor camera 1.5 units along +Z, one frame turns the canvas to face
            // forward, and the test expects an image scale of 2.
            CameraManager.DesktopEditorCamera = Placed("EditorCamera", new Vector3(0f, 0f, 1.5f)).AddComponent<Camera>();
            var icon = Placed("EditIcon").AddComponent<IconGizmoBehaviour>();
            FrameLoop.Step();

            var canvas = icon.GetComponentInChildren<Canvas>().transform;
            Assert.Equal(Vector3.forward, canvas.rotation * Vector3.forward);
            Assert.Equal(Vector3.one * 2f, icon.GetComponentInChildren<UnityEngine.UI.Image>().transform.localScale);
        }
    }
}
