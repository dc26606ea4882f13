// Stand-in for Varwin's scene logic runtime, which runs the C# that Blockly generates: SceneLogic and its
// variables, the collection through which logic reaches the scene's objects (one by id, a group by type,
// an object's children), event subscription by handler name, the block logger and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Varwin
{
    // The host adds it to an object after the scene's objects: its variables are filled, PrepareScene runs to
    // its end, then Setup, then Events.
    public abstract class SceneLogic : MonoBehaviour
    {
        protected WrapperCollection Collection { get; } = new WrapperCollection();

        private void Awake()
        {
            foreach (var field in GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                         .Where(x => x.FieldType == typeof(LogicVariable)))
            {
                field.SetValue(this, new LogicVariable(this));
            }
        }

        private IEnumerator Start()
        {
            yield return StartCoroutine(PrepareScene());
            Setup();
            Events();
        }

        protected abstract IEnumerator PrepareScene();
        protected abstract void Setup();
        protected abstract void Events();
        protected abstract void OnPlatformModeChangedToVr();
        protected abstract void OnPlatformModeChangedToDesktop();

        internal void PlatformModeChanged(PlatformMode mode)
        {
            if (mode == PlatformMode.Vr)
            {
                OnPlatformModeChangedToVr();
            }
            else if (mode == PlatformMode.Desktop)
            {
                OnPlatformModeChangedToDesktop();
            }
        }
    }

    public delegate IEnumerator ValueChangedHandler(object oldValue, object newValue);

    // A logic variable: a change of its value starts each ValueChanged handler as a coroutine of the logic.
    public class LogicVariable
    {
        private readonly MonoBehaviour _logic;
        private object _value;

        internal LogicVariable(MonoBehaviour logic)
        {
            _logic = logic;
        }

        public event ValueChangedHandler ValueChanged;

        public dynamic Value
        {
            get => _value;
            set
            {
                var oldValue = _value;
                _value = value;
                if (!Equals(oldValue, _value) && ValueChanged != null)
                {
                    foreach (ValueChangedHandler handler in ValueChanged.GetInvocationList())
                    {
                        _logic.StartCoroutine(handler(oldValue, _value));
                    }
                }
            }
        }
    }

    public class WrapperCollection
    {
        // The object with this id, or null.
        public dynamic Get(int id) => Spawner.Spawned.TryGetValue(id, out var wrapper) && wrapper.GetGameObject() ? wrapper : null;

        // Every object whose wrapper has this full type name, as one group.
        public dynamic Get(string typeName) =>
            new WrapperGroup(Spawner.Spawned.Values.Where(x => x.GetGameObject() && x.GetType().FullName == typeName));

        // The Varwin objects directly under the object, in scene order.
        public WrapperGroup GetChildren(Wrapper wrapper) =>
            new WrapperGroup(wrapper.GetObjectController().Children.Select(x => x.gameObject.GetWrapper()));
    }

    // Objects (or their behaviours) that logic treats as one: a call or a property set goes to each member, a
    // bool asked of the group is true when any member's is, and it is a list of its members.
    public class WrapperGroup : DynamicObject, IReadOnlyList<object>
    {
        private readonly List<object> _members;

        public WrapperGroup(IEnumerable<object> members)
        {
            _members = members.ToList();
        }

        public int Count => _members.Count;
        public object this[int index] => _members[index];
        public IEnumerator<object> GetEnumerator() => _members.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public WrapperGroup GetBehaviour<T>() where T : Component => new WrapperGroup(_members.Select(x => ((Wrapper)x).GetBehaviour<T>()));

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            var results = _members.Select(x => x.GetType().GetMethods()
                .First(m => m.Name == binder.Name && m.GetParameters().Length == args.Length).Invoke(x, args)).ToList();
            result = results.Count > 0 && results.All(x => x is bool) ? results.Any(x => (bool)x) : (object)null;
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            foreach (var member in _members)
            {
                member.GetType().GetProperty(binder.Name).SetValue(member, value);
            }

            return true;
        }
    }

    public static class LogicUtils
    {
        // Subscribes the logic's handler (a coroutine method, by name) to the event of a wrapper, a behaviour or each
        // member of a group: each time the event is raised, the handler starts with the event's arguments.
        public static void AddEventHandler(SceneLogic logic, object target, string eventName, string handlerName)
        {
            if (target is WrapperGroup group)
            {
                foreach (var member in group)
                {
                    AddEventHandler(logic, member, eventName, handlerName);
                }

                return;
            }

            var eventInfo = target.GetType().GetEvent(eventName);
            var handler = logic.GetType().GetMethod(handlerName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            var parameters = eventInfo.EventHandlerType.GetMethod("Invoke").GetParameters()
                .Select(x => Expression.Parameter(x.ParameterType)).ToArray();
            var arguments = handler.GetParameters().Select((x, i) => Expression.Convert(parameters[i], x.ParameterType));
            var start = Expression.Call(Expression.Constant(logic), typeof(MonoBehaviour).GetMethod("StartCoroutine", new[] { typeof(IEnumerator) }),
                Expression.Call(Expression.Constant(logic), handler, arguments));
            eventInfo.AddEventHandler(target, Expression.Lambda(eventInfo.EventHandlerType, Expression.Block(typeof(void), start), parameters).Compile());
        }
    }

    public interface IBlocklyLogger
    {
        void Log(string blockId);
    }

    // The editor's trace of the blocks that run; nothing is traced here.
    public class BlocklyLogger : IBlocklyLogger
    {
        public static IBlocklyLogger EnterScope(string blockId) => new BlocklyLogger();

        public static void ExitScope(IBlocklyLogger logger)
        {
        }

        public void Log(string blockId)
        {
        }
    }

    public static class Scene
    {
        // The host loads the scene with this id.
        public static event Action<string> LoadRequested;

        public static void Load(string sceneId) => LoadRequested?.Invoke(sceneId);
    }
}
