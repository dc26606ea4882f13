// Stand-in for Unity's scene manager: one scene, the active one, that holds every live object.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public GameObject[] GetRootGameObjects() => FrameLoop.Live.Where(x => !x.transform.parent).ToArray();
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene();
    }
}
