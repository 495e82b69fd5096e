using System;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Custom;
using Artech.Common.Framework.Commands;

namespace SyriVia.Patterns.PXWorkWith.Editor
{
    /// <summary>
    /// Mirror of the Web conversion command, with every value reversed.
    /// </summary>
    internal class ConvertToSmartDevicePlatform : PatternEditorCommand
    {
        public ConvertToSmartDevicePlatform(PatternInstanceElement onElement) : base(onElement) { }

        public override string Text
        {
            get
            {
                return "Convert to Smart Devices Platform...";
            }
        }

        public override void Exec(CommandData cmdData)
        {
            //Recorro todos los niveles del objeto y seteo generateWeb en False y generateSD en True.
            foreach (PatternInstanceElement level in this.BaseElement.SelectElements(@"level"))
            {
                level.Attributes["generateWeb"] = false;
                level.Attributes["generateSD"] = true;
            }

            //Recorro todos los Layouts del objeto y seteo platform en Smart Device.
            foreach (PatternInstanceElement layout in this.BaseElement.SelectElements(@"*//layout"))
            {
                // The string must match exactly the value compared with the Smart Device platform
                // elsewhere, including the space and capitals.
                layout.Attributes["platform"] = "Smart Device";
            }
        }
    }
}
