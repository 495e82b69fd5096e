using System;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Custom;
using Artech.Common.Framework.Commands;

namespace SyriVia.Patterns.PXWorkWith.Editor
{
    /// <summary>
    /// Editor command that switches a whole instance to Web generation. It only rewrites
    /// attributes; nothing is regenerated here.
    /// </summary>
    internal class ConvertToWebPlatform : PatternEditorCommand
    {
        public ConvertToWebPlatform(PatternInstanceElement onElement) : base(onElement) { }

        public override string Text
        {
            get
            {
                return "Convert to Web Platform...";
            }
        }

        /// <summary>
        /// Both flags are set on each level so that exactly one platform ends up enabled. Layouts
        /// are updated separately so their platform matches the levels.
        /// </summary>
        public override void Exec(CommandData cmdData)
        {
            //Recorro todos los niveles del objeto y seteo generateWeb en True y generateSD en False.
            foreach (PatternInstanceElement level in this.BaseElement.SelectElements(@"level"))
            {
                level.Attributes["generateWeb"] = true;
                level.Attributes["generateSD"] = false;
            }

            //Recorro todos los Layouts del objeto y seteo platform en Web.
            foreach (PatternInstanceElement layout in this.BaseElement.SelectElements(@"*//layout"))
            {
                layout.Attributes["platform"] = "Web";
            }
        }
    }
}
