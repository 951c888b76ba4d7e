// Stand-in for the Entitas ECS library (1.x API): groups of entities in deterministic insertion order.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Entitas
{
    public delegate void GroupChanged<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent component) where TEntity : class, IEntity;

    // A set that remembers insertion order (plain hash-set order would differ between clients).
    internal sealed class OrderedEntitySet<T> : IEnumerable<T>
    {
        readonly LinkedList<T> _order = new LinkedList<T>();
        readonly Dictionary<T, LinkedListNode<T>> _nodes = new Dictionary<T, LinkedListNode<T>>();

        public int Count { get { return _nodes.Count; } }

        public bool Contains(T item)
        {
            return _nodes.ContainsKey(item);
        }

        public bool Add(T item)
        {
            if (_nodes.ContainsKey(item))
            {
                return false;
            }
            _nodes.Add(item, _order.AddLast(item));
            return true;
        }

        public bool Remove(T item)
        {
            LinkedListNode<T> node;
            if (!_nodes.TryGetValue(item, out node))
            {
                return false;
            }
            _nodes.Remove(item);
            _order.Remove(node);
            return true;
        }

        public void Clear()
        {
            _nodes.Clear();
            _order.Clear();
        }

        public T First()
        {
            return _order.First.Value;
        }

        public T[] ToArray()
        {
            var array = new T[_order.Count];
            _order.CopyTo(array, 0);
            return array;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _order.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public interface IGroup
    {
        int count { get; }
    }

    public interface IGroup<TEntity> : IGroup, IEnumerable<TEntity> where TEntity : class, IEntity
    {
        event GroupChanged<TEntity> OnEntityAdded;
        event GroupChanged<TEntity> OnEntityRemoved;

        IMatcher<TEntity> matcher { get; }
        void HandleEntitySilently(TEntity entity);
        GroupChanged<TEntity> HandleEntity(TEntity entity);
        void UpdateEntity(TEntity entity, int index, IComponent previousComponent, IComponent newComponent);
        TEntity[] GetEntities();
        List<TEntity> GetEntities(List<TEntity> buffer);
        TEntity GetSingleEntity();
    }

    public class Group<TEntity> : IGroup<TEntity> where TEntity : class, IEntity
    {
        public event GroupChanged<TEntity> OnEntityAdded;
        public event GroupChanged<TEntity> OnEntityRemoved;

        readonly IMatcher<TEntity> _matcher;
        readonly OrderedEntitySet<TEntity> _entities = new OrderedEntitySet<TEntity>();
        TEntity[] _entitiesCache;

        public Group(IMatcher<TEntity> matcher)
        {
            _matcher = matcher;
        }

        public int count { get { return _entities.Count; } }
        public IMatcher<TEntity> matcher { get { return _matcher; } }

        // Membership only, no events (used when a new group is filled from existing entities).
        public void HandleEntitySilently(TEntity entity)
        {
            if (_matcher.Matches(entity))
            {
                AddSilently(entity);
            }
            else
            {
                RemoveSilently(entity);
            }
        }

        // Updates membership and returns the event to raise afterwards (null when nothing changed).
        public GroupChanged<TEntity> HandleEntity(TEntity entity)
        {
            if (_matcher.Matches(entity))
            {
                return AddSilently(entity) ? OnEntityAdded : null;
            }
            return RemoveSilently(entity) ? OnEntityRemoved : null;
        }

        // A replaced component of a member is reported as removed, then added.
        public void UpdateEntity(TEntity entity, int index, IComponent previousComponent, IComponent newComponent)
        {
            // Entitas raises a third event, OnEntityUpdated, after these two; this stub has no
            // such event.
            if (_entities.Contains(entity))
            {
                OnEntityRemoved?.Invoke(this, entity, index, previousComponent);
                OnEntityAdded?.Invoke(this, entity, index, newComponent);
            }
        }

        bool AddSilently(TEntity entity)
        {
            // Entitas's group also retains every entity it adds and releases it on removal; this
            // stub does neither, so group membership never shows in retainCount.
            if (!entity.isEnabled || !_entities.Add(entity))
            {
                return false;
            }
            _entitiesCache = null;
            return true;
        }

        bool RemoveSilently(TEntity entity)
        {
            if (!_entities.Remove(entity))
            {
                return false;
            }
            _entitiesCache = null;
            return true;
        }

        // Cached snapshot; a new array is made after the next change, so a held array never changes under its holder.
        public TEntity[] GetEntities()
        {
            if (_entitiesCache == null)
            {
                _entitiesCache = _entities.ToArray();
            }
            return _entitiesCache;
        }

        public List<TEntity> GetEntities(List<TEntity> buffer)
        {
            buffer.Clear();
            buffer.AddRange(_entities);
            return buffer;
        }

        public TEntity GetSingleEntity()
        {
            if (_entities.Count == 0)
            {
                return null;
            }
            if (_entities.Count > 1)
            {
                // Entitas throws GroupSingleEntityException here; this stub throws the base
                // EntitasException.
                throw new EntitasException("Cannot get the single entity from " + this + "!\nGroup contains " + _entities.Count + " entities.",
                    "Make sure the group holds at most one entity (use [Unique] components with Set/Replace).");
            }
            return _entities.First();
        }

        // Iterates the group itself, as Entitas does: a loop body that changes its membership
        // makes the next step throw.
        public IEnumerator<TEntity> GetEnumerator()
        {
            return _entities.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return "Group(" + _matcher + ")";
        }
    }
}
