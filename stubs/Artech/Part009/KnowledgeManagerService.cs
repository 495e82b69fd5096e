// Stand-in for the host IDE's API: importing the XML of a pattern instance into its pattern part.
using System.Xml;
using Artech.Packages.Patterns.Objects;

namespace Artech.Architecture.BL.Framework.Services
{
	public partial class KnowledgeManagerService
	{
		/// <summary>The XML read becomes the instance's element tree, replacing what the part held.</summary>
		public void ImportInPart(XmlReader reader, PatternInstancePart part)
		{
			var doc = new XmlDocument();
			doc.Load(reader);
			part.LoadXml(doc);
			part.SetModeModified();
		}
	}
}
