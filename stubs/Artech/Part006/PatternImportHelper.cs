// Stand-in for the host IDE's API: what an import helper inherits for turning an old instance file into the current form.
using System;
using System.Linq;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Definition;

namespace Artech.Packages.Patterns.Custom
{
	public abstract partial class PatternImportHelper
	{
		protected PatternImportHelper() { }
		protected PatternImportHelper(PatternDefinition definition) { Definition = definition; }
		public PatternDefinition Definition { get; }

		/// <summary>Removes the attributes with an empty value from the nodes the path selects.</summary>
		protected void RemoveEmptyAttributes(XmlElement root, string xpath)
		{
			foreach (XmlElement node in root.SelectNodes(xpath).OfType<XmlElement>())
				foreach (var attribute in node.Attributes.Cast<XmlAttribute>().Where(a => a.Value.Length == 0).ToList())
					node.Attributes.Remove(attribute);
		}

		/// <summary>Turns the object names in an attribute of the selected nodes into references ("Type:Name") to objects of the given type.</summary>
		protected void ConvertReferences(XmlElement root, string xpath, string attributeName, Guid objectType)
		{
			var typeName = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
				.First(t => typeof(KBObject).IsAssignableFrom(t) && t.GUID == objectType).Name;
			foreach (XmlElement node in root.SelectNodes(xpath).OfType<XmlElement>())
			{
				var value = node.GetAttribute(attributeName);
				if (value.Length > 0 && value.IndexOf(':') < 0) node.SetAttribute(attributeName, new KBObjectReference(typeName, value).KeyString);
			}
		}
	}
}
