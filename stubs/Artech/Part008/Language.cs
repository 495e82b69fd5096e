// Stand-in for the host IDE's API: the Language object of the knowledge base.
using Artech.Architecture.Common.Objects;

namespace Artech.Genexus.Common.Objects
{
	[System.Runtime.InteropServices.Guid("3d1f3c6e-5b9e-4f0e-9a2c-6f2f7a1b8c41")]
	public partial class Language : KBObject
	{
		public Language(KBModel model) : base(model) { }
	}
}
