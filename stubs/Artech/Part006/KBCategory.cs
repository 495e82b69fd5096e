// Stand-in for the host IDE's API: a category of the knowledge base, which objects are put in.
namespace Artech.Architecture.Common.Objects
{
	public partial class KBCategory : KBObject
	{
		public KBCategory(KBModel model) : base(model) { }
	}
}
