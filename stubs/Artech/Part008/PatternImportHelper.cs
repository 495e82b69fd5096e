// Stand-in for the host IDE's API: what an import helper inherits for reading an object reference of an old instance file back as a name.
using Artech.Architecture.Common.Objects;

namespace Artech.Packages.Patterns.Custom
{
	public abstract partial class PatternImportHelper
	{
		/// <summary>The object name of a reference ("Type:Name"); a plain name is returned as it is.</summary>
		protected string ConvertReferenceToName(string value)
		{
			if (string.IsNullOrEmpty(value) || value.IndexOf(':') < 0) return value;
			return KBObjectReference.Parse(value).Name;
		}
	}
}
