// Stand-in for Varwin's objects: the descriptor and VarwinObject components, the wrapper through which
// logic reaches an object, GetWrapper, and the spawner the host calls to make a built object a Varwin object.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Varwin.Public;

namespace Varwin.Public
{
    public class VarwinObjectDescriptor : MonoBehaviour
    {
        public Wrapper Wrapper { get; internal set; }
        public LocalizationDictionary DisplayNames { get; set; } = new LocalizationDictionary();

        // The components the object maker named; the wrapper binds them by name.
        public List<ComponentReference> Components { get; } = new List<ComponentReference>();
    }

    public class ComponentReference
    {
        public string Name;
        public Component Component;
    }

    public class VarwinObject : MonoBehaviour
    {
    }
}

namespace Varwin
{
    public class Wrapper
    {
        private readonly GameObject _gameObject;

        public Wrapper(GameObject gameObject)
        {
            _gameObject = gameObject;
        }

        public GameObject GetGameObject() => _gameObject;

        // A behaviour of the object, added the first time logic asks for it.
        public T GetBehaviour<T>() where T : Component => _gameObject.GetComponent<T>() ?? _gameObject.AddComponent<T>();

        public void Activate() => _gameObject.SetActive(true);
        public void Deactivate() => _gameObject.SetActive(false);
        public bool IsActive() => _gameObject.activeInHierarchy;

        // Throws for an object that is not a Varwin object.
        public string GetName() => _gameObject.GetComponent<VarwinObjectDescriptor>().name;

        public ObjectController GetObjectController()
        {
            var descriptor = _gameObject.GetComponent<VarwinObjectDescriptor>();
            return descriptor ? new ObjectController(descriptor) : null;
        }

        public InputController GetInputController(GameObject gameObject) => gameObject ? new InputController(gameObject) : null;
    }

    // The wrapper of an object that is not a Varwin object.
    public class NullWrapper : Wrapper
    {
        public NullWrapper(GameObject gameObject) : base(gameObject)
        {
        }
    }

    public static class WrapperExtensions
    {
        public static Wrapper GetWrapper(this GameObject gameObject)
        {
            var descriptor = gameObject.GetComponentInParent<VarwinObjectDescriptor>();
            return descriptor ? descriptor.Wrapper : new NullWrapper(gameObject);
        }
    }

    // The platform's side of a Varwin object: the Varwin objects placed directly under it.
    public class ObjectController
    {
        private readonly VarwinObjectDescriptor _descriptor;

        internal ObjectController(VarwinObjectDescriptor descriptor)
        {
            _descriptor = descriptor;
        }

        public GameObject gameObject => _descriptor.gameObject;

        public IEnumerable<ObjectController> Children => _descriptor.GetComponentsInChildren<VarwinObjectDescriptor>(true)
            .Where(x => x != _descriptor && x.transform.parent.GetComponentInParent<VarwinObjectDescriptor>() == _descriptor)
            .Select(x => new ObjectController(x));
    }

    // How the player handles an object; its highlight is turned on and off from inside the player.
    public class InputController
    {
        private readonly GameObject _gameObject;

        internal InputController(GameObject gameObject)
        {
            _gameObject = gameObject;
        }

        private void EnableHighlight()
        {
            var highlighter = _gameObject.GetComponent<Highlighter>();
            (highlighter ? highlighter : HighlightAdapter.Instance.AddHighlighter(_gameObject)).IsEnabled = true;
        }

        private void DisableHighlight()
        {
            var highlighter = _gameObject.GetComponent<Highlighter>();
            if (highlighter)
            {
                highlighter.IsEnabled = false;
            }
        }
    }

    // The host's part: makes a built object the Varwin object with this id, with a wrapper of type T.
    public static class Spawner
    {
        public static T Spawn<T>(GameObject gameObject, int id) where T : Wrapper
        {
            var descriptor = gameObject.GetComponent<VarwinObjectDescriptor>() ?? gameObject.AddComponent<VarwinObjectDescriptor>();
            if (!gameObject.GetComponentInChildren<VarwinObject>(true))
            {
                gameObject.AddComponent<VarwinObject>();
            }

            descriptor.Wrapper = (T)Activator.CreateInstance(typeof(T), new object[] { gameObject });
            Spawned[id] = descriptor.Wrapper;
            return (T)descriptor.Wrapper;
        }

        // The spawned objects by id, which scene logic reaches through its collection.
        internal static readonly Dictionary<int, Wrapper> Spawned = new Dictionary<int, Wrapper>();
    }

    public class LocalizationString
    {
        public SystemLanguage key;
        public string value;
    }

    // An object's name in each language.
    public class LocalizationDictionary : List<LocalizationString>
    {
        public LocalizationString Get(SystemLanguage language) => this.FirstOrDefault(x => x.key == language) ?? this.FirstOrDefault();
    }
}
