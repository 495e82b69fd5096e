/*
 * Fills the theme class combo with the classes of a theme that fit the base class of the edited
 * attribute. GetComboValues combines two lookups. GetDefaultTheme decides whether the element
 * belongs to Web or Smart Device output and finds the theme for that target. GetBaseClass maps the
 * element type and attribute name to a base class such as Button or Table. GetDependencies
 * declares controlType and inGrid, which GetBaseClass reads for actions, so the combo values
 * depend on them.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Specification;
using Artech.Packages.Patterns.Custom;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.CustomTypes;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Architecture.Common.Objects;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Genexus.Common;
using Artech.Patterns.WorkWithDevices.Objects;

namespace SyriVia.Patterns.PXWorkWith.CustomType
{
	internal class ThemeClassCustomTypeEditor : PatternCustomTypeEditor
	{




		public override CustomTypeEditorKind EditorKind
		{
			get { return CustomTypeEditorKind.Combo; }
		}



		public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, List<object> values)
		{
			Theme theme = GetDefaultTheme(element, attribute);
			string baseClass = GetBaseClass(element, attribute);

			// Classes already in the list are skipped, so a value present before this call appears
			// only once.
			foreach (string themeClass in ClassTypeConverter.GetThemeClasses(theme, baseClass))
			{
				if (!values.Contains(themeClass))
				{
					values.Add(themeClass);
				}
			}

			values.Sort();
		}



		public override void GetDependencies(SpecificationType elementType, SpecificationAttribute attribute, List<SpecificationAttribute> dependsOn)
		{
			try
			{
				// An exception from either lookup is caught and ignored, leaving whatever was
				// added before it.
				dependsOn.Add(elementType.FindAttribute("controlType"));
				dependsOn.Add(elementType.FindAttribute("inGrid"));
			}
			catch
			{
			}
		}



		private Theme GetDefaultTheme(PatternInstanceElement element, SpecificationAttribute specAttribute)
		{
			// GlobalConfigGeneral is reloaded from the model's settings on each call, because the
			// Smart Device branch below reads platform themes from it.
			PXWorkWithSettings settings = PXWorkWithSettings.Get(element.Instance.Model);

			GlobalConfigGeneral.FromXml(settings.ToXmlDocument());

			Theme theme = null;
			string type = "";

			// The target is decided first. In settings, elements under ThemeClasses are Web and
			// all others are Smart Device. In an instance, anything under a transaction is Web;
			// otherwise the parent layout's platform decides, and without a layout the level's
			// generateWeb flag decides.
			if (specAttribute.Specification == PXWorkWithPattern.Definition.SettingsSpecification)
			{
				if (Global.HasParentInstanceElement(element, "ThemeClasses"))
				{
					type = "Web";
				}
				else
				{
					type = "Smart Device";
				}
			}
			else if (Global.HasParentInstanceElement(element, "transaction"))
			{
				type = "Web";
			}
			else
			{
				PatternInstanceElement layoutElement = Global.ParentInstanceElement(element, "layout");
				if (layoutElement != null)
				{
					if ((string)layoutElement.Attributes["platform"] == "Web")
					{
						type = "Web";
					}
					else
					{
						type = "Smart Device";
					}
				}
				else
				{
					PatternInstanceElement levelElement = Global.ParentInstanceElement(element, "level");
					if ((bool)levelElement.Attributes["generateWeb"])
					{
						type = "Web";
					}
					else
					{
						type = "Smart Device";
					}
				}
			}


            if (type == "Web")
			{
				// For Web instance elements, a theme named on the nearest main parent wins unless
				// it is <default>. Otherwise the model's Theme property is used, and theme stays
				// null when that property is unset.
				if (specAttribute.Specification == PXWorkWithPattern.Definition.InstanceSpecification)
				{
					PatternInstanceElement actualElement = Global.ParentInstanceElement(element,GetMainParentElements());
					if ((string)actualElement.Attributes["theme"] != null && (string)actualElement.Attributes["theme"] != "<default>")
					{
						theme = Theme.Get(element.Instance.Model, actualElement.Attributes["theme"].ToString());
					}
				}

				if (theme == null)
				{
					//Theme object referenced by the KB. Nullable.
					KBObjectReference kbo_ref = element.Instance.Model.GetPropertyValue<KBObjectReference>("Theme");
					if (kbo_ref != null)
					{
						theme = (Theme)kbo_ref.GetKBObject(element.Instance.Model);
					}
				}
			}

            if (type == "Smart Device")
			{
				string themeId;
				// Smart Device themes come from the platform theme mapping, keyed by the layout's
				// platform, or by Smart Device when there is no layout; a null id leaves theme
				// null.
				if (Global.HasParentInstanceElement(element, "layout"))
				{
					PatternInstanceElement layoutElement = Global.ParentInstanceElement(element, "layout");
					string platform = (string)layoutElement.Attributes["platform"];
					themeId = GlobalConfigGeneral.Config.GetPlatformTheme(platform);
				}
				else
				{
					themeId = GlobalConfigGeneral.Config.GetPlatformTheme("Smart Device");
				}
				if (themeId != null)
				{
					theme = Theme.Get(element.Instance.Model, themeId);
				}
			}


			return theme;
		}


		/// <summary>
		/// Element types that carry theme and convertInGridActions values, passed to
		/// Global.ParentInstanceElement as the parent types to look for.
		/// </summary>
		private IEnumerable<string> GetMainParentElements()
		{
			yield return ("selection");
			yield return ("section");
			yield return ("prompt");
			yield return ("view");
			yield return ("transaction");
		}



		private string GetBaseClass(PatternInstanceElement element, SpecificationAttribute attribute)
		{
			// Checks run in order and the first match returns. Settings attributes are mapped by
			// name only under ThemeClasses or SDThemeClasses, and unlisted names give null.
			if (attribute.Specification == PXWorkWithPattern.Definition.SettingsSpecification)
			{
				if (attribute.ParentType.Name == "ThemeClasses" || attribute.ParentType.Name == "SDThemeClasses")
				{
					//settings
					switch (attribute.Name)
					{
						case "BigButton":
						case "Button":
							return BaseClass.Button;
						case "Image":
						case "PagingButtons":
						case "Prompt":
							return BaseClass.Image;
						case "Label":
						case "GridLabel":
						case "TabLabel":
						case "PagingStatusLabel":
						case "PagingStatusText":
						case "PgmName":
						case "Separator":
						case "DataCategoryText":
						case "GridDataCategoryText":
						case "TabDataCategoryText":
						case "ComboActionsLabel":
						case "TabComboActionsLabel":
						case "GridTitleText":
							return BaseClass.TextBlock;
						case "Grid":
							return BaseClass.Grid;
						case "DataFormCellAttribute":
						case "DataFormCellCategory":
						case "DataFormCellLabel":
						case "MaximizedTable":
						case "ViewTable":
						case "Rectangle":
						case "GridTitleTable":
						case "ButtonsTable":
						case "ButtonsCell":
							return BaseClass.Table;
						case "Attribute":
						case "TabAttribute":
						case "GridAttribute":
						case "CheckBox":
						case "TabCheckBox":
						case "GridCheckBox":
						case "ComboBox":
						case "TabComboBox":
						case "GridComboBox":
						case "RadioButton":
						case "TabRadioButton":
						case "GridRadioButton":
						case "MemoAttribute":
						case "TabMemoAttribute":
						case "GridMemoAttribute":
						case "GridActionImage":
						case "ComboActions":
						case "TabComboActions":
						case "RowNumberGridAttribute":
                        case "TextActionGridAttribute":
							return BaseClass.Attribute;
						case "Group":
						case "TabGroup":
						case "GridGroup":
						case "GroupWithoutCaption":
						case "TabGroupWithoutCaption":
							return BaseClass.Group;
						default:
							return null;
					}
				}
			}

			//action image
			if (attribute.Specification == PXWorkWithPattern.Definition.InstanceSpecification && element.Type == "Action" && attribute.Name == "buttonClass")
			{
				// An action's buttonClass follows its control type: Text gives Button, an image
				// outside a grid gives Image, and an image in a grid depends on
				// convertInGridActions.
				if ((string)element.Attributes["controlType"] == "Text")
				{
					return BaseClass.Button;
				}
				else if ((string)element.Attributes["controlType"] == "Image" && (string)element.Attributes["inGrid"] == "False")
				{
					return BaseClass.Image;
				}
				else if ((string)element.Attributes["controlType"] == "Image" && (string)element.Attributes["inGrid"] == "True")
				{
					PatternInstanceElement actualElement = Global.ParentInstanceElement(element, GetMainParentElements());
					bool convertInGrid = false;
					// Worked case: with controlType Image, inGrid True and the parent set to
					// <default>, the result is Image when settings Grid.ConvertInGridActions is
					// true and Attribute when it is false; an explicit False on the parent also
					// gives Attribute.
					if ((string)actualElement.Attributes["convertInGridActions"] == "True")
					{
						convertInGrid = true;
					}
					else if ((string)actualElement.Attributes["convertInGridActions"] == "<default>")
					{
						PXWorkWithSettings settings = PXWorkWithSettings.Get(element.Instance.Model);
						if (settings.Grid.ConvertInGridActions)
						{
							convertInGrid = true;
						}
					}
					if (convertInGrid)
					{
						return BaseClass.Image;
					}
					else
					{
						return BaseClass.Attribute;
					}
				}
			}
			//rectangle
			if (attribute.Specification == PXWorkWithPattern.Definition.InstanceSpecification)
			{
				// A rectangle's themeClass follows its control type, with <default> resolved from
				// the Form settings, and a type other than Table or Group yields null. Other
				// rectangle attributes fall through to the layout checks below.
				if (element.Type == "TransactionFormRectangle" || element.Type == "Rectangle")
				{
					if (attribute.Name == "themeClass")
					{
						string controlType = (string)element.Attributes["controlType"];
						if (controlType == "<default>")
						{
							PXWorkWithSettings settings = PXWorkWithSettings.Get(element.Instance.Model);
							controlType = settings.Form.RectangleControlType;
						}
						if (controlType == "Table")
						{
							return BaseClass.Table;
						}
						else if (controlType == "Group")
						{
							return BaseClass.Group;
						}

						return null;
					}
				}
			}
			//attribute
			if (attribute.Specification == PXWorkWithPattern.Definition.InstanceSpecification)
			{
				if (element.Type == "Attribute" || element.Type == "Variable" || element.Type == "FilterAttribute" || element.Type == "TransactionAttribute")
				{
					if (attribute.Name == "themeClass")
					{
						//image
						eDBType dataType = Global.NodeDataType(element);
						// Attributes of external blob type are shown as images, so they take Image
						// classes rather than Attribute classes.
						if (dataType == eDBType.BLOB_EXTERNAL)
						{
							return BaseClass.Image;
						}
						else
						{
							return BaseClass.Attribute;
						}
					}
					else if (attribute.Name == "attributeCellThemeClass" || attribute.Name == "labelCellThemeClass")
					{
						return BaseClass.Table;
					}
					else if (attribute.Name == "labelThemeClass")
					{
						return BaseClass.TextBlock;
					}
				}
			}
            //label
			if (attribute.Specification == PXWorkWithPattern.Definition.InstanceSpecification && element.Type == "Label" && attribute.Name == "themeClass")
			{
				return BaseClass.TextBlock;
			}
			//layout
			if (attribute.Specification == PXWorkWithPattern.Definition.InstanceSpecification)
			{
				// Layouts and rectangles map their per-kind class attributes: attributeThemeClass
				// to Attribute, the cell classes to Table, gridThemeClass to Grid and
				// labelThemeClass to TextBlock.
				if (element.Type == "Layout" || element.Type == "TransactionLayout" || element.Type == "TransactionFormRectangle" || element.Type == "Rectangle")
				{
					if (attribute.Name == "attributeThemeClass")
					{
						return BaseClass.Attribute;
					}
					else if (attribute.Name == "attributeCellThemeClass" || attribute.Name == "labelCellThemeClass")
					{
						return BaseClass.Table;
					}
					else if (attribute.Name == "gridThemeClass")
					{
						return BaseClass.Grid;
					}
					else if (attribute.Name == "labelThemeClass")
					{
						return BaseClass.TextBlock;
					}
				}
			}

			//attributes
			if (attribute.Specification == PXWorkWithPattern.Definition.InstanceSpecification && element.Type == "Attributes")
			{
				return BaseClass.Table;
			}


			// When no rule matches, the base class is null.
			return null;
		}




		/// <summary>
		/// Base class names passed to ClassTypeConverter.GetThemeClasses to filter a theme's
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
	}
}
