// Stand-in for the host IDE's API: the business-layer services (import into a part).
using System;
using Artech.Common.Properties;
using System.Linq;
using System.Xml;
using Artech.Architecture.Common.Objects;

namespace Artech.Architecture.BL.Framework.Services
{
	public partial class KnowledgeManagerService
	{
		/// <summary>
		/// Reads a part's XML into it: a pattern part's element tree, a smart device panel's layout as a whole, or
		/// &lt;Part&gt;&lt;Source&gt;text&lt;/Source&gt;&lt;/Part&gt; into a source part; the XML read replaces what the part held.
		/// </summary>
		public void ImportInPart(XmlReader reader, KBObjectPart part)
		{
			var doc = new XmlDocument();
			doc.Load(reader);
			if (part is Artech.Packages.Patterns.Objects.PatternInstancePart pattern) pattern.LoadXml(doc);
			else if (part is Artech.Patterns.WorkWithDevices.Parts.SDPanelPart sd) sd.Document = doc;
			else if (part is Artech.Genexus.Common.Parts.SourcePart source && doc.SelectSingleNode("/Part/Source") is XmlNode node)
				source.Source = node.InnerText;
			part.SetModeModified();
		}

		/// <summary>Writes an object or a part as XML: its properties and source.</summary>
		public void Serialize(PropertiesObject item, System.IO.TextWriter writer, SerializationContext context)
		{
			var doc = new XmlDocument();
			var root = doc.AppendChild(doc.CreateElement(item is KBObjectPart ? "Part" : "Object")) as XmlElement;
			root.SetAttribute("type", item.GetType().Name);
			if (item is KBObject obj) root.SetAttribute("name", obj.Name);
			foreach (var name in item.PropertyNames) { var p = (XmlElement)root.AppendChild(doc.CreateElement("Property")); p.SetAttribute("Name", name); p.SetAttribute("Value", item.GetPropertyValue(name)?.ToString()); }
			foreach (var part in item is KBObject o ? o.Parts.OfType<Artech.Genexus.Common.Parts.SourcePart>() : item is Artech.Genexus.Common.Parts.SourcePart sp ? new[] { sp } : new Artech.Genexus.Common.Parts.SourcePart[0])
				((XmlElement)root.AppendChild(doc.CreateElement("Source"))).AppendChild(doc.CreateCDataSection(part.Source)).ParentNode.Attributes?.Append(doc.CreateAttribute("part")).Value = part.GetType().Name;
			doc.Save(writer);
			writer.Flush();
		}
	}

	public enum SerializationContext { Default }

	public static partial class BLServices
	{
		public static KnowledgeManagerService KnowledgeManager { get; } = new KnowledgeManagerService();
	}
}

namespace Artech.Architecture.BL.Framework
{
	/// <summary>Marks a class whose instances hold references to KB objects.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ReferencedTypeAttribute : Attribute { }
}

namespace Artech.Common.Diagnostics
{
	public class ValidationException : Exception
	{
		public ValidationException(string message) : base(message) { }
		public string FullMessage => Message;
	}
}
