/*
 * Joins a LocalPlug to a LocalSocket and later splits them, using the plug's ParentConstraint to
 * make the plug follow the socket. Connect checks both points and their keys, then finds or adds a
 * constraint source for the socket and applies the anchor offsets. It then links the points to
 * each other, raises both OnConnected callbacks and records ConstraintTransform. Disconnect relies
 * on that ConstraintTransform and on ConnectedPoint, both set by Connect, to remove the source and
 * notify both sides.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Animations;

namespace SupportLibrary.LocalSockets
{
    public static class LocalSocketManager
    {
        public static bool Connect(LocalPlug plugPoint, LocalSocket socketPoint, bool isSilent, string key)
        {
            // Connect fails without changes if the socket is null, if either side is already
            // connected, or if either side has CanConnect false.
            if (socketPoint == null || socketPoint.IsConnected || plugPoint.IsConnected || !socketPoint.CanConnect || !plugPoint.CanConnect)
                return false;
            
            // A non-empty ConnectionKeys list takes priority, and the socket's key must be one of
            // its entries; otherwise the two single keys must match exactly.
            if (plugPoint.ConnectionKeys.Any())
            {
                if (!plugPoint.ConnectionKeys.Contains(socketPoint.ConnectionKey))
                    return false;
            }
            else if (plugPoint.ConnectionKey != socketPoint.ConnectionKey)
            {
                return false;
            }

            // Register and connect constraint from plug to socket
            int? constraintSourceIndexNullable = default;
            var constraintSources = new List<ConstraintSource>();
            plugPoint.ParentConstraint.GetSources(constraintSources);

            // An existing source that already points at this socket is reused, so reconnecting to
            // the same socket adds no duplicate source.
            for (var i = 0; i < constraintSources.Count; i++)
            {
                var source = constraintSources[i];
                if (source.sourceTransform == socketPoint.transform)
                {
                    constraintSourceIndexNullable = i;
                    break;
                }
            }

            int constraintSourceIndex = constraintSourceIndexNullable ?? default;
            if (constraintSourceIndexNullable == null)
            {
                // If constraint is not exist try to create one
                constraintSourceIndex = plugPoint.ParentConstraint.AddSource(new ConstraintSource()
                {
                    sourceTransform = socketPoint.transform,
                    weight = 1.0f,
                });
                constraintSourceIndexNullable = constraintSourceIndex;
            }

            if (socketPoint.Anchor != null)
            {
                // The anchor's local position is scaled by the socket's world scale. For example,
                // an anchor at (0, 0.1, 0) under a lossyScale of (2, 2, 2) gives an offset of (0,
                // 0.2, 0). Without an anchor, the source's existing offsets are left unchanged.
                plugPoint.ParentConstraint.SetTranslationOffset(constraintSourceIndex, Vector3.Scale(socketPoint.Anchor.localPosition, socketPoint.transform.lossyScale));
                plugPoint.ParentConstraint.SetRotationOffset(constraintSourceIndex, socketPoint.Anchor.localRotation.eulerAngles);
            }
            plugPoint.ParentConstraint.constraintActive = true;
            plugPoint.ConnectedPoint = socketPoint;
            socketPoint.ConnectedPoint = plugPoint;

            // Both flags are set before the callbacks run, so handlers already see the points as
            // connected.
            socketPoint.IsConnected = true;
            plugPoint.IsConnected = true;

            plugPoint.OnConnected?.Invoke(socketPoint, isSilent, key);
            socketPoint.OnConnected?.Invoke(plugPoint, isSilent, key);

            // Disconnect uses this transform to find which constraint source to remove.
            plugPoint.ConstraintTransform = socketPoint.transform;

            return true;
        }

        public static bool Disconnect(LocalPlug localPlug, bool isSilent, string key)
        {
            // Returns true without changes when the plug is not connected or cannot disconnect; a
            // completed disconnect returns false.
            if (!localPlug.IsConnected || !localPlug.CanDisconnect) return true;

            // Only the first source on the stored transform is removed. The break also stops the
            // loop after RemoveSource shifts the indices.
            for (int i = 0; i < localPlug.ParentConstraint.sourceCount; i++)
            {
                if (localPlug.ParentConstraint.GetSource(i).sourceTransform == localPlug.ConstraintTransform)
                {
                    localPlug.ParentConstraint.RemoveSource(i);
                    break;
                }
            }
            
            localPlug.IsConnected = false;
            // The ConnectedPoint references are not cleared, so the callbacks below can still
            // reach the former partner.
            localPlug.ConnectedPoint.IsConnected = false;

            localPlug.OnDisconnected?.Invoke(localPlug.ConnectedPoint, isSilent, key);
            localPlug.ConnectedPoint.OnDisconnected?.Invoke(localPlug, isSilent, key);

            return false;
        }
    }
}
