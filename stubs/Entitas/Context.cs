// Stand-in for the Entitas ECS library (1.x API): contexts that create, reuse and group entities.
using System;
using System.Collections.Generic;

namespace Entitas
{
    public interface IContexts
    {
        IContext[] allContexts { get; }
    }

    /// <summary>
    /// Only Reset is declared; the Entitas IContext also declares the entity counts, the component
    /// pools, the entity indices and the context events.
    /// </summary>
    public interface IContext
    {
        void Reset();
    }

    public interface IContext<TEntity> : IContext where TEntity : class, IEntity
    {
        IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher);
    }

    public class Context<TEntity> : IContext<TEntity> where TEntity : class, IEntity, new()
    {
        readonly int _totalComponents;
        readonly int _startCreationIndex;
        readonly ContextInfo _contextInfo;
        readonly Func<IEntity, IAERC> _aercFactory;
        readonly Stack<IComponent>[] _componentPools;
        /// <summary>
        /// Keeps creation order; Entitas holds its entities in a hash set, so the order of its
        /// GetEntities is not promised.
        /// </summary>
        readonly OrderedEntitySet<TEntity> _entities = new OrderedEntitySet<TEntity>();
        readonly Stack<TEntity> _reusableEntities = new Stack<TEntity>();
        readonly HashSet<TEntity> _retainedEntities = new HashSet<TEntity>();
        readonly Dictionary<IMatcher<TEntity>, IGroup<TEntity>> _groups = new Dictionary<IMatcher<TEntity>, IGroup<TEntity>>();
        readonly List<IGroup<TEntity>>[] _groupsForIndex;
        readonly Dictionary<string, IEntityIndex> _entityIndices = new Dictionary<string, IEntityIndex>();
        readonly Stack<List<KeyValuePair<IGroup<TEntity>, GroupChanged<TEntity>>>> _changeBuffers =
            new Stack<List<KeyValuePair<IGroup<TEntity>, GroupChanged<TEntity>>>>();
        readonly EntityComponentChanged _cachedEntityChanged;
        readonly EntityComponentReplaced _cachedComponentReplaced;
        readonly EntityEvent _cachedEntityReleased;
        readonly EntityEvent _cachedDestroyEntity;
        int _creationIndex;
        TEntity[] _entitiesCache;

        public Context(int totalComponents, int startCreationIndex, ContextInfo contextInfo, Func<IEntity, IAERC> aercFactory)
        {
            _totalComponents = totalComponents;
            _startCreationIndex = startCreationIndex;
            _creationIndex = startCreationIndex;
            // A null contextInfo gets null component names here, where Entitas names them "Index
            // 0", "Index 1" and so on; Entitas also throws when the info's name count differs from
            // totalComponents, which this stub never checks.
            _contextInfo = contextInfo ?? new ContextInfo("Unnamed Context", null, null);
            _aercFactory = aercFactory ?? (entity => new SafeAERC(entity));
            _componentPools = new Stack<IComponent>[totalComponents];
            _groupsForIndex = new List<IGroup<TEntity>>[totalComponents];
            _cachedEntityChanged = UpdateGroupsComponentAddedOrRemoved;
            _cachedComponentReplaced = UpdateGroupsComponentReplaced;
            _cachedEntityReleased = OnEntityReleased;
            _cachedDestroyEntity = OnDestroyEntity;
        }

        // Reuses a destroyed and released entity when there is one.
        public TEntity CreateEntity()
        {
            TEntity entity;
            if (_reusableEntities.Count > 0)
            {
                entity = _reusableEntities.Pop();
                entity.Reactivate(_creationIndex++);
            }
            else
            {
                entity = new TEntity();
                entity.Initialize(_creationIndex++, _totalComponents, _componentPools, _contextInfo, _aercFactory(entity));
            }
            _entities.Add(entity);
            entity.Retain(this);
            _entitiesCache = null;
            entity.OnComponentAdded += _cachedEntityChanged;
            entity.OnComponentRemoved += _cachedEntityChanged;
            entity.OnComponentReplaced += _cachedComponentReplaced;
            entity.OnEntityReleased += _cachedEntityReleased;
            entity.OnDestroyEntity += _cachedDestroyEntity;
            // Entitas raises OnEntityCreated before returning; this stub has no context events.
            return entity;
        }

        public void DestroyAllEntities()
        {
            foreach (var entity in GetEntities())
            {
                entity.Destroy();
            }
            _entities.Clear();
            _entitiesCache = null;
            if (_retainedEntities.Count != 0)
            {
                // Entitas throws its own ContextStillHasRetainedEntitiesException listing the
                // retained entities; this stub throws a plain EntitasException.
                throw new EntitasException("'" + this + "' detected retained entities although all entities got destroyed!",
                    "Did you release all entities? Try calling systems.DeactivateReactiveSystems() before calling context.DestroyAllEntities().");
            }
        }

        // Cached array in creation order.
        public TEntity[] GetEntities()
        {
            if (_entitiesCache == null)
            {
                _entitiesCache = _entities.ToArray();
            }
            return _entitiesCache;
        }

        // The same live group for equal matchers; a new group starts with the entities that already match.
        public IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher)
        {
            IGroup<TEntity> group;
            if (_groups.TryGetValue(matcher, out group))
            {
                return group;
            }
            group = new Group<TEntity>(matcher);
            foreach (var entity in GetEntities())
            {
                group.HandleEntitySilently(entity);
            }
            _groups.Add(matcher, group);
            foreach (var index in matcher.indices)
            {
                if (_groupsForIndex[index] == null)
                {
                    _groupsForIndex[index] = new List<IGroup<TEntity>>();
                }
                _groupsForIndex[index].Add(group);
            }
            // Entitas raises OnGroupCreated before returning; this stub raises nothing.
            return group;
        }

        public void AddEntityIndex(IEntityIndex entityIndex)
        {
            if (_entityIndices.ContainsKey(entityIndex.name))
            {
                throw new EntitasException("Cannot add EntityIndex '" + entityIndex.name + "' to context '" + this + "'!",
                    "An EntityIndex with this name has already been added.");
            }
            _entityIndices.Add(entityIndex.name, entityIndex);
        }

        public IEntityIndex GetEntityIndex(string name)
        {
            IEntityIndex entityIndex;
            if (!_entityIndices.TryGetValue(name, out entityIndex))
            {
                throw new EntitasException("Cannot get EntityIndex '" + name + "' from context '" + this + "'!",
                    "No EntityIndex with this name has been added.");
            }
            return entityIndex;
        }

        public void ResetCreationIndex()
        {
            _creationIndex = _startCreationIndex;
        }

        public void Reset()
        {
            DestroyAllEntities();
            ResetCreationIndex();
        }

        // Membership of every affected group is settled first, then the groups' events are raised.
        void UpdateGroupsComponentAddedOrRemoved(IEntity entity, int index, IComponent component)
        {
            var groups = _groupsForIndex[index];
            if (groups == null)
            {
                return;
            }
            var tEntity = (TEntity)entity;
            var changes = _changeBuffers.Count > 0 ? _changeBuffers.Pop() : new List<KeyValuePair<IGroup<TEntity>, GroupChanged<TEntity>>>();
            for (int i = 0; i < groups.Count; i++)
            {
                changes.Add(new KeyValuePair<IGroup<TEntity>, GroupChanged<TEntity>>(groups[i], groups[i].HandleEntity(tEntity)));
            }
            for (int i = 0; i < changes.Count; i++)
            {
                changes[i].Value?.Invoke(changes[i].Key, tEntity, index, component);
            }
            changes.Clear();
            _changeBuffers.Push(changes);
        }

        void UpdateGroupsComponentReplaced(IEntity entity, int index, IComponent previousComponent, IComponent newComponent)
        {
            var groups = _groupsForIndex[index];
            if (groups == null)
            {
                return;
            }
            var tEntity = (TEntity)entity;
            for (int i = 0; i < groups.Count; i++)
            {
                groups[i].UpdateEntity(tEntity, index, previousComponent, newComponent);
            }
        }

        void OnEntityReleased(IEntity entity)
        {
            if (entity.isEnabled)
            {
                throw new EntitasException("Cannot release " + entity + "!", "The entity is still active; only destroyed entities can be released.");
            }
            var tEntity = (TEntity)entity;
            entity.RemoveAllOnEntityReleasedHandlers();
            _retainedEntities.Remove(tEntity);
            _reusableEntities.Push(tEntity);
        }

        void OnDestroyEntity(IEntity entity)
        {
            var tEntity = (TEntity)entity;
            if (!_entities.Remove(tEntity))
            {
                throw new EntitasException("'" + this + "' cannot destroy " + entity + "!", "This cannot happen!?");
            }
            _entitiesCache = null;
            // Entitas raises OnEntityWillBeDestroyed before this call and OnEntityDestroyed after
            // it; this stub raises neither.
            entity.InternalDestroy();
            if (entity.retainCount == 1)
            {
                // Only this context holds it: it goes straight back to the reusable stack.
                entity.OnEntityReleased -= _cachedEntityReleased;
                entity.Release(this);
                _reusableEntities.Push(tEntity);
                entity.RemoveAllOnEntityReleasedHandlers();
            }
            else
            {
                _retainedEntities.Add(tEntity);
                entity.Release(this);
            }
        }

        public override string ToString()
        {
            return _contextInfo.name;
        }
    }

    public static class ContextExtension
    {
        public static TEntity[] GetEntities<TEntity>(this IContext<TEntity> context, IMatcher<TEntity> matcher) where TEntity : class, IEntity
        {
            return context.GetGroup(matcher).GetEntities();
        }

        public static ICollector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> context, IMatcher<TEntity> matcher) where TEntity : class, IEntity
        {
            return context.CreateCollector(new TriggerOnEvent<TEntity>(matcher, GroupEvent.Added));
        }

        public static ICollector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> context, params TriggerOnEvent<TEntity>[] triggers) where TEntity : class, IEntity
        {
            var groups = new IGroup<TEntity>[triggers.Length];
            var groupEvents = new GroupEvent[triggers.Length];
            for (int i = 0; i < triggers.Length; i++)
            {
                groups[i] = context.GetGroup(triggers[i].matcher);
                groupEvents[i] = triggers[i].groupEvent;
            }
            return new Collector<TEntity>(groups, groupEvents);
        }
    }
}
