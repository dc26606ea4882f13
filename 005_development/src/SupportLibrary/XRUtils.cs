/*
 * Static helpers for finding and waiting on XR tracked nodes in Unity coroutines.
 * WaitForNodePresence polls the XR input subsystem each frame until the node reports a valid
 * device. The other members resolve a node to a transform on
 * InputAdapter.Instance.PlayerController and look for a SkinnedMeshRenderer or an active
 * GameObject under the hand nodes. The IEnumerator methods do nothing unless they are run as
 * coroutines.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.XR;
using Varwin;
using Varwin.PlatformAdapter;

namespace SupportLibrary
{
    public static class XRUtils
    {
        /// <summary>
        /// The timeout is in seconds and is reduced by Time.deltaTime each frame. With 30 seconds
        /// at 60 fps, that gives about 1800 checks before the callback gets false.
        /// </summary>
        public static IEnumerator WaitForNodePresence(XRNode node, Action<bool> callback = null, float timeout = 30f)
        {
            // Outside VR mode, false is reported at once without polling.
            if (ProjectData.PlatformMode != PlatformMode.Vr)
            {
                callback?.Invoke(false);
                yield break;
            }

            var device = InputDevices.GetDeviceAtXRNode(node);

            // The timeout is reduced before the test. A timeout of zero or less reports false
            // without checking the device.
            while ((timeout -= Time.deltaTime) > 0f)
            {
                if (device.isValid)
                {
                    callback?.Invoke(true);
                    yield break;
                }
                yield return null;
                // The node is queried again each frame, so a device that connects later is found.
                device = InputDevices.GetDeviceAtXRNode(node);
            }
            callback?.Invoke(false);
        }

        public static Transform GetNodeTransform(XRNode node)
        {
            // Only these four nodes are mapped. Any other XRNode throws.
            return node switch
            {
                XRNode.LeftHand => InputAdapter.Instance.PlayerController.Nodes.LeftHand.Transform,
                XRNode.RightHand => InputAdapter.Instance.PlayerController.Nodes.RightHand.Transform,
                XRNode.Head => InputAdapter.Instance.PlayerController.Nodes.Head.Transform,
                XRNode.TrackingReference => InputAdapter.Instance.PlayerController.Nodes.Rig.Transform,
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// Получить TRS корневой кости модели руки
        /// </summary>
        /// <param name="hand">Рука (XRNode.LeftHand | XRNode.RightHand)</param>
        /// <returns>TRS корневой кости модели руки</returns>
        public static Transform GetHandRootBone(XRNode hand)
        {
            var parent = GetNodeTransform(hand);
            var renderer = parent.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();

            // Unity's overloaded bool conversion gives null when the hand has no
            // SkinnedMeshRenderer.
            return renderer ? renderer.rootBone : null;
        }
        
        /// <summary>
        /// Подождать, пока появится рука
        /// </summary>
        /// <param name="hand">Рука (XRNode.LeftHand | XRNode.RightHand)</param>
        public static IEnumerator WaitForHandNodeGameObjectPresence(XRNode hand)
        {
            SkinnedMeshRenderer handRenderer = null;
            var parent = GetNodeTransform(hand);
            // There is no timeout here, so this waits indefinitely. It finishes one frame after
            // the renderer appears.
            while (!handRenderer)
            {
                handRenderer = parent.GetComponentInChildren<SkinnedMeshRenderer>();
                yield return null;
            }
        }

        public static IEnumerator WaitForHandNodeHandGameObjectPresence(XRNode hand)
        {
            // The nodes must exist first, because GetNodeTransform dereferences them without null
            // checks.
            yield return new WaitUntil(() => InputAdapter.Instance?.PlayerController?.Nodes != null);

            // A node other than LeftHand or RightHand throws only after the first wait has
            // completed.
            yield return hand switch
            {
                XRNode.LeftHand => new WaitUntil(() => IsControllerGameObjectActive(XRNode.LeftHand)),
                XRNode.RightHand => new WaitUntil(() => IsControllerGameObjectActive(XRNode.RightHand)),
                _ => throw new ArgumentOutOfRangeException(nameof(hand), hand, null)
            };
        }

        private static bool IsControllerGameObjectActive(XRNode hand)
        {
            // This guard matters because WaitUntil calls this method every frame.
            if (InputAdapter.Instance?.PlayerController?.Nodes == null) return false;
            
            var left = GetNodeTransform(XRNode.LeftHand)?.gameObject;
            var right = GetNodeTransform(XRNode.RightHand)?.gameObject;

            return hand switch
            {
                XRNode.LeftHand => left == null ? false : left.activeInHierarchy,
                XRNode.RightHand => right == null ? false : right.activeInHierarchy,
                _ => false
            };
        }
    }
}
