// Stand-in for the host IDE's API: an attribute read from XML as text has the type its specification declares (bool, int);
// an attribute that holds a KB object is one value under two names: "x" gives the object, "xReference" its reference.
using System.Linq;
using Artech.Architecture.Common.Objects;

namespace Artech.Packages.Patterns.Objects
{
	public partial class PatternInstanceElementAttributes
	{
		object Typed(string name, object value)
		{
			if (!(value is string s)) return value;
			var type = m_Element.ElementType?.Attributes.FirstOrDefault(a => a.Name == name)?.Type;
			if (type == "bool" && bool.TryParse(s, out var b)) return b;
			if (type == "int" && int.TryParse(s, out var i)) return i;
			return value;
		}

		/// <summary>The value of a KB object attribute set under its other name: "xReference" for "x", or "x" for "xReference".</summary>
		bool TryGetAliased(string name, out object value)
		{
			value = null;
			const string suffix = "Reference";
			if (name.EndsWith(suffix) && name.Length > suffix.Length)
			{
				if (!m_Values.TryGetValue(name.Substring(0, name.Length - suffix.Length), out var o) || !(o is KBObject || o is KBObjectReference || o is string s && s.Length > 0 && KBObjectReference.Parse(s).Name != s)) return false;
				value = o;
				return true;
			}
			if (!m_Values.TryGetValue(name + suffix, out var r)) return false;
			var model = m_Element.Instance?.Model ?? m_Element.InstancePart?.KBObject?.Model;
			value = r is KBObject ? r : r is KBObjectReference reference ? reference.GetKBObject(model) : r is string text && model != null ? KBObjectReference.Parse(text)?.GetKBObject(model) : null;
			return value != null;
		}
	}
}
