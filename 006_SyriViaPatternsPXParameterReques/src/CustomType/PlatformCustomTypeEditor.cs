//------- START USER CODE -------
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Common;
using Artech.Common.Properties;
using Artech.Packages.Patterns.Specification;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Custom;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;
using SyriVia.Patterns.PXTools.Helper.CustomType;

namespace SyriVia.Patterns.PXParameterRequest.CustomType
{
	/// <summary>
	/// Supplies the platform names offered for a platform property, based on which generation
	/// targets the enclosing level turns on.
	/// </summary>
	public class PlatformCustomTypeEditor : PatternCustomTypeEditor
	{
		public override CustomTypeEditorKind EditorKind
		{
			get { return CustomTypeEditorKind.ComboValues; }
		}

		/// <summary>
		/// Reads generateWeb and generateSD from the nearest level ancestor. With no such ancestor
		/// both stay false and values is left unchanged. "Web" is added first, then every platform
		/// name from the global configuration when smart device generation is on.
		/// </summary>
		public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, List<object> values)
		{
			var settings = PXParameterRequestSettings.Get(element.Instance.Model);
			// Reloads the shared global configuration from the model's settings before Platforms()
			// is read below.
			Helpers.GlobalParameterRequestConfig.FromXml(settings.ToXmlDocument());
			bool generateWeb = false;
			bool generateSD = false;
			var levelPTN = SyriVia.Patterns.PXTools.Helper.Global.ParentInstanceElement(element, "level");
			if (levelPTN != null)
			{
				generateWeb = (bool)levelPTN.Attributes["generateWeb"];
				generateSD = (bool)levelPTN.Attributes["generateSD"];
			}
			if (generateWeb)
			{
				values.Add("Web");
			}
			if (generateSD)
			{
				foreach (string target in Helpers.GlobalParameterRequestConfig.Config.Platforms())
					values.Add(target);
			}
		}
	}
}

//-------- END USER CODE --------
