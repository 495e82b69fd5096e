/*
 * An editor command on a pattern instance element that opens the object owning the element's
 * prompt object, as long as that owner is not a folder. Query and Exec apply the same test to the
 * result of Global.GetPromptObject, so the menu entry is visible only when Exec would act.
 */
using System.Windows.Forms;
using Artech.Architecture.Common.Objects;
using Artech.Common;
using Artech.Common.Framework.Commands;
using Artech.Common.Properties;
using Artech.Genexus.Common;
using Artech.Packages.Patterns.Custom;
using Artech.Udm.Framework;
using Artech.Architecture.UI.Framework.Services;
using Artech.Common.Helpers;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXTools.Editor
{
	/// <summary>
	/// Opens the pattern instance that owns the prompt object
	/// </summary>
	public class OpenPromptInstance : PatternEditorCommand
    {
		public OpenPromptInstance(Artech.Packages.Patterns.Objects.PatternInstanceElement onElement) : base(onElement)
        {
		}

        public override string Text
        {
            get
            {
                return "Open Instance...";
            }
        }

        public override void Query(CommandData cmdData, CommandStatus status)
        {
            // The command starts out hidden. It becomes visible and enabled only when a prompt
            // object exists and its parent is a non-null object that is not a Folder.
            status.State = CommandState.Hiden;
            KBObject promptObject = Global.GetPromptObject(this.BaseElement);
            if (promptObject != null && promptObject.Parent != null && !(promptObject.Parent is Folder))
            {
                status.State = CommandState.Enabled;
            }
        }
        public override void Exec(CommandData cmdData)
        {
            KBObject promptObject = Global.GetPromptObject(this.BaseElement);
            // Exec repeats the Query test, so it does nothing if the prompt object or its parent
            // no longer qualifies.
            if (promptObject != null && promptObject.Parent != null && !(promptObject.Parent is Folder))
            {
                // Opens the parent object at its current version.
                UIServices.Objects.Open(promptObject.Parent, OpenDocumentOptions.CurrentVersion);
            }

        }
    }
}
