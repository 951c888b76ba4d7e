// Stand-in for the Entitas ECS library (1.x API): collectors, reactive systems, Systems and Feature.
using System;
using System.Collections.Generic;

namespace Entitas
{
    public interface ICollector
    {
        int count { get; }
        void Deactivate();
        void ClearCollectedEntities();
    }

    public interface ICollector<TEntity> : ICollector where TEntity : class, IEntity
    {
        IEnumerable<TEntity> collectedEntities { get; }
    }

    // Collects (and retains) each entity once, in arrival order, when it enters or leaves the watched groups.
    public class Collector<TEntity> : ICollector<TEntity> where TEntity : class, IEntity
    {
        readonly IGroup<TEntity>[] _groups;
        readonly GroupEvent[] _groupEvents;
        readonly OrderedEntitySet<TEntity> _collected = new OrderedEntitySet<TEntity>();
        readonly GroupChanged<TEntity> _addEntity;

        public Collector(IGroup<TEntity>[] groups, GroupEvent[] groupEvents)
        {
            if (groups.Length != groupEvents.Length)
            {
                throw new EntitasException("Unbalanced count with groups (" + groups.Length + ") and group events (" + groupEvents.Length + ").",
                    "Group and group events count must be equal.");
            }
            _groups = groups;
            _groupEvents = groupEvents;
            _addEntity = AddEntity;
            Activate();
        }

        public int count { get { return _collected.Count; } }
        public IEnumerable<TEntity> collectedEntities { get { return _collected; } }

        public void Activate()
        {
            for (int i = 0; i < _groups.Length; i++)
            {
                var group = _groups[i];
                var groupEvent = _groupEvents[i];
                group.OnEntityAdded -= _addEntity;
                group.OnEntityRemoved -= _addEntity;
                // In Entitas, a GroupEvent of AddedOrRemoved subscribes the group to both events.
                // Should that value reach this stub, it matches neither test, and that group is
                // not watched at all.
                if (groupEvent == GroupEvent.Added)
                {
                    group.OnEntityAdded += _addEntity;
                }
                if (groupEvent == GroupEvent.Removed)
                {
                    group.OnEntityRemoved += _addEntity;
                }
            }
        }

        public void Deactivate()
        {
            foreach (var group in _groups)
            {
                group.OnEntityAdded -= _addEntity;
                group.OnEntityRemoved -= _addEntity;
            }
            ClearCollectedEntities();
        }

        public void ClearCollectedEntities()
        {
            foreach (var entity in _collected)
            {
                entity.Release(this);
            }
            _collected.Clear();
        }

        void AddEntity(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
        {
            if (_collected.Add(entity))
            {
                entity.Retain(this);
            }
        }

        public override string ToString()
        {
            return "Collector(" + string.Join<IGroup<TEntity>>(", ", _groups) + ")";
        }
    }

    public interface ISystem
    {
    }

    public interface IInitializeSystem : ISystem
    {
        void Initialize();
    }

    public interface IExecuteSystem : ISystem
    {
        void Execute();
    }

    public interface ICleanupSystem : ISystem
    {
        void Cleanup();
    }

    public interface ITearDownSystem : ISystem
    {
        void TearDown();
    }

    /// <summary>
    /// Entitas's IReactiveSystem also declares Activate, and its Systems has a matching
    /// ActivateReactiveSystems. Here there is only Deactivate and Clear, so a reactive system
    /// turned off through this interface cannot be turned back on.
    /// </summary>
    public interface IReactiveSystem : IExecuteSystem
    {
        void Deactivate();
        void Clear();
    }

    // Each Execute hands the collected entities that pass Filter (checked now) to Execute(list), if any.
    public abstract class ReactiveSystem<TEntity> : IReactiveSystem where TEntity : class, IEntity
    {
        readonly ICollector<TEntity> _collector;
        readonly List<TEntity> _buffer = new List<TEntity>();

        /// <summary>
        /// Entitas also offers a constructor that takes a ready ICollector. Here the collector can
        /// only come from GetTrigger, which is called during construction.
        /// </summary>
        protected ReactiveSystem(IContext<TEntity> context)
        {
            _collector = GetTrigger(context);
        }

        protected abstract ICollector<TEntity> GetTrigger(IContext<TEntity> context);
        protected abstract bool Filter(TEntity entity);
        protected abstract void Execute(List<TEntity> entities);

        public void Deactivate()
        {
            _collector.Deactivate();
        }

        public void Clear()
        {
            _collector.ClearCollectedEntities();
        }

        public void Execute()
        {
            if (_collector.count == 0)
            {
                return;
            }
            foreach (var entity in _collector.collectedEntities)
            {
                if (Filter(entity))
                {
                    entity.Retain(this);
                    _buffer.Add(entity);
                }
            }
            _collector.ClearCollectedEntities();
            if (_buffer.Count == 0)
            {
                return;
            }
            try
            {
                Execute(_buffer);
            }
            finally
            {
                foreach (var entity in _buffer)
                {
                    entity.Release(this);
                }
                _buffer.Clear();
            }
        }

        public override string ToString()
        {
            return "ReactiveSystem(" + GetType().Name + ")";
        }
    }

    // Runs its children in Add order; a child is filed under every lifecycle interface it implements.
    public class Systems : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
    {
        protected readonly List<IInitializeSystem> _initializeSystems = new List<IInitializeSystem>();
        protected readonly List<IExecuteSystem> _executeSystems = new List<IExecuteSystem>();
        protected readonly List<ICleanupSystem> _cleanupSystems = new List<ICleanupSystem>();
        protected readonly List<ITearDownSystem> _tearDownSystems = new List<ITearDownSystem>();

        public virtual Systems Add(ISystem system)
        {
            if (system is IInitializeSystem initializeSystem)
            {
                _initializeSystems.Add(initializeSystem);
            }
            if (system is IExecuteSystem executeSystem)
            {
                _executeSystems.Add(executeSystem);
            }
            if (system is ICleanupSystem cleanupSystem)
            {
                _cleanupSystems.Add(cleanupSystem);
            }
            if (system is ITearDownSystem tearDownSystem)
            {
                _tearDownSystems.Add(tearDownSystem);
            }
            return this;
        }

        public virtual void Initialize()
        {
            foreach (var system in _initializeSystems)
            {
                system.Initialize();
            }
        }

        public virtual void Execute()
        {
            foreach (var system in _executeSystems)
            {
                system.Execute();
            }
        }

        public virtual void Cleanup()
        {
            foreach (var system in _cleanupSystems)
            {
                system.Cleanup();
            }
        }

        public virtual void TearDown()
        {
            foreach (var system in _tearDownSystems)
            {
                system.TearDown();
            }
        }

        public void DeactivateReactiveSystems()
        {
            foreach (var system in _executeSystems)
            {
                (system as IReactiveSystem)?.Deactivate();
                (system as Systems)?.DeactivateReactiveSystems();
            }
        }

        public void ClearReactiveSystems()
        {
            foreach (var system in _executeSystems)
            {
                (system as IReactiveSystem)?.Clear();
                (system as Systems)?.ClearReactiveSystems();
            }
        }
    }
}

// Global namespace, as callers use it without `using Entitas;` (Physics2DSystems.cs).
public class Feature : Entitas.Systems
{
    /// <summary>
    /// Entitas's Feature also has a constructor that takes a name, which its visual debugging
    /// shows. This stub has only the nameless constructor and adds nothing to Systems.
    /// </summary>
    public Feature()
    {
    }
}
