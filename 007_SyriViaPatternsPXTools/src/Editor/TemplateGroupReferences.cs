/*
 * Lists the pattern instances that use the current template group. Exec creates the instance find
 * tool window and calls Find with the element's pattern definition, the "Instance" scope and the
 * criteria from LoadEnumerablePairProperyValue. It then brings that window into focus so the
 * results are visible.
 */
using System.Collections.Generic;
using Artech.Architecture.UI.Framework.Services;
using Artech.Common.Framework.Commands;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;
using SyriVia.Packages.PXTools.PXInstanceFindAndReplace.Helpers;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXTools.Editor
{
    public class TemplateGroupReferences : PatternEditorCommand
    {
        public TemplateGroupReferences(PatternInstanceElement onElement) : base(onElement) { }

        public override string Text { get { return "Template Group References..."; } }

        public override void Exec(CommandData cmdData)
        {
            IFRToolWindow findToolWindow = (IFRToolWindow)UIServices.ToolWindows.CreateToolWindow(Global.GXType.PXInstanceFindAndReplace);
            // The instance find window is searched by property value pairs; here the only pair is
            // templatesGroup equal to this element's Name attribute.
            findToolWindow.Find(BaseElement.Specification.PatternDefinition, "Instance", LoadEnumerablePairProperyValue());
            UIServices.ToolWindows.FocusToolWindow(Global.GXType.PXInstanceFindAndReplace);
        }

        private IEnumerable<Global.Pair<string, string>> LoadEnumerablePairProperyValue()
        {
            // The iterator is lazy, so the Name attribute is read when Find enumerates the
            // criteria, not when this method is called.
            yield return new Global.Pair<string, string>("templatesGroup", (string)BaseElement.Attributes["Name"]);
        }
    }
}
