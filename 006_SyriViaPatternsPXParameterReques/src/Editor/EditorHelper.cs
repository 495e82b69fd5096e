/*
 * Customizes how the pattern's instance editor shows, offers commands for and sets up elements,
 * choosing by each element's Type string. GetCommands gives context commands per element kind.
 * CustomShowElement rewrites captions and icons for levels, layouts, actions and rows, and passes
 * the rest to the base helper. InitializeElement fills a new reference element from an action or
 * variable the user picks, and names new template groups. The class keeps no state, so the three
 * overrides can be called in any order.
 */
using System.Collections.Generic;
using System.Drawing;
using Artech.Common.Properties;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;
using SyriVia.Patterns.PXTools.Editor;
using SyriVia.Patterns.PXTools.Forms;
using SyriVia.Patterns.PXTools.Helper;
using SyriVia.Patterns.PXTools.Helper.CustomType;

namespace SyriVia.Patterns.PXParameterRequest.Editor
{
	internal class EditorHelper : PatternEditorHelper
	{

		/// <summary>
		/// An iterator with independent checks: a type matching none of them yields an empty
		/// sequence.
		/// </summary>
		public override IEnumerable<IPatternEditorCommand> GetCommands(PatternInstanceElement onElement)
		{

			#region Variables

			if (onElement.Type == "Variables")
			{
				yield return new ImportVariables(onElement);
				yield return new SortVariables(onElement);
			}
			#endregion

			#region TemplateGroup
			if (onElement.Type == "TemplatesGroup")
			{
				yield return new RenameTemplateGroup(onElement);
				yield return new TemplateGroupReferences(onElement);
			}
			#endregion

			#region Action
			if (onElement.Type == "Action" || onElement.Type == "ConditionalCall")
			{
				yield return new OpenActionObject(onElement);
				yield return new OpenActionInstance(onElement);
			}
			#endregion

			#region Prompt
			if (onElement.Type == "Prompt")
			{
				yield return new OpenPromptObject(onElement);
				yield return new OpenPromptInstance(onElement);
			}
			#endregion

		}

		public override bool CustomShowElement(PatternInstanceElement element, ref string caption, ref Icon icon)
		{
			// Level captions take the level name plus a suffix per enabled target. Example: name
			// "Main" with both flags set gives "Level (Main) (Web) (Smart Device)". This branch
			// returns true without calling the base helper.
			if (element.Type == "Level")
			{
				bool generateWeb = (bool)element.Attributes["generateWeb"];
				bool generateSD = (bool)element.Attributes["generateSD"];
				string add = "";
				if (generateWeb)
				{
					add += " (Web)";
				}
				if (generateSD)
				{
					add += " (Smart Device)";
				}
				caption = string.Format("Level ({0})" + add, (string)element.Attributes["name"]);
				return true;
			}


			#region Layout
			if (element.Type == "Layout")
			{
				var layoutPlatform = element.Attributes.GetPropertyValue<string>("platform");
				// Mobile platforms are matched by substring, so "iPad" or "iPhone" anywhere counts
				// as iOS. Web needs an exact match and is tested first.
				var isAndroid = layoutPlatform.Contains("Android");
				var isBlackberry = layoutPlatform.Contains("Blackberry");
				var isIOS = layoutPlatform.Contains("iOS") || layoutPlatform.Contains("iPad") || layoutPlatform.Contains("iPhone");
				var isWeb = layoutPlatform == "Web";

				// Icon files are loaded from the icons folder under the pattern definition's base
				// path.
				string folder = PXParameterRequestPattern.Definition.DefinitionBasePath;
				if (isWeb)
				{
					// Only the web layout gets a new caption; the other platforms keep their
					// caption and change only the icon.
					caption = "Web Layout";
					icon = new Icon(folder + "/icons/platform_web.ico");
				}
				else if (isAndroid)
				{
					icon = new Icon(folder + "/icons/platform_android.ico");
				}
				else if (isBlackberry)
				{
					icon = new Icon(folder + "/icons/platform_blackberry.ico");
				}
				else if (isIOS)
				{
					icon = new Icon(folder + "/icons/platform_ios.ico");
				}
				// A layout with an unrecognized platform skips the else-if branches below and goes
				// to the base helper unchanged.
				if (isWeb || isAndroid || isBlackberry || isIOS)
					return true;
			}
			#endregion

			#region Actions & Events
			else if (element.Specification.Specification == PXParameterRequestPattern.Definition.InstanceSpecification && (element.Type == "Action" || element.Type == "ConditionalCall" || element.Type == "ConfirmResponse"))
			{
				caption = SyriVia.Patterns.PXTools.Editor.EditorHelper.ActionCaption(element);
			}
			#endregion


			#region Row

			else if (element.Type == "Row")
			{
				caption = SyriVia.Patterns.PXTools.Editor.EditorHelper.RowCaption(element);
			}
			#endregion

			// Row and action captions set above reach the base helper already rewritten.
			return base.CustomShowElement(element, ref caption, ref icon);
		}

		public override void InitializeElement(PatternInstanceElement element)
		{
			string s = element.Type;
			if (s == "ActionReference")
			{
				// The selector is limited to the enclosing parent element, and the name is copied only
				// when a choice is made; otherwise the reference stays empty.
				PatternInstanceElement action = InstanceElementSelector.SelectOne(Global.ParentInstanceElement(element, CustomTypeHelper.GetParentElements()), "*//action", "name", "description");
				if (action != null)
				{
					element.Attributes["name"] = action.Attributes["name"];
				}
			}
			else if (s == "VariableReference")
			{
				// Same as the action case, but searches for variables under the parent element.
				PatternInstanceElement variable = InstanceElementSelector.SelectOne(Global.ParentInstanceElement(element, CustomTypeHelper.GetParentElements()), "*//variable", "name", "description");
				if (variable != null)
				{
					element.Attributes["name"] = variable.Attributes["name"];
				}
			}
			else if (s == "TemplatesGroup")
			{
				TemplateGroupNameManager.New(element);
			}
		}
	}
}
