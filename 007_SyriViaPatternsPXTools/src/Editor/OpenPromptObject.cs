/*
 * Adds an "Open Object..." command to the pattern editor for one pattern instance element. Query
 * enables the command only when Helper.Global.GetPromptObject returns a KB object for BaseElement.
 * Exec repeats that lookup and opens the object's current version through UIServices.
 */
using System;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Custom;
using Artech.Common.Framework.Commands;

namespace SyriVia.Patterns.PXTools.Editor
{
    public class OpenPromptObject
        : PatternEditorCommand
    {
        public OpenPromptObject(PatternInstanceElement onElement)
            : base(onElement)
        {
        }

        public override string Text
        {
            get { return "Open Object..."; }
        }

        public override void Query(Artech.Common.Framework.Commands.CommandData cmdData, Artech.Common.Framework.Commands.CommandStatus status)
        {
            // The command starts disabled, so it stays greyed out whenever the lookup returns
            // null.
            status.State = CommandState.Disabled;
            Artech.Architecture.Common.Objects.KBObject promptObject = Helper.Global.GetPromptObject(BaseElement);
            if (promptObject != null)
                status.State = CommandState.Enabled;
        }

        public override void Exec(Artech.Common.Framework.Commands.CommandData cmdData)
        {
            // Exec does not rely on Query having run first, so it repeats the lookup and checks
            // for null again before opening anything.
            Artech.Architecture.Common.Objects.KBObject promptObject = Helper.Global.GetPromptObject(BaseElement);
            if (promptObject != null)
                Artech.Architecture.UI.Framework.Services.UIServices.Objects.Open(promptObject, Artech.Architecture.UI.Framework.Services.OpenDocumentOptions.CurrentVersion);
        }
    }
}
