/*
 * Adds an "Open Instance..." command to a pattern element whose action object, found by
 * Global.GetActionObject, can be traced to an owning object. Query and Exec apply the same lookup.
 * If the action object has a parent that is not a folder, that parent is the target. Otherwise,
 * for a transaction, the first referencing PXWorkWith object whose parent is that transaction is
 * the target. Query only sets the command state and Exec opens the target, so the two copies of
 * the rule must stay in step.
 */
using Artech.Architecture.Common.Objects;
using Artech.Architecture.UI.Framework.Services;
using Artech.Common.Framework.Commands;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework;
using Artech.Udm.Framework.References;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXTools.Editor
{
	public class OpenActionInstance : PatternEditorCommand
	{
        public OpenActionInstance(PatternInstanceElement onElement) : base(onElement) { }

        public override string Text { get { return "Open Instance..."; } }

        public override void Query(CommandData cmdData, CommandStatus status)
        {
            // The command starts hidden and is enabled only when a lookup below finds a target; a
            // null action object leaves it hidden.
            status.State = CommandState.Hidden;

            KBObject actionObject = Global.GetActionObject(BaseElement);

            if (actionObject != null)
            {
                // A folder parent is handled like a missing parent and falls through to the
                // reference search.
                if (actionObject.Parent != null && !(actionObject.Parent is Folder))
                {
                    status.State = CommandState.Enabled;
                }
                else
                {
                    if (actionObject.Type == Global.GXType.Transaction)
                    {
                        // Walks the objects that reference the transaction, keeping only
                        // PXWorkWith ones. Each is loaded from the instance's model to check that
                        // its parent is this transaction, and the first match wins.
                        foreach (EntityReference r in actionObject.GetReferencesTo())
                        {
                            if (r.From.Type == Global.GXType.PXWorkWith)
                            {
                                KBObject kbo = KBObject.Get(BaseElement.Instance.Model, r.From);

                                if (kbo.Parent == actionObject)
                                {
                                    status.State = CommandState.Enabled;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        public override void Exec(CommandData cmdData)
        {
            KBObject actionObject = Global.GetActionObject(BaseElement);

            if (actionObject != null)
            {
                if (actionObject.Parent != null && !(actionObject.Parent is Folder))
                {
                    // Opens the current version of the parent, not the action object itself.
                    UIServices.Objects.Open(actionObject.Parent, OpenDocumentOptions.CurrentVersion);
                }
                else
                {
                    if (actionObject.Type == Global.GXType.Transaction)
                    {
                        foreach (EntityReference r in actionObject.GetReferencesTo())
                        {
                            if (r.From.Type == Global.GXType.PXWorkWith)
                            {
                                KBObject kbo = KBObject.Get(BaseElement.Instance.Model, r.From);

                                if (kbo.Parent == actionObject)
                                {
                                    // Stops at the first match, the same object whose presence
                                    // made Query enable the command.
                                    UIServices.Objects.Open(kbo, OpenDocumentOptions.CurrentVersion);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
