// Stand-in for the host IDE's API: the base of a part editor, a WinForms control the IDE shows for a part. The IDE
// listens to it: a changed document marks the part's object modified, a selection goes to the properties window.
using System;
using System.Collections;
using System.Windows.Forms;
using Artech.Architecture.Common.Objects;

namespace Artech.Architecture.UI.Framework.Editors
{
	public partial class BaseEditor : UserControl
	{
		public KBObjectPart Part { get; set; }
		public ICollection Selection { get; private set; }
		public event EventHandler Changed;
		public event EventHandler SelectionChanged;

		public virtual void Initialize() { }
		public virtual void UpdateView() { }

		protected void DocumentChanged(object sender)
		{
			Part?.SetModeModified();
			Changed?.Invoke(this, EventArgs.Empty);
		}

		protected void SetSelection(ICollection selection, object context)
		{
			Selection = selection;
			SelectionChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
