// Stand-in for the host IDE's API: an attribute whose specification type is KBObject reads as the object its reference
// ("Type:Name") names in the instance's model.
using System.Linq;
using Artech.Architecture.Common.Objects;

namespace Artech.Packages.Patterns.Objects
{
	public partial class PatternInstanceElementAttributes
	{
		object ObjectOf(string name, object value)
		{
			if (!(value is string s) || s.Length == 0) return value;
			var model = m_Element.InstancePart?.KBObject?.Model;
			if (model == null || m_Element.ElementType?.Attributes.FirstOrDefault(a => a.Name == name)?.Type != "KBObject") return value;
			return KBObjectReference.Parse(s).GetKBObject(model);
		}
	}
}
