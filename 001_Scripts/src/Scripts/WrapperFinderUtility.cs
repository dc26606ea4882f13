/*
 * Finds Varwin wrappers under the active scene's root objects, rebuilding the root list on every
 * call and reading children from each wrapper's object controller.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using Varwin;
using Varwin.Public;

namespace HierarchyTool
{
    public static class WrapperFinderUtility
    {
        private static List<Wrapper> GetSceneRootWrappers()
        {
            return SceneManager.GetActiveScene().GetRootGameObjects()
                .Select(gameObject => gameObject.GetWrapper())
                .Where(wrapper => wrapper != null)
                .ToList();
        }

        public static List<Wrapper> GetChildren(Wrapper parent)
        {
            List<Wrapper> children = new List<Wrapper>();

            ObjectController objectController = parent.GetObjectController();
            // A wrapper without a controller gets an empty list, not null.
            if (objectController == null)
                return children;

            children.AddRange(objectController.Children.Select(child => child.gameObject.GetWrapper()));

            return children;
        }

        public static Wrapper GetParent(Wrapper child)
        {
            // Only root wrappers are searched, so a wrapper nested two or more levels deep gets
            // null.
            return GetSceneRootWrappers().FirstOrDefault(rootWrapper => GetChildren(rootWrapper).Contains(child));
        }

        public static Wrapper GetWrapperByName(string name)
        {
            List<Wrapper> wrappers = GetSceneRootWrappers();
            foreach (Wrapper wrapper in wrappers)
            {
                // A wrapper whose GetName throws is skipped; the first root with a matching name
                // is returned.
                try
                {
                    if (wrapper.GetName() != name)
                        continue;

                    return wrapper;
                }
                catch
                {
                    // ignored
                }
            }

            return null;
        }
    }
}
