// Stand-in for the host IDE's API: an instance file of an older version, and the name key of an object.
using System;
using System.Xml;
using Artech.Architecture.Common.Objects;

namespace Artech.Packages.Patterns.Custom
{
	public partial class OldInstanceFile
	{
		public OldInstanceFile(string filename) { Filename = filename; Document = new XmlDocument(); Document.Load(filename); }
		public string Filename { get; }
		public XmlDocument Document { get; }
	}
}

namespace Artech.Architecture.Common.Objects
{
	public partial class KBObjectNameKey
	{
		public KBObjectNameKey(KBModel model, Guid type, QualifiedName name) { Type = type; Name = name; }
		public Guid Type { get; }
		public QualifiedName Name { get; }
		public override string ToString() => Name?.ToString();
	}
}
