// Stand-in for the Entitas ECS library (1.x API): primary entity index (one entity per key), kept up to date by group events.
using System;
using System.Collections.Generic;

namespace Entitas
{
    public interface IEntityIndex
    {
        string name { get; }
    }

    public class PrimaryEntityIndex<TEntity, TKey> : IEntityIndex where TEntity : class, IEntity
    {
        readonly string _name;
        readonly IGroup<TEntity> _group;
        readonly Func<TEntity, IComponent, TKey> _getKey;
        readonly Dictionary<TKey, TEntity> _index = new Dictionary<TKey, TEntity>();
        readonly GroupChanged<TEntity> _onAdded;
        readonly GroupChanged<TEntity> _onRemoved;

        public PrimaryEntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey)
        {
            _name = name;
            _group = group;
            _getKey = getKey;
            _onAdded = OnEntityAdded;
            _onRemoved = OnEntityRemoved;
            Activate();
        }

        public string name { get { return _name; } }

        // Subscribes to the group and indexes the entities it already holds.
        public void Activate()
        {
            _group.OnEntityAdded += _onAdded;
            _group.OnEntityRemoved += _onRemoved;
            var indices = _group.matcher.indices;
            foreach (var entity in _group)
            {
                var component = indices.Length == 1 ? entity.GetComponent(indices[0]) : null;
                Add(entity, _getKey(entity, component));
            }
        }

        public TEntity GetEntity(TKey key)
        {
            TEntity entity;
            return _index.TryGetValue(key, out entity) ? entity : null;
        }

        void OnEntityAdded(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
        {
            Add(entity, _getKey(entity, component));
        }

        // On a replace the group reports the old component here first, so the old key goes away.
        void OnEntityRemoved(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
        {
            var key = _getKey(entity, component);
            TEntity indexed;
            // Removes and releases only when the key still maps to this very entity; Entitas's
            // PrimaryEntityIndex removes the key and releases the entity without that check.
            if (_index.TryGetValue(key, out indexed) && indexed == entity)
            {
                _index.Remove(key);
                entity.Release(this);
            }
        }

        void Add(TEntity entity, TKey key)
        {
            if (_index.ContainsKey(key))
            {
                // Entitas throws EntityIndexException here; this stub throws the base
                // EntitasException.
                throw new EntitasException("Entity for key '" + key + "' already exists!",
                    "Only one entity for a primary key is allowed (index '" + _name + "').");
            }
            _index.Add(key, entity);
            entity.Retain(this);
        }

        public override string ToString()
        {
            return "PrimaryEntityIndex(" + _name + ")";
        }
    }
}
