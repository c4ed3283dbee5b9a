// Replacement of FullSerializer's fsReflectionUtility and fsPortableReflection: interface and method look-ups.
using System;
using System.Linq;
using System.Reflection;

namespace FullSerializer.Internal
{
	public static class fsReflectionUtility
	{
		/// <summary>The interface of type that is interfaceType or, for an open generic, a closed form of it; null if none.</summary>
		public static Type GetInterface(Type type, Type interfaceType)
		{
			if (!interfaceType.IsGenericTypeDefinition)
			{
				return interfaceType.IsAssignableFrom(type) ? interfaceType : null;
			}
			return new[] { type }.Concat(type.GetInterfaces())
				.FirstOrDefault(t => t.IsInterface && t.IsGenericType && t.GetGenericTypeDefinition() == interfaceType);
		}
	}

	public static class fsPortableReflection
	{
		private const BindingFlags AnyMethod = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

		/// <summary>The first method of that name on the type, its base types or its interfaces; null if none.</summary>
		public static MethodInfo GetFlattenedMethod(Type type, string methodName)
		{
			for (var t = type; t != null; t = t.BaseType)
			{
				var method = t.GetMethods(AnyMethod).FirstOrDefault(m => m.Name == methodName);
				if (method != null)
				{
					return method;
				}
			}
			return type.GetInterfaces().SelectMany(i => i.GetMethods()).FirstOrDefault(m => m.Name == methodName);
		}
	}
}
