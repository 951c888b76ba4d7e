// Stand-in for the Entitas ECS library (1.x API): matchers (AllOf / AnyOf / NoneOf) and collector triggers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Entitas
{
    public interface IMatcher<TEntity> where TEntity : class, IEntity
    {
        int[] indices { get; }
        bool Matches(TEntity entity);
    }

    public interface INoneOfMatcher<TEntity> : IMatcher<TEntity> where TEntity : class, IEntity
    {
    }

    public interface IAnyOfMatcher<TEntity> : INoneOfMatcher<TEntity> where TEntity : class, IEntity
    {
        INoneOfMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers);
    }

    public interface IAllOfMatcher<TEntity> : IAnyOfMatcher<TEntity> where TEntity : class, IEntity
    {
    }

    public class Matcher<TEntity> : IAllOfMatcher<TEntity> where TEntity : class, IEntity
    {
        int[] _allOfIndices;
        int[] _anyOfIndices;
        int[] _noneOfIndices;
        int[] _indices;
        string[] _componentNames;

        Matcher()
        {
        }

        public int[] indices
        {
            get
            {
                if (_indices == null)
                {
                    _indices = Distinct(Concat(Concat(_allOfIndices, _anyOfIndices), _noneOfIndices));
                }
                return _indices;
            }
        }

        public string[] componentNames { get { return _componentNames; } set { _componentNames = value; } }

        public static IAllOfMatcher<TEntity> AllOf(params int[] indices)
        {
            return new Matcher<TEntity> { _allOfIndices = Distinct(indices) };
        }

        public static IAllOfMatcher<TEntity> AllOf(params IMatcher<TEntity>[] matchers)
        {
            var matcher = (Matcher<TEntity>)AllOf(Merge(matchers));
            matcher.TakeNames(matchers);
            return matcher;
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params int[] indices)
        {
            return new Matcher<TEntity> { _anyOfIndices = Distinct(indices) };
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers)
        {
            var matcher = (Matcher<TEntity>)AnyOf(Merge(matchers));
            matcher.TakeNames(matchers);
            return matcher;
        }

        public INoneOfMatcher<TEntity> NoneOf(params int[] indices)
        {
            _noneOfIndices = Distinct(indices);
            _indices = null;
            return this;
        }

        public INoneOfMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers)
        {
            TakeNames(matchers);
            return NoneOf(Merge(matchers));
        }

        public bool Matches(TEntity entity)
        {
            return (_allOfIndices == null || entity.HasComponents(_allOfIndices))
                && (_anyOfIndices == null || entity.HasAnyComponent(_anyOfIndices))
                && (_noneOfIndices == null || !entity.HasAnyComponent(_noneOfIndices));
        }

        void TakeNames(IMatcher<TEntity>[] matchers)
        {
            foreach (var m in matchers)
            {
                var names = (m as Matcher<TEntity>)?._componentNames;
                if (_componentNames == null && names != null)
                {
                    _componentNames = names;
                }
            }
        }

        /// <summary>
        /// Flattens every index of every given matcher, so AllOf(AllOf(a, b)) is accepted;
        /// Entitas's mergeIndices throws a MatcherException for any matcher that does not have
        /// exactly one index.
        /// </summary>
        static int[] Merge(IMatcher<TEntity>[] matchers)
        {
            var all = new List<int>();
            foreach (var m in matchers)
            {
                all.AddRange(m.indices);
            }
            return all.ToArray();
        }

        static int[] Concat(int[] a, int[] b)
        {
            return a == null ? b ?? new int[0] : b == null ? a : a.Concat(b).ToArray();
        }

        static int[] Distinct(int[] indices)
        {
            return indices.Distinct().OrderBy(i => i).ToArray();
        }

        public override bool Equals(object obj)
        {
            var other = obj as Matcher<TEntity>;
            return other != null
                && Same(_allOfIndices, other._allOfIndices)
                && Same(_anyOfIndices, other._anyOfIndices)
                && Same(_noneOfIndices, other._noneOfIndices);
        }

        static bool Same(int[] a, int[] b)
        {
            return a == null ? b == null : b != null && a.SequenceEqual(b);
        }

        public override int GetHashCode()
        {
            return Hash(_allOfIndices, 1) ^ Hash(_anyOfIndices, 2) ^ Hash(_noneOfIndices, 3);
        }

        static int Hash(int[] indices, int kind)
        {
            if (indices == null)
            {
                return 0;
            }
            int hash = kind * 7919;
            foreach (var i in indices)
            {
                hash = hash * 31 + i;
            }
            return hash * kind;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            Append(sb, "AllOf", _allOfIndices);
            Append(sb, "AnyOf", _anyOfIndices);
            Append(sb, "NoneOf", _noneOfIndices);
            return sb.ToString();
        }

        void Append(StringBuilder sb, string kind, int[] indices)
        {
            if (indices == null)
            {
                return;
            }
            if (sb.Length > 0)
            {
                sb.Append('.');
            }
            sb.Append(kind).Append('(');
            for (int i = 0; i < indices.Length; i++)
            {
                var index = indices[i];
                sb.Append(i > 0 ? ", " : "");
                sb.Append(_componentNames != null && index < _componentNames.Length ? _componentNames[index] : index.ToString());
            }
            sb.Append(')');
        }
    }

    /// <summary>
    /// Entitas also has an AddedOrRemoved value here, with a matching AddedOrRemoved() extension;
    /// this stub offers only Added and Removed.
    /// </summary>
    public enum GroupEvent : byte
    {
        Added,
        Removed
    }

    public struct TriggerOnEvent<TEntity> where TEntity : class, IEntity
    {
        public readonly IMatcher<TEntity> matcher;
        public readonly GroupEvent groupEvent;

        public TriggerOnEvent(IMatcher<TEntity> matcher, GroupEvent groupEvent)
        {
            this.matcher = matcher;
            this.groupEvent = groupEvent;
        }
    }

    public static class TriggerOnEventMatcherExtension
    {
        public static TriggerOnEvent<TEntity> Added<TEntity>(this IMatcher<TEntity> matcher) where TEntity : class, IEntity
        {
            return new TriggerOnEvent<TEntity>(matcher, GroupEvent.Added);
        }

        public static TriggerOnEvent<TEntity> Removed<TEntity>(this IMatcher<TEntity> matcher) where TEntity : class, IEntity
        {
            return new TriggerOnEvent<TEntity>(matcher, GroupEvent.Removed);
        }
    }
}
