// Stand-in for the Entitas ECS library (1.x API): components, entities, reference counting, exceptions.
using System;
using System.Collections.Generic;
using System.Text;

namespace Entitas
{
    public interface IComponent
    {
    }

    public delegate void EntityComponentChanged(IEntity entity, int index, IComponent component);
    public delegate void EntityComponentReplaced(IEntity entity, int index, IComponent previousComponent, IComponent newComponent);
    public delegate void EntityEvent(IEntity entity);

    public class EntitasException : Exception
    {
        public EntitasException(string message, string hint)
            : base(hint != null ? message + "\n" + hint : message)
        {
        }
    }

    public class ContextInfo
    {
        public readonly string name;
        public readonly string[] componentNames;

        /// <summary>
        /// The componentTypes argument is ignored and not stored, unlike Entitas, whose ContextInfo
        /// keeps it in a public componentTypes field.
        /// </summary>
        public ContextInfo(string name, string[] componentNames, Type[] componentTypes)
        {
            this.name = name;
            this.componentNames = componentNames;
        }
    }

    // Automatic Entity Reference Counting: who keeps an entity alive after it was destroyed.
    public interface IAERC
    {
        int retainCount { get; }
        void Retain(object owner);
        void Release(object owner);
    }

    // Tracks every owner, so a double retain or a release by a stranger is caught.
    public sealed class SafeAERC : IAERC
    {
        readonly IEntity _entity;
        readonly HashSet<object> _owners = new HashSet<object>();

        public SafeAERC(IEntity entity)
        {
            _entity = entity;
        }

        public int retainCount { get { return _owners.Count; } }

        public void Retain(object owner)
        {
            if (!_owners.Add(owner))
            {
                // A plain EntitasException is thrown here, where Entitas throws its subclass
                // EntityIsAlreadyRetainedByOwnerException, so a catch for that subclass never
                // fires with this stub.
                throw new EntitasException("'" + owner + "' cannot retain " + _entity + "!\nEntity is already retained by this object!",
                    "The entity must be released by this object first.");
            }
        }

        public void Release(object owner)
        {
            if (!_owners.Remove(owner))
            {
                // Likewise a plain EntitasException, where Entitas throws
                // EntityIsNotRetainedByOwnerException.
                throw new EntitasException("'" + owner + "' cannot release " + _entity + "!\nEntity is not retained by this object!",
                    "An entity can only be released from objects that retain it.");
            }
        }
    }

    public interface IEntity
    {
        event EntityComponentChanged OnComponentAdded;
        event EntityComponentChanged OnComponentRemoved;
        event EntityComponentReplaced OnComponentReplaced;
        event EntityEvent OnEntityReleased;
        event EntityEvent OnDestroyEntity;

        bool isEnabled { get; }
        int retainCount { get; }

        void Initialize(int creationIndex, int totalComponents, Stack<IComponent>[] componentPools, ContextInfo contextInfo, IAERC aerc);
        void Reactivate(int creationIndex);

        IComponent GetComponent(int index);
        bool HasComponents(int[] indices);
        bool HasAnyComponent(int[] indices);

        void Retain(object owner);
        void Release(object owner);
        void Destroy();
        void InternalDestroy();
        void RemoveAllOnEntityReleasedHandlers();
    }

    public class Entity : IEntity
    {
        public event EntityComponentChanged OnComponentAdded;
        public event EntityComponentChanged OnComponentRemoved;
        public event EntityComponentReplaced OnComponentReplaced;
        public event EntityEvent OnEntityReleased;
        public event EntityEvent OnDestroyEntity;

        int _creationIndex;
        bool _isEnabled;
        IComponent[] _components;
        Stack<IComponent>[] _componentPools;
        ContextInfo _contextInfo;
        IAERC _aerc;
        int[] _indicesCache;

        public bool isEnabled { get { return _isEnabled; } }
        public int retainCount { get { return _aerc.retainCount; } }

        public void Initialize(int creationIndex, int totalComponents, Stack<IComponent>[] componentPools, ContextInfo contextInfo, IAERC aerc)
        {
            _components = new IComponent[totalComponents];
            _componentPools = componentPools;
            _contextInfo = contextInfo;
            _aerc = aerc;
            Reactivate(creationIndex);
        }

        public void Reactivate(int creationIndex)
        {
            _creationIndex = creationIndex;
            _isEnabled = true;
        }

        public void AddComponent(int index, IComponent component)
        {
            if (!_isEnabled)
            {
                throw NotEnabled("add", index);
            }
            if (HasComponent(index))
            {
                // Entitas throws EntityAlreadyHasComponentException here; this stub throws the
                // base EntitasException.
                throw new EntitasException("Cannot add component '" + ComponentName(index) + "' to " + this + "!",
                    "You should check if an entity already has the component before adding it or use entity.ReplaceComponent().");
            }
            _components[index] = component;
            _indicesCache = null;
            OnComponentAdded?.Invoke(this, index, component);
        }

        public void RemoveComponent(int index)
        {
            if (!_isEnabled)
            {
                throw NotEnabled("remove", index);
            }
            if (!HasComponent(index))
            {
                // Entitas throws EntityDoesNotHaveComponentException here and in GetComponent;
                // this stub throws the base EntitasException in both.
                throw new EntitasException("Cannot remove component '" + ComponentName(index) + "' from " + this + "!",
                    "You should check if an entity has the component before removing it.");
            }
            Swap(index, null);
        }

        public void ReplaceComponent(int index, IComponent component)
        {
            if (!_isEnabled)
            {
                throw NotEnabled("replace", index);
            }
            if (HasComponent(index))
            {
                Swap(index, component);
            }
            else if (component != null)
            {
                AddComponent(index, component);
            }
        }

        // Puts a new instance (or none) at a filled slot; the previous one goes back to the pool.
        void Swap(int index, IComponent replacement)
        {
            var previous = _components[index];
            if (replacement == previous)
            {
                OnComponentReplaced?.Invoke(this, index, previous, replacement);
                return;
            }
            _components[index] = replacement;
            if (replacement != null)
            {
                OnComponentReplaced?.Invoke(this, index, previous, replacement);
            }
            else
            {
                _indicesCache = null;
                OnComponentRemoved?.Invoke(this, index, previous);
            }
            GetComponentPool(index).Push(previous);
        }

        public IComponent GetComponent(int index)
        {
            if (!HasComponent(index))
            {
                throw new EntitasException("Cannot get component '" + ComponentName(index) + "' from " + this + "!",
                    "You should check if an entity has the component before getting it.");
            }
            return _components[index];
        }

        public int[] GetComponentIndices()
        {
            if (_indicesCache == null)
            {
                var list = new List<int>();
                for (int i = 0; i < _components.Length; i++)
                {
                    if (_components[i] != null)
                    {
                        list.Add(i);
                    }
                }
                _indicesCache = list.ToArray();
            }
            return _indicesCache;
        }

        public bool HasComponent(int index)
        {
            return _components[index] != null;
        }

        public bool HasComponents(int[] indices)
        {
            foreach (var index in indices)
            {
                if (_components[index] == null)
                {
                    return false;
                }
            }
            return true;
        }

        public bool HasAnyComponent(int[] indices)
        {
            foreach (var index in indices)
            {
                if (_components[index] != null)
                {
                    return true;
                }
            }
            return false;
        }

        public void RemoveAllComponents()
        {
            for (int i = 0; i < _components.Length; i++)
            {
                if (_components[i] != null)
                {
                    Swap(i, null);
                }
            }
        }

        public Stack<IComponent> GetComponentPool(int index)
        {
            var pool = _componentPools[index];
            if (pool == null)
            {
                pool = new Stack<IComponent>();
                _componentPools[index] = pool;
            }
            return pool;
        }

        // A pooled instance when one is free (its old field values remain: callers set every field).
        public T CreateComponent<T>(int index) where T : new()
        {
            var pool = GetComponentPool(index);
            return pool.Count > 0 ? (T)pool.Pop() : new T();
        }

        public void Retain(object owner)
        {
            _aerc.Retain(owner);
        }

        public void Release(object owner)
        {
            _aerc.Release(owner);
            if (_aerc.retainCount == 0)
            {
                OnEntityReleased?.Invoke(this);
            }
        }

        public void Destroy()
        {
            if (!_isEnabled)
            {
                // Entitas throws EntityIsNotEnabledException here and for the checks built by
                // NotEnabled; this stub throws the base EntitasException in all those cases.
                throw new EntitasException("Cannot destroy " + this + "!", "The entity is already destroyed.");
            }
            OnDestroyEntity?.Invoke(this);
        }

        // Called by the owning context: removes every component (groups and collectors see it), then disables.
        public void InternalDestroy()
        {
            _isEnabled = false;
            RemoveAllComponents();
            OnComponentAdded = null;
            OnComponentReplaced = null;
            OnComponentRemoved = null;
            OnDestroyEntity = null;
        }

        public void RemoveAllOnEntityReleasedHandlers()
        {
            OnEntityReleased = null;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("Entity_").Append(_creationIndex).Append('(');
            var indices = GetComponentIndices();
            for (int i = 0; i < indices.Length; i++)
            {
                sb.Append(i > 0 ? ", " : "").Append(ComponentName(indices[i]));
            }
            return sb.Append(')').ToString();
        }

        string ComponentName(int index)
        {
            var names = _contextInfo != null ? _contextInfo.componentNames : null;
            // Falls back to the index number when there is no ContextInfo or no name for the
            // index, so messages still build; Entitas reads _contextInfo.componentNames[index]
            // directly, which fails without a ContextInfo.
            return names != null && index < names.Length ? names[index] : index.ToString();
        }

        EntitasException NotEnabled(string action, int index)
        {
            return new EntitasException("Cannot " + action + " component '" + ComponentName(index) + "' on " + this + "!",
                "The entity is destroyed (not enabled); it must not be changed any more.");
        }
    }
}
