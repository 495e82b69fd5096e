// Stand-in for the host IDE's API: small helpers of the IDE (variable definitions, data types, property enumerations, process and
// version info).
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;

namespace Artech.Genexus.Common.Helpers
{
	/// <summary>Writes a variable definition as text: "&amp;Name: kind type; property=value; ...".</summary>
	public static partial class Variables
	{
		static string Text(string name, string kind, string type, Dictionary<string, object> properties) =>
			"&" + name + ": " + kind + " " + type + (properties == null ? "" : string.Concat(properties.Select(p => "; " + p.Key + "=" + p.Value))) + "\r\n";
		public static string BasedOnDomain(string name, string domain, Dictionary<string, object> properties) => Text(name, "domain", domain, properties);
		public static string BasedOnAttribute(string name, string attribute, Dictionary<string, object> properties) => Text(name, "attribute", attribute, properties);
		public static string Sdt(string name, string type, Dictionary<string, object> properties) => Text(name, "sdt", type, properties);
		public static string Extended(string name, string description, string type, Dictionary<string, object> properties) => Text(name, "extended", type, properties);
		public static string BusinessComponent(string name, string type) => Text(name, "bc", type, null);
		public static string Basic(string name, string description, eDBType type, int length, int decimals, bool signed, Dictionary<string, object> properties) =>
			Text(name, "basic", type + "(" + length + (decimals > 0 ? "." + decimals : "") + (signed ? "-" : "") + ")", properties);

		/// <summary>Variable names are written with a leading '&amp;'.</summary>
		public static bool IsVariableName(string name) => name != null && name.StartsWith("&");
		/// <summary>The name as a variable: "CustomerId" gives "&amp;CustomerId"; a variable name is kept.</summary>
		public static string VariableName(string name) => IsVariableName(name) ? name : "&" + name;
	}

	public static class GxProcess
	{
		/// <summary>This host is an IDE, not a server specifier process.</summary>
		public static bool IsSpecifier => false;
	}
}

namespace Artech.Genexus.Common
{
	/// <summary>What a type name is parsed into: a variable or an SDT item.</summary>
	internal interface IDataTypeHolder
	{
		eDBType Type { get; set; }
		Domain DomainBasedOn { get; set; }
		Objects.Attribute AttributeBasedOn { get; set; }
		void SetPropertyValue(string name, object value);
	}
}

namespace Artech.Genexus.Common.Types
{
	using Artech.Genexus.Common.Parts.SDT;

	public enum RuntimeControlType { Edit, CheckBox, ComboBox, DynamicComboBox, ListBox, Radio }

	public static partial class DataType
	{
		public static void ParseInto(KBModel model, string typeName, Variable variable) => Parse(model, typeName, variable);
		public static void ParseInto(KBModel model, string typeName, SDTItem item) => Parse(model, typeName, item);

		/// <summary>Sets the type from a type name: a domain, an attribute, an SDT (or one of its levels) or a basic type.</summary>
		static void Parse(KBModel model, string typeName, IDataTypeHolder item)
		{
			if (Domain.Get(model, typeName) is Domain domain) { item.DomainBasedOn = domain; item.Type = domain.Type; return; }
			if (Objects.Attribute.Get(model, typeName) is Objects.Attribute attribute) { item.AttributeBasedOn = attribute; item.Type = attribute.Type; return; }
			if (Enum.TryParse(typeName, true, out eDBType basic)) { item.Type = basic; return; }
			item.Type = eDBType.GX_SDT;
			item.SetPropertyValue("ATTCUSTOMTYPE", typeName);
		}
	}
}

namespace Artech.Genexus.Common.Properties
{
	public static class HTMLATT
	{
		public enum Suggest_Enum { None, Incremental, OnRequest }
	}

	public static class HTMLSFL
	{
		public enum BackColorStyle_Enum { None, Header, Report, Uniform }
	}

	public static class TRN
	{
		public enum CommitOnExit_Enum { Yes, No }
	}
}

namespace Artech.Common.Helpers.Strings
{
	public static class GuidString
	{
		/// <summary>Splits "guid-text" into the Guid and the text after it; without a Guid prefix the text is empty.</summary>
		public static bool TryParseGuidPrefix(string value, out System.Guid guid, out string rest)
		{
			guid = System.Guid.Empty; rest = "";
			if (value == null || value.Length < 37 || !System.Guid.TryParse(value.Substring(0, 36), out guid)) return false;
			rest = value.Substring(37);
			return true;
		}
	}
}

namespace Artech.Common
{
	public static class ProductVersionHelper
	{
		public static class Info { public static string Version => "10.0"; }
	}
}

namespace Artech.Core
{
	public enum EnvironmentType { Client, Server }
	public static class Connector { public static EnvironmentType EnvironmentType => EnvironmentType.Client; }
}

namespace Artech.Genexus.Common.Objects
{
	/// <summary>The values of an enumerated domain.</summary>
	public partial class EnumValues : List<KeyValuePair<string, string>> { }
}

namespace Artech.Packages.Patterns.Engine
{
	/// <summary>The context of one apply or build of a pattern, with a bag for caches.</summary>
	public partial class ApplyPatternContext
	{
		public static ApplyPatternContext Current { get; set; }
		public Dictionary<string, object> Bag { get; } = new Dictionary<string, object>();
	}
}
