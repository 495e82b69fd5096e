// Stand-in for the host IDE's API: the classes of a theme. A theme lists them in its "Classes" property as
// "Name:BaseClass" entries separated by ';' (a class without a base class is written alone).
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Genexus.Common.Objects;

namespace Artech.Genexus.Common.Objects
{
	public partial class Theme
	{
		/// <summary>Each class of the theme with its base class ("" for none).</summary>
		public IDictionary<string, string> Classes =>
			(GetPropertyValue<string>("Classes") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(c => c.Split(':')).ToDictionary(c => c[0].Trim(), c => c.Length > 1 ? c[1].Trim() : "");
	}
}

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
