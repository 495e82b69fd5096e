// Stand-in for the host IDE's API: a reference read from the form the host saves in instance files, "<type-guid>-Name"
// (the form the version adapters write), as well as from "Type:Name".
using System;
using System.Linq;

namespace Artech.Architecture.Common.Objects
{
	public partial class KBObjectReference
	{
		/// <summary>"&lt;type-guid&gt;-Name" as a reference to the object of that type; null for any other text.</summary>
		static KBObjectReference FromTypeGuid(string s)
		{
			if (s.Length < 38 || s[36] != '-' || !Guid.TryParse(s.Substring(0, 36), out var type)) return null;
			var objectType = typeof(KBObject).Assembly.GetTypes().FirstOrDefault(t => typeof(KBObject).IsAssignableFrom(t) && t.GUID == type);
			return new KBObjectReference(objectType?.Name ?? "", s.Substring(37));
		}
	}
}
