/*
 * Links and unlinks a plug and a socket through the plug's ParentConstraint. Connect checks that
 * both points are free and allowed to connect and that their keys match. It then reuses or adds a
 * constraint source for the socket, applies the socket's anchor offsets, and activates the
 * constraint. Finally it sets the cross references and flags on both points and calls their
 * OnConnected callbacks, plug first. Disconnect removes the source recorded in ConstraintTransform
 * and fires OnDisconnected on both sides.
 */
namespace SupportLibrary.LocalSockets
{
    using System.Linq;
    using UnityEngine;
    using UnityEngine.Animations;

    public static class LocalSocketManager
    {
        public static bool Connect(LocalPlug plugPoint, LocalSocket socketPoint, bool isSilent, string key)
        {
            if (socketPoint == null)
            {
                return false;
            }

            // Fails if either point is already connected or either side has CanConnect turned off.
            if (!(!socketPoint.IsConnected && !plugPoint.IsConnected && socketPoint.CanConnect) || !plugPoint.CanConnect)
            {
                return false;
            }

            // A non-empty key list on the plug takes precedence over its single key. For example,
            // keys {"a","b"} accept a socket with key "b", and the plug's own ConnectionKey is
            // then ignored.
            if (plugPoint.ConnectionKeys.Any())
            {
                if (!plugPoint.ConnectionKeys.Contains(socketPoint.ConnectionKey))
                {
                    return false;
                }
            }
            else
            {
                if (plugPoint.ConnectionKey != socketPoint.ConnectionKey)
                {
                    return false;
                }
            }

            var isSourceFoundIndex = default(int?);
            var constraintSources = new System.Collections.Generic.List<ConstraintSource>();
            plugPoint.ParentConstraint.GetSources(constraintSources);

            for (var i = 0; i < constraintSources.Count; ++i)
            {
                var source = constraintSources[i];
                if (source.sourceTransform != socketPoint.transform)
                {
                    continue;
                }

                isSourceFoundIndex = i;
                break;
            }

            // The default of 0 is only a placeholder and is replaced by AddSource's index when no
            // source targets the socket yet.
            var index = isSourceFoundIndex.GetValueOrDefault();
            if (!isSourceFoundIndex.HasValue)
            {
                index = plugPoint.ParentConstraint.AddSource(new ConstraintSource
                {
                    sourceTransform = socketPoint.transform,
                    weight = 1
                });
                isSourceFoundIndex = index;
            }

            if (socketPoint.Anchor != null)
            {
                // The anchor's local position is multiplied by the socket's world scale, so an
                // anchor at (0,1,0) on a socket scaled (2,2,2) gives a translation offset of
                // (0,2,0).
                plugPoint.ParentConstraint.SetTranslationOffset(index,
                    Vector3.Scale(socketPoint.Anchor.localPosition, socketPoint.transform.lossyScale));
                plugPoint.ParentConstraint.SetRotationOffset(index, socketPoint.Anchor.localRotation.eulerAngles);
            }

            plugPoint.ParentConstraint.constraintActive = true;
            plugPoint.ConnectedPoint = socketPoint;
            socketPoint.ConnectedPoint = plugPoint;
            socketPoint.IsConnected = true;
            plugPoint.IsConnected = true;
            plugPoint.OnConnected?.Invoke(socketPoint, isSilent, key);
            socketPoint.OnConnected?.Invoke(plugPoint, isSilent, key);
            // This is assigned after both callbacks run, so handlers still see the previous
            // ConstraintTransform. Disconnect later relies on this value to find the source to
            // remove.
            plugPoint.ConstraintTransform = socketPoint.transform;
            return true;
        }

        public static bool Disconnect(LocalPlug localPlug, bool isSilent, string key)
        {
            // Returns true when nothing is disconnected; a completed disconnect returns false.
            if (!localPlug.IsConnected || !localPlug.CanDisconnect)
            {
                return true;
            }

            for (var i = 0; i < localPlug.ParentConstraint.sourceCount; ++i)
            {
                if (localPlug.ParentConstraint.GetSource(i).sourceTransform != localPlug.ConstraintTransform)
                {
                    continue;
                }

                localPlug.ParentConstraint.RemoveSource(i);
                // Only the first matching source is removed, and the loop stops because
                // RemoveSource shifts the later indices.
                break;
            }

            localPlug.IsConnected = false;
            localPlug.ConnectedPoint.IsConnected = false;
            localPlug.OnDisconnected?.Invoke(localPlug.ConnectedPoint, isSilent, key);
            localPlug.ConnectedPoint.OnDisconnected?.Invoke(localPlug, isSilent, key);
            return false;
        }
    }
}
