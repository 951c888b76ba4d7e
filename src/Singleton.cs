/*
 * Lazily creates one instance per T on first Instance access by finding, through reflection, a
 * public or non-public parameterless instance constructor and invoking it. If there is none it
 * throws NotSupportedException, so subclasses may keep their constructors protected or private.
 * Creation uses no lock.
 */
using System;
using System.Reflection;

public abstract class Singleton<T> where T : class
{
	private static T m_intance;

	public static T Instance
	{
		get
		{
			if (m_intance == null)
			{
				m_intance = null;
				Type type = typeof(T);
				ConstructorInfo[] ctors = type.GetConstructors(
					BindingFlags.NonPublic
					| BindingFlags.Public
					| BindingFlags.Instance);
				
				foreach (var ctor in ctors)
				{
					ParameterInfo[] pars = ctor.GetParameters();
					if (pars.Length == 0)
					{
						m_intance = (T)ctor.Invoke(null);
						break;
					}
				}
				
				if (m_intance == null)
				{
					throw new NotSupportedException("No NonPublic constructor without 0 parameter");
				}
			}
			return m_intance;
		}
	}
	protected Singleton()
	{
	}
}
