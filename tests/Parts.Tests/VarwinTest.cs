using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Varwin;
using Varwin.PlatformAdapter;

namespace Parts.Tests
{
    // Starts each test in view mode on the desktop, with the player in the scene; keeps what is logged.
    public abstract class VarwinTest : FrameTest, IDisposable
    {
        /// <summary>
        /// Entries read "Type: message", which is the form the tests compare against.
        /// </summary>
        protected readonly List<string> Logged = new List<string>();

        protected VarwinTest()
        {
            // Subscribed before the shared state is reset. Dispose removes it so a later test's
            // logs never land in this list.
            Application.logMessageReceived += Log;
            ProjectData.GameMode = GameMode.View;
            ProjectData.PlatformMode = PlatformMode.Desktop;
            Settings.Instance.Language = "en";
            // The static camera and the player are reset, so no hand or camera state carries over
            // between tests.
            CameraManager.DesktopEditorCamera = null;
            InputAdapter.Instance.PlayerController = new PlayerController();
        }

        public void Dispose() => Application.logMessageReceived -= Log;

        private void Log(string message, string stackTrace, LogType type) => Logged.Add($"{type}: {message}");

        protected static PlayerNode RightHand => InputAdapter.Instance.PlayerController.Nodes.RightHand;

        // An object built inactive, so that its components wake with their fields set, as from a prefab.
        protected static GameObject Inactive(string name, Vector3 position = default, Transform parent = null)
        {
            var gameObject = new GameObject(name);
            gameObject.SetActive(false);
            // The parent is set first and the world position after it, so the position is the
            // world position whatever the parent is.
            gameObject.transform.SetParent(parent, false);
            gameObject.transform.position = position;
            return gameObject;
        }

        protected static GameObject Placed(string name, Vector3 position = default, Transform parent = null)
        {
            var gameObject = Inactive(name, position, parent);
            gameObject.SetActive(true);
            return gameObject;
        }

        // Sets a serialized private field, as Unity's inspector does.
        protected static void SetField(object target, string name, object value)
        {
            // Type.GetField does not return private fields declared on base classes, so each base
            // type is searched in turn.
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                {
                    field.SetValue(target, value);
                    return;
                }
            }

            // A renamed or removed field fails the test here instead of being skipped silently.
            throw new MissingFieldException(target.GetType().Name, name);
        }
    }
}
