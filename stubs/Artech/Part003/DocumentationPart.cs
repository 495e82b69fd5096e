// Stand-in for the host IDE's API: the documentation part an object type may be composed with.
using Artech.Architecture.Common.Objects;

namespace Artech.Genexus.Common.Parts
{
	public partial class DocumentationPart : KBObjectPart
	{
		public DocumentationPart(KBObject obj) : base(obj) { }
	}
}
