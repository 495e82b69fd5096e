// Stand-in for the host IDE's API: the classes of a theme that derive from a base class, as the property grid offers them.
using System.Collections.Generic;
using Artech.Genexus.Common.Objects;

namespace Artech.Genexus.Common.CustomTypes
{
	public static partial class ClassTypeConverter
	{
		/// <summary>The classes of the theme that are the base class or derive from it; all of them when no base class is given.</summary>
		public static IEnumerable<string> GetThemeClasses(Theme theme, string baseClass)
		{
			if (theme == null) yield break;
			var classes = theme.Classes;
			foreach (var name in classes.Keys)
			{
				var current = name;
				var seen = new HashSet<string>();
				while (baseClass != null && current.Length > 0 && current != baseClass && seen.Add(current))
					current = classes.TryGetValue(current, out var parent) ? parent : "";
				if (baseClass == null || current == baseClass) yield return name;
			}
		}
	}
}
