// Stand-in for the host IDE's API: an empty reference, a reference by entity key, and a reference to a web panel.
using System.Linq;
using Artech.Architecture.Common.Objects;

namespace Artech.Architecture.Common.Objects
{
	public partial class KBObjectReference
	{
		/// <summary>A reference to no object.</summary>
		public KBObjectReference() : this("", "") { }

		/// <summary>A reference to the object with this key in the model the IDE has open.</summary>
		public KBObjectReference(EntityKey key) : this(Artech.Architecture.UI.Framework.Services.UIServices.KB.CurrentModel.Objects.Get(key)) { }
	}
}

namespace Artech.Genexus.Common.Objects
{
	public partial class WebPanelReference : KBObjectReference
	{
		public WebPanelReference() { }
		public WebPanelReference(WebPanel panel) : base(panel) { }
	}
}
