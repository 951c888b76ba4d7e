using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Framework.Reflection
{
    /// <summary>
    /// Finds the game's own types by base type, so that executors and config tables register
    /// themselves by existing. Use through Singleton&lt;ReflectionManager&gt;.
    /// </summary>
    public class ReflectionManager
    {
        private readonly Dictionary<Type, List<Type>> _cache = new Dictionary<Type, List<Type>>();
        private Type[] _gameTypes;

        /// <summary>
        /// Every concrete class of the game's assembly that derives from or implements baseType
        /// (baseType itself excluded), ordered by full name. Callers may instantiate each one.
        /// The list is computed once per base type; callers get their own copy.
        /// </summary>
        public List<Type> GetTypes(Type baseType)
        {
            if (baseType == null)
            {
                throw new ArgumentNullException("baseType");
            }
            List<Type> found;
            if (!_cache.TryGetValue(baseType, out found))
            {
                found = GameTypes()
                    .Where(t => t != baseType && t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters
                        && baseType.IsAssignableFrom(t))
                    .OrderBy(t => t.FullName, StringComparer.Ordinal)
                    .ToList();
                _cache[baseType] = found;
            }
            return new List<Type>(found);
        }

        private Type[] GameTypes()
        {
            if (_gameTypes == null)
            {
                Assembly game = typeof(ReflectionManager).Assembly;
                try
                {
                    _gameTypes = game.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    _gameTypes = e.Types.Where(t => t != null).ToArray();
                }
            }
            return _gameTypes;
        }
    }
}
