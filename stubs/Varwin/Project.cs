// Stand-in for Varwin's project state (game mode, platform), its settings, cameras and localization.
using System.Linq;
using UnityEngine;
using Varwin.Public;

namespace Varwin
{
    public enum GameMode
    {
        Edit,
        Preview,
        View
    }

    public enum PlatformMode
    {
        Desktop,
        Vr,
        Ar,
        Metaverse,
        Spatial,
        Spectator,
        NettleDesk
    }

    public static class ProjectData
    {
        private static GameMode _gameMode = GameMode.View;

        // Changing the mode tells every ISwitchModeSubscriber of the scene.
        public static GameMode GameMode
        {
            get => _gameMode;
            set
            {
                var oldMode = _gameMode;
                _gameMode = value;
                foreach (var subscriber in Object.FindObjectsOfType<MonoBehaviour>().OfType<ISwitchModeSubscriber>())
                {
                    subscriber.OnSwitchMode(value, oldMode);
                }
            }
        }

        private static PlatformMode _platformMode = PlatformMode.Desktop;

        // Changing the platform tells the scene logic.
        public static PlatformMode PlatformMode
        {
            get => _platformMode;
            set
            {
                _platformMode = value;
                foreach (var logic in Object.FindObjectsOfType<SceneLogic>())
                {
                    logic.PlatformModeChanged(value);
                }
            }
        }

        public static bool IsPlayMode => GameMode == GameMode.Preview || GameMode == GameMode.View;
        public static bool IsDesktopEditor => GameMode == GameMode.Edit && PlatformMode == PlatformMode.Desktop;
    }

    public static class CameraManager
    {
        public static Camera DesktopEditorCamera { get; set; }
    }

    public class Settings
    {
        public static Settings Instance { get; } = new Settings();

        // "en", "ru", "cn"
        public string Language { get; set; } = "en";
    }
}

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode;
    }

    // The culture loaded is the language of the settings.
    public class LanguageManager
    {
        public static LanguageManager Instance { get; } = new LanguageManager();

        public SmartCultureInfo CurrentlyLoadedCulture => new SmartCultureInfo { languageCode = Varwin.Settings.Instance.Language };
    }
}
