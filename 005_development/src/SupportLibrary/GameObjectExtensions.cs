/*
 * Extension helpers for Varwin scene objects: reading a localized display name, setting grab and
 * highlight state through reflection on platform components, finding and releasing what a
 * controller hand holds, measuring bounds, toggling renderers and setting layers down a hierarchy.
 * TryForceDrop calls IsGrabbed to learn which hand to release, and SetLayerRecursively calls
 * itself for each child. Several methods read global singletons such as LanguageManager,
 * ProjectData, InputAdapter and Settings, so those must be set up before the calls run.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using Varwin;
using Varwin.PlatformAdapter;
using Varwin.PlatformAdapter.ControllerInteraction;
using Varwin.PlatformAdapter.VideoStreaming;
using Varwin.Public;
using Object = UnityEngine.Object;

namespace SupportLibrary
{
    public static class GameObjectExtensions
    {
        public static string GetVarwinLocalizedName(this GameObject gameObject)
        {
            string currentLocale = LanguageManager.Instance.CurrentlyLoadedCulture.languageCode;
            var localizationDictionary = gameObject.GetComponentInParent<VarwinObjectDescriptor>().DisplayNames;

            // A culture code that contains "ru" anywhere selects the Russian entry; every other
            // locale, including Chinese, takes the English entry.
            return localizationDictionary.Get(currentLocale.Contains("ru") ? SystemLanguage.Russian : SystemLanguage.English).value;
        }
        
        [Obsolete("Use wrapper.DisableGrabForObject()")]
        public static IEnumerator SetChildGrabState(this Component gameObject, bool state)
        {
            // Each pass looks for the component by its simple type name; when none is found yet,
            // the coroutine waits a frame and searches again, so it can start before the component
            // is added.
            while (true)
            {
                MonoBehaviour[] components = gameObject.GetComponentsInChildren<MonoBehaviour>();
                string componentToFind = string.Empty;

                switch (ProjectData.PlatformMode)
                {
                    case PlatformMode.Vr:
                        componentToFind = "Detachable";
                        break;
                    case PlatformMode.Desktop:
                        componentToFind = "DesktopDetachable"; 
                        break;
                    case PlatformMode.Ar:
                        break;
                    case PlatformMode.Metaverse:
                        break;
                    case PlatformMode.Spatial:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                var detachable = components.FirstOrDefault(com => com.GetType().Name == componentToFind);

                if (detachable == null)
                {
                    yield return null;
                    continue;
                }

                var type = detachable.GetType();
                // GetField with default binding finds only a public field named IsGrabbable;
                // without one the coroutine ends and changes nothing.
                var field = type.GetField("IsGrabbable");

                if (field == null) 
                {
                    yield break;
                }

                field.SetValue(detachable, state);
                yield break;
            }
        }
        
        [Obsolete("Use Varwin.TransformEx.CalculateBounds instead")]
        public static Bounds CalculateBounds(this Transform target)
        {
            Renderer[] renderers = target.gameObject.GetComponentsInChildren<Renderer>();
            // Only RectTransforms that also carry a CanvasRenderer are kept, so drawn UI elements
            // add their four world corners while layout-only RectTransforms are skipped.
            var rectTransforms = target.gameObject.GetComponentsInChildren<RectTransform>().Where(x => x.GetComponent<CanvasRenderer>());

            // Starting from a zero-size box at the target position means the result always
            // contains that point; with no renderers or UI it is that point with zero size.
            var b = new Bounds(target.position, Vector3.zero);

            foreach (Renderer r in renderers)
            {
                b.Encapsulate(r.bounds);
            }
            
            foreach (RectTransform rectTransform in rectTransforms)
            {
                var worldCorners = new Vector3[4];
                rectTransform.GetWorldCorners(worldCorners);
                
                foreach (Vector3 worldCorner in worldCorners)
                {
                    b.Encapsulate(worldCorner);
                }
            }

            return b;
        }

        
        public static void SetHighlightState(this Wrapper wrapper, bool state)
        {
            var obj = wrapper.GetGameObject();
            if (obj == null)
            {
                return;
            }
            
            // The input controller is fetched for the wrapper's object; with no object or no
            // controller, nothing happens.
            var controller = wrapper.GetInputController(obj);
            
            if (controller == null)
            {
                return;
            }

            // EnableHighlight and DisableHighlight are non-public instance methods looked up by
            // name; if the controller's type lacks them, the call does nothing.
            var method = controller.GetType().GetMethod(state ? "EnableHighlight" : "DisableHighlight", BindingFlags.NonPublic | BindingFlags.Instance);

            if (method == null)
            {
                return;
            }
            
            method.Invoke(controller, new object[0]);
        }

        public static bool IsGrabbed(this GameObject gameObject, out ControllerHand hand)
        {
            hand = ControllerHand.None;
            // The null-conditional chain gives null when the adapter, player controller, nodes or
            // hand is absent, and the object then cannot match that hand.
            var rhGrabbedObject = InputAdapter.Instance?.PlayerController?.Nodes?.RightHand?.Controller.GetGrabbedObject();
            var lhGrabbedObject = InputAdapter.Instance?.PlayerController?.Nodes?.LeftHand?.Controller.GetGrabbedObject();
           
            // The right hand is checked first, so an object reported by both hands is returned as
            // Right.
            if (gameObject == rhGrabbedObject)
            {
                hand = ControllerHand.Right;
                return true;
            }
            
            if (gameObject == lhGrabbedObject)
            {
                hand = ControllerHand.Left;
                return true;
            }

            return false;
        }

        public static bool TryForceDrop(this GameObject gameObject)
        {
            var isGrabbed = IsGrabbed(gameObject, out var hand);

            if (!isGrabbed)
            {
                return false;
            }
            
            // Only Left or Right can reach here, since IsGrabbed returns true only after setting
            // one of them.
            switch (hand)
            {
                case ControllerHand.Left:
                    InputAdapter.Instance?.PlayerController?.Nodes?.LeftHand?.Controller?.ForceDropObject();
                    break;
                case ControllerHand.Right:
                    InputAdapter.Instance?.PlayerController?.Nodes?.RightHand?.Controller?.ForceDropObject();
                    break;
            }
            
            return true;
        }

        public static void SetVisible(this GameObject gameObject, bool isVisible)
        {
            // The search includes the object itself and its descendants.
            var renderers = gameObject.GetComponentsInChildren<Renderer>();
            
            foreach (Renderer r in renderers)
            {
                r.enabled = isVisible;
            }
        }
        
        public static void SetLayerRecursively(this GameObject gameObject, int layer, Type[] excludeTypes = null)
        {
            bool IsExcludeGameObject(GameObject obj)
            {
                // An object is skipped when it has a component of any listed type; a null array
                // skips nothing.
                return excludeTypes != null && excludeTypes.Any(excludedComponent => obj.GetComponent(excludedComponent));
            }
            
            if (!IsExcludeGameObject(gameObject))
            {
                gameObject.layer = layer;
            }

            // Each child's layer is set here and again at the start of its own recursive call,
            // with the same result; a skipped object keeps its layer while its descendants are
            // still visited.
            foreach (Transform child in gameObject.transform)
            {
                if (!IsExcludeGameObject(child.gameObject))
                {
                    child.gameObject.layer = layer;
                }
                
                SetLayerRecursively(child.gameObject, layer, excludeTypes);
            }
        }

        public static SystemLanguage GetCurrentLocale(this LocalizationDictionary localizationDictionary)
        {
            // The dictionary argument is not read; the result comes only from the settings
            // language, and any unlisted code maps to English.
            switch (Settings.Instance.Language)
            {
                case "en":
                    return SystemLanguage.English;
                case "ru":
                    return SystemLanguage.Russian;
                case "cn":
                    return SystemLanguage.Chinese;
                default:
                    return SystemLanguage.English;
            }
        }
    }
}
