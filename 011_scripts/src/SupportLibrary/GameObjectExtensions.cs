/*
 * Extension helpers for objects built on Varwin components. One reads a Russian or English display
 * name from the nearest object descriptor up the hierarchy. Two others reach members picked by
 * name at run time through reflection: an IsGrabbable field on a grab component, or a non-public
 * highlight method on an input controller. The last merges renderer bounds and UI rect corners
 * into one world-space box.
 */
using System;
using System.Collections;
using System.Linq;
using SmartLocalization;
using Varwin;
using Varwin.Public;
using UnityEngine;

namespace SupportLibrary
{
    public static class GameObjectExtensions
    {
        public static string GetVarwinLocalizedName(this GameObject gameObject)
        {
            var cultureCode = LanguageManager.Instance.CurrentlyLoadedCulture.languageCode;
            // Any culture code containing "ru" selects Russian and every other code selects
            // English, so "ru" gives the Russian entry and "de" the English one; the descriptor is
            // searched on this object first, then on its parents.
            return gameObject.GetComponentInParent<VarwinObjectDescriptor>().DisplayNames.Get(cultureCode.Contains("ru") ? SystemLanguage.Russian : SystemLanguage.English).value;
        }
        
        /// <summary>
        /// An iterator method, so nothing runs until it is driven, for example by StartCoroutine;
        /// it then checks the children once per frame until a grab component for the current
        /// platform mode appears, and sets that component's IsGrabbable field to state.
        /// </summary>
        public static IEnumerator SetChildGrabState(this Component gameObject, bool state)
        {
            MonoBehaviour component;
            while (true)
            {
                // The children are fetched again on every pass, so a component added after the
                // coroutine starts is still found.
                MonoBehaviour[] components = gameObject.GetComponentsInChildren<MonoBehaviour>();
                var componentToFind = string.Empty;

                switch (ProjectData.PlatformMode)
                {
                    case PlatformMode.Vr:
                        componentToFind = "Detachable";
                        break;
                    case PlatformMode.Desktop:
                        componentToFind = "DesktopDetachable";
                        break;
                    case PlatformMode.Spectator:
                    case PlatformMode.Ar:
                    case PlatformMode.NettleDesk:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // Only the short class name is compared, so a class with this name in any
                // namespace matches.
                component = components.FirstOrDefault(com => com.GetType().Name == componentToFind);

                if (component != null)
                {
                    break;
                }

                yield return null;
            }
            
            var isGrabbableField = component.GetType().GetField("IsGrabbable");
            // A type without a public IsGrabbable field ends the coroutine without changing
            // anything.
            if (isGrabbableField == null) yield break;
            isGrabbableField.SetValue(component, state);
        }
        
        /// <summary>
        /// Calculates renderers bounds.
        /// </summary>
        [System.Obsolete("Use Varwin.TransformEx.CalculateBounds instead")]
        public static Bounds CalculateBounds(this Transform target)
        {
            Renderer[] renderers = target.gameObject.GetComponentsInChildren<Renderer>();
            var canvasRenderers = target.gameObject.GetComponentsInChildren<RectTransform>().Where(x=> x.GetComponent<CanvasRenderer>());

            // Starting from the pivot with zero size keeps the pivot inside the result: a pivot at
            // the origin plus renderer bounds spanning x from 1 to 3 gives x from 0 to 3.
            Bounds bounds = new Bounds(target.position, Vector3.zero);

            foreach (Renderer r in renderers)
            {
                bounds.Encapsulate(r.bounds);
            }
            foreach (RectTransform r in canvasRenderers)
            {
                var corners = new Vector3[4];
                // GetWorldCorners fills the four-element array with the rect's corners in world
                // space.
                r.GetWorldCorners(corners);

                foreach (Vector3 corner in corners)
                {
                    bounds.Encapsulate(corner);
                }
            }
            return bounds;
        }
        public static void SetHighlightState(this Wrapper wrapper, bool state)
        {
            GameObject gameObject = wrapper.GetGameObject();
            if (gameObject == null)
            {
                return;
            }
            InputController inputController = wrapper.GetInputController(gameObject);
            if (inputController == null)
            {
                return;
            }
            var type = inputController.GetType();

            // Only non-public instance methods are searched; when the method is not found, nothing
            // is invoked.
            var methodInfo = type.GetMethod(state ? "EnableHighlight" : "DisableHighlight",
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance);

            if (methodInfo == null)
            {
                return;
            }

            methodInfo.Invoke(inputController, new object[] { });
        }
    }
}
