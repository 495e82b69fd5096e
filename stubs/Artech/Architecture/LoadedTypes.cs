// Stand-in for the host IDE's API: finds a loaded class by its Guid (an object type, a tool window), as the IDE knows its types.
using System;
using System.Linq;

namespace Artech.Architecture.Common.Objects
{
	internal static class LoadedTypes
	{
		/// <summary>The first class that <paramref name="accept"/> takes and whose Guid is <paramref name="id"/>, in this library and then in every loaded assembly; null if none.</summary>
		public static Type Find(Guid id, Func<Type, bool> accept) =>
			new[] { typeof(LoadedTypes).Assembly }.Concat(AppDomain.CurrentDomain.GetAssemblies())
				.SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
				.FirstOrDefault(t => accept(t) && t.GUID == id);

		/// <summary>The KB object class whose Guid is the object type <paramref name="id"/>; null if none.</summary>
		public static Type FindObjectType(Guid id) => Find(id, t => typeof(KBObject).IsAssignableFrom(t));
	}
}
