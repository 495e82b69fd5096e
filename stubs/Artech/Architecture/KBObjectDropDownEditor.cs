// Stand-in for the host IDE's API: the property grid's editor that picks a KB object from a drop-down list.
using System.Drawing.Design;

namespace Artech.Architecture.Common.UITypeEditors
{
	public partial class KBObjectDropDownEditor : UITypeEditor { }
}
