/*
 * Fills the platform combo for a layout, offering Web and the Smart Device platform names read
 * from the model's pattern settings.
 */
using System.Collections.Generic;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Specification;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Custom;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Common.Properties;
using Artech.Patterns.WorkWithDevices.Objects;
using SyriVia.Patterns.PXWorkWith.Helpers;
using Artech.Architecture.Common;

namespace SyriVia.Patterns.PXWorkWith.CustomType
{
	public class PlatformCustomTypeEditor : PatternCustomTypeEditor
	{


		public override CustomTypeEditorKind EditorKind
		{
			get { return CustomTypeEditorKind.Combo; }
		}



		public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, List<object> values)
		{
			// Reloads the shared GlobalWorkWithConfig from the current settings on every call, so
			// the platform list below reflects the latest settings; other readers of that static
			// config see this reload too.
			PXWorkWithSettings settings = PXWorkWithSettings.Get(element.Instance.Model);
			GlobalWorkWithConfig.FromXml(settings.ToXmlDocument());

			bool generateWeb = false;
			bool generateSD = false;
			//look for level
			PatternInstanceElement levelElement = Global.ParentInstanceElement(element, "level");
			// Under a level, the level's generateWeb and generateSD flags decide which groups are
			// offered.
			if (levelElement != null)
			{
				generateWeb = (bool)levelElement.Attributes["generateWeb"];
				generateSD = (bool)levelElement.Attributes["generateSD"];
			}
			else
			{
				//look for other layouts
				PatternInstanceElement parentLayouts = Global.ParentInstanceElement(element, "layouts");
				
				
				bool webProfileOpened = false;
				// Otherwise, Web is offered only if no other layout already uses it. The element
				// itself is skipped, so a layout already set to Web still sees Web among its
				// choices, and Smart Device platforms are always offered.
				foreach (PatternInstanceElement layoutElement in parentLayouts.SelectElements("layout"))
				{
					if (layoutElement != element && (string)layoutElement.Attributes["platform"] == "Web")
					{
						webProfileOpened = true;
						break;
					}
				}
				if (!webProfileOpened)
				{
					generateWeb = true;
				}
				generateSD = true;
			}

			if (generateWeb)
			{
				values.Add("Web");
			}
			if (generateSD)
			{
				foreach (string platform in GlobalWorkWithConfig.Config.Platforms())
				{
					values.Add(platform);
				}
			}
		}
	}
}
