// Stand-in for the host IDE's API: an attribute's class, a transaction's commit property, the web form's stored state, typed
// property setting, collection helpers, the plural of a noun, the instance of a parent object and whether the build generates an object.
using System.Collections.Generic;
using System.Linq;
using Artech.Architecture.Common.Objects;

namespace Artech.Genexus.Common
{
	/// <summary>What kind of attribute it is: a plain one, or an item or attribute of a collection.</summary>
	public enum AttributeClass { Normal, CollectionItem, CollectionAttribute }
}

namespace Artech.Genexus.Common.Objects
{
	public partial class Attribute
	{
		public AttributeClass Class { get => GetPropertyValue("Class") is AttributeClass c ? c : AttributeClass.Normal; set => SetPropertyValue("Class", value); }
	}
}

namespace Artech.Genexus.Common.Properties
{
	public static class TRN
	{
		public enum CommitOnExit_Enum { Yes, No }
	}
}

namespace Artech.Genexus.Common.Parts
{
	public partial class WebFormPart
	{
		/// <summary>Whether the form is still the default one the transaction was given.</summary>
		public bool IsDefault { get; set; }

		/// <summary>Makes the edited content the stored form; the stand-in keeps both in one place, so it only marks the form as edited.</summary>
		public void EditableToStored() { IsDefault = false; }
	}
}

namespace Artech.Common.Properties
{
	public partial class PropertiesObject
	{
		public void SetPropertyValue<T>(string name, T value) => SetPropertyValue(name, (object)value);
	}
}

namespace Artech.Common.Collections
{
	public partial class BaseCollection<T>
	{
		public BaseCollection() { }
		public BaseCollection(IEnumerable<T> items) { AddRange(items); }
	}

	public static class CollectionExtensions
	{
		public static bool IsEmpty<T>(this IEnumerable<T> items) => !items.Any();
	}
}

namespace Artech.Common.Framework
{
	/// <summary>The plural of an English noun.</summary>
	public static class Pluralizer
	{
		public static bool IsNounPlural(string noun)
		{
			if (string.IsNullOrEmpty(noun)) return false;
			var lower = noun.ToLowerInvariant();
			return lower.EndsWith("s") && !lower.EndsWith("ss") && !lower.EndsWith("us") && !lower.EndsWith("is");
		}

		public static string ToPlural(string noun)
		{
			if (string.IsNullOrEmpty(noun)) return noun;
			var lower = noun.ToLowerInvariant();
			if (lower.EndsWith("y") && lower.Length > 1 && "aeiou".IndexOf(lower[lower.Length - 2]) < 0) return noun.Substring(0, noun.Length - 1) + "ies";
			if (lower.EndsWith("s") || lower.EndsWith("x") || lower.EndsWith("z") || lower.EndsWith("ch") || lower.EndsWith("sh")) return noun + "es";
			return noun + "s";
		}
	}
}

namespace Artech.Packages.Patterns.Objects
{
	public partial class PatternInstancePart
	{
		public PatternInstanceElement SelectSingleElement(string xpath) => SelectElements(xpath).FirstOrDefault();
	}

	public partial class PatternInstance
	{
		/// <summary>The instance of the pattern that the object is the parent of.</summary>
		public static PatternInstance Get(KBObject parent, System.Guid patternId) =>
			parent == null ? null : GetInstances(parent.Model, patternId).FirstOrDefault(i => i.Parent == parent);
	}
}

namespace Artech.Packages.Patterns.Engine
{
	public partial class InstanceObject
	{
		/// <summary>Whether the build generates this object.</summary>
		public bool Generate { get; set; } = true;
	}
}
