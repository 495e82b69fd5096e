//------- START USER CODE -------
using System;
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
using Artech.Genexus.Common.CustomTypes;
using System.Drawing;

namespace SyriVia.Patterns.PXParameterRequest.CustomType
{
	/// <summary>
	/// Lists the existing theme class names for a theme-class property, narrowed to one base
	/// control class. GetComboValues picks a theme with GetDefaultTheme and a base class with
	/// GetBaseClass, then asks ClassTypeConverter for the matching classes. GetDependencies makes
	/// the list refresh when controlType or inGrid change.
	/// </summary>
	class ThemeClassCustomTypeEditor : PatternCustomTypeEditor
	{
		/// <summary>
		/// Base class names passed to ClassTypeConverter.GetThemeClasses to filter the theme's
		/// classes.
		/// </summary>
		private static class BaseClass
		{
			public const string Button = "Button";
			public const string Image = "Image";
			public const string TextBlock = "TextBlock";
			public const string Grid = "Grid";
			public const string Table = "Table";
			public const string Attribute = "Attribute";
			public const string Group = "Group";
		}

		public override CustomTypeEditorKind EditorKind
		{
			get
			{
				return CustomTypeEditorKind.ComboValues;
			}
		}

		/// <summary>
		/// Adds each class name that is not already in values, then sorts the whole list, so
		/// entries the caller placed there beforehand are sorted too. For example, if values holds
		/// "Attribute" and the theme returns "Attribute" and "ReadonlyAttribute", only
		/// "ReadonlyAttribute" is added. A null base class is passed to the converter unchanged.
		/// </summary>
		public override void GetComboValues(PatternInstanceElement element, Artech.Packages.Patterns.Specification.SpecificationAttribute attribute, List<object> values)
		{
			Artech.Genexus.Common.Objects.Theme defaultTheme = GetDefaultTheme(element, attribute);
			string baseClass = GetBaseClass(element, attribute);
			//Busco todas las clases existentes
			foreach (string className in Artech.Genexus.Common.CustomTypes.ClassTypeConverter.GetThemeClasses(defaultTheme, baseClass))
			{
				if (!values.Contains(className))
				{
					values.Add(className);
				}
			}
			values.Sort();
		}

		/// <summary>
		/// Declares that the combo list depends on the element's controlType and inGrid attributes,
		/// so it is recomputed when either changes. Any exception is swallowed, leaving dependsOn
		/// with whatever was added before the failure.
		/// </summary>
		public override void GetDependencies(Artech.Packages.Patterns.Specification.SpecificationType elementType, Artech.Packages.Patterns.Specification.SpecificationAttribute attribute, List<Artech.Packages.Patterns.Specification.SpecificationAttribute> dependsOn)
		{
			try
			{
				dependsOn.Add(elementType.FindAttribute("controlType"));
				dependsOn.Add(elementType.FindAttribute("inGrid"));
			}
			catch
			{
			}
		}

		/// <summary>
		/// Chooses a platform first, then a theme for it. For settings attributes the platform is
		/// Web under a ThemeClasses ancestor and Smart Device otherwise. For instance attributes it
		/// follows the layout ancestor's platform attribute or, with no layout, the level's
		/// generateWeb flag. Any layout platform other than "Web" counts as Smart Device.
		/// </summary>
		private Artech.Genexus.Common.Objects.Theme GetDefaultTheme(PatternInstanceElement element, SpecificationAttribute specAttribute)
		{
			var settings = PXParameterRequestSettings.Get(element.Instance.Model);
			// Refreshes the shared GlobalConfigGeneral from the current settings, because
			// GetPlatformTheme below reads from it.
			GlobalConfigGeneral.FromXml(settings.ToXmlDocument());
			Artech.Genexus.Common.Objects.Theme theme = null;
			string platform = "";
			if (specAttribute.Specification == PXParameterRequestPattern.Definition.SettingsSpecification)
			{
				if (Global.HasParentInstanceElement(element, "ThemeClasses"))
				{
					platform = "Web";
				}
				else
				{
					platform = "Smart Device";
				}
			}
			else
			{
				var layoutPTN = Global.ParentInstanceElement(element, "layout");
				if (layoutPTN != null)
				{
					if ((String)layoutPTN.Attributes["platform"] == "Web")
					{
						platform = "Web";
					}
					else
					{
						platform = "Smart Device";
					}
				}
				else
				{
					// With no layout ancestor the level is read directly, and a level whose
					// generateWeb is false is treated as Smart Device.
					var levelPTN = Global.ParentInstanceElement(element, "level");
					if ((bool)levelPTN.Attributes["generateWeb"])
					{
						platform = "Web";
					}
					else
					{
						platform = "Smart Device";
					}
				}
			}
			if (platform == "Web")
			{
				// Only instance attributes look at the level's own theme. A missing value or
				// "<default>" leaves theme null, so the model-level fallback below applies.
				if (specAttribute.Specification == PXParameterRequestPattern.Definition.InstanceSpecification)
				{
					var levelPTN = Global.ParentInstanceElement(element, "level");
					if (levelPTN.Attributes["theme"] != null && (String)levelPTN.Attributes["theme"] != "<default>")
					{
						theme = Artech.Genexus.Common.Objects.Theme.Get(element.Instance.Model, (String)levelPTN.Attributes["theme"]);
					}
				}
				if (theme == null)
				{
					// Falls back to the model's Theme property. If no reference is set there,
					// theme stays null.
					var themeReference = element.Instance.Model.GetPropertyValue<KBObjectReference>("Theme");
					if (themeReference != null)
					{
						theme = (Artech.Genexus.Common.Objects.Theme)themeReference.GetKBObject(element.Instance.Model);
					}
				}
			}
			if (platform == "Smart Device")
			{
				String sdTheme;
				// Under a layout, the layout's own platform name selects the theme from
				// configuration. Elsewhere the generic "Smart Device" entry is used.
				if (Global.HasParentInstanceElement(element, "layout"))
				{
					var layoutPTN = Global.ParentInstanceElement(element, "layout");
					String platformName = (String)layoutPTN.Attributes["platform"];
					sdTheme = GlobalConfigGeneral.Config.GetPlatformTheme(platformName);
				}
				else
				{
					sdTheme = GlobalConfigGeneral.Config.GetPlatformTheme("Smart Device");
				}
				// When the configuration has no theme name for the platform, the result stays
				// null.
				if (sdTheme != null)
				{

					theme = Artech.Genexus.Common.Objects.Theme.Get(element.Instance.Model, sdTheme);
				}
			}
			return theme;
		}

		/// <summary>
		/// Maps the property being edited to a base control class, or to null when no rule applies.
		/// Settings attributes under ThemeClasses or SDThemeClasses are mapped by attribute name.
		/// Instance attributes are mapped by element type and attribute name, checked in the order
		/// below, and the first match returns.
		/// </summary>
		private String GetBaseClass(PatternInstanceElement element, SpecificationAttribute attribute)
		{
			if (attribute.Specification == PXParameterRequestPattern.Definition.SettingsSpecification)
			{
				//Es SDThemeClasses o ThemeClasses
				if (attribute.ParentType.Name == "ThemeClasses" || attribute.ParentType.Name == "SDThemeClasses")
				{
					// For example, a setting named "TabMemoAttribute" yields Attribute and
					// "ButtonsCell" yields Table. Unlisted names return null at once, without
					// trying the instance rules.
					switch (attribute.Name)
					{
						case "BigButton":
						case "Button":
							return BaseClass.Button;

						case "Image":
						case "Prompt":
							return BaseClass.Image;

						case "Label":
						case "DataCategoryText":
						case "PgmName":
						case "TabDataCategoryText":
						case "TabLabel":
						case "Separator":
						case "ComboActionsLabel":
						case "TabComboActionsLabel":
							return BaseClass.TextBlock;

						case "Grid":
							return BaseClass.Grid;

						case "ViewTable":
						case "MaximizedTable":
						case "Rectangle":
						case "DataFormCellAttribute":
						case "DataFormCellLabel":
						case "DataFormCellCategory":
						case "ButtonsTable":
						case "ButtonsCell":
							return BaseClass.Table;

						case "Attribute":
						case "TabAttribute":
						case "GridAttribute":
						case "MemoAttribute":
						case "TabMemoAttribute":
						case "CheckBox":
						case "GridCheckBox":
						case "TabCheckBox":
						case "ComboBox":
						case "GridComboBox":
						case "TabComboBox":
						case "RadioButton":
						case "GridRadioButton":
						case "TabRadioButton":
						case "ComboActions":
						case "TabComboActions":
							return BaseClass.Attribute;

						case "Group":
						case "TabGroup":
						case "GroupWithoutCaption":
						case "TabGroupWithoutCaption":
							return BaseClass.Group;

						default:
							return null;
					}
				}
			}
			//Action
			if (attribute.Specification == PXParameterRequestPattern.Definition.InstanceSpecification
				&& element.Type == InstanceElements.Action)
			{
				//Es Button
				if (attribute.Name == InstanceAttributes.Action.ButtonClass)
				{
					// A "Text" control type means Button and "Image" means Image. Any other value
					// falls through, and every later check needs a different element type, so the
					// result is null.
					if ((String)element.Attributes["controlType"] == "Text")
					{
						return BaseClass.Button;
					}
					else if ((String)element.Attributes["controlType"] == "Image")
					{
						return BaseClass.Image;
					}
				}
			}
			//Rectangle
			if (attribute.Specification == PXParameterRequestPattern.Definition.InstanceSpecification && element.Type == InstanceElements.Rectangle && attribute.Name == InstanceAttributes.Rectangle.ThemeClass)
			{
				String rectangleType = (String)element.Attributes["controlType"];
				// A rectangle left at "<default>" takes its control type from the form settings,
				// so "Table" or "Group" there decides the base class.
				if(rectangleType == "<default>")
				{
					var settings = PXParameterRequestSettings.Get(element.Instance.Model);
					rectangleType = settings.Form.RectangleControlType;				
				}
                if (rectangleType == "Table")
				 {
                	return BaseClass.Table;
                 }
                 if (rectangleType == "Group")
				 {
                	return BaseClass.Group;
                 }
                 // Any other rectangle type ends the search with null, so the Layout-Rectangle
                 // rules below never see the Rectangle ThemeClass attribute.
                 return null;
			}
			//Attribute-Variable
			if (attribute.Specification == PXParameterRequestPattern.Definition.InstanceSpecification && (element.Type == InstanceElements.Attribute || element.Type == InstanceElements.Variable))
			{
				if (attribute.Name == InstanceAttributes.Attribute.ThemeClass)
				{
					// Attributes or variables of BLOB type are shown as images and so list Image
					// classes. Every other data type lists Attribute classes.
					eDBType dataType = Global.NodeDataType(element);
					if (dataType == eDBType.BLOB)
					{
						return BaseClass.Image;
					}
					return BaseClass.Attribute;
				}
				else if (attribute.Name == InstanceAttributes.Attribute.AttributeCellThemeClass || attribute.Name == InstanceAttributes.Attribute.LabelCellThemeClass)
				{
					return BaseClass.Table;
				}
				else if (attribute.Name == InstanceAttributes.Attribute.LabelThemeClass)
				{
					return BaseClass.TextBlock;
				}
			}
			//Label
			if (attribute.Specification == PXParameterRequestPattern.Definition.InstanceSpecification && element.Type == InstanceElements.Label && attribute.Name == InstanceAttributes.Label.ThemeClass)
			{
				return BaseClass.TextBlock;
			}
            //Layout-Rectangle
			if (attribute.Specification == PXParameterRequestPattern.Definition.InstanceSpecification && (element.Type == InstanceElements.Layout || element.Type == InstanceElements.Rectangle))
			{
				if (attribute.Name == InstanceAttributes.Layout.AttributeThemeClass)
				{
					return BaseClass.Attribute;
				}
				else if (attribute.Name == InstanceAttributes.Layout.AttributeCellThemeClass || attribute.Name == InstanceAttributes.Layout.LabelCellThemeClass)
				{
					return BaseClass.Table;
				}
				else if (attribute.Name == InstanceAttributes.Layout.LabelThemeClass)
				{
					return BaseClass.TextBlock;
				}
			}
			// An Attributes element maps to Table for any instance attribute that reaches this
			// point.
			if (attribute.Specification == PXParameterRequestPattern.Definition.InstanceSpecification && element.Type == InstanceElements.Attributes)
			{
				return BaseClass.Table;
			}

			return null;
		}
	}
}

//--------  END USER CODE --------
