/*
 * Adds attributes chosen by the user under the pattern element this command runs on, and can also
 * add matching filter conditions. Exec opens a multi-select attribute picker and appends one
 * "attribute" child for each pick. It then asks for confirmation before it finds or creates a
 * "filter" element four levels up and appends one "condition" child per attribute, with text built
 * by CreateCondition.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns.Custom;
using Artech.Architecture.UI.Framework.Services;
using Artech.Common.Properties;
using Artech.Genexus.Common.Services;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Controls.Basic;
using Artech.Genexus.Common.Objects;
using Artech.Common.Framework.Commands;

namespace SyriVia.Patterns.PXWorkWith.Editor
{
    class CommandAddFilterVariable : PatternEditorCommand
    {
		public CommandAddFilterVariable(PatternInstanceElement onElement)
			: base(onElement)
		{
		}
		
		public override string Text
		{
			get { return "Select Attributes..."; }
		}

		public override void Exec(CommandData cmdData)
		{
			AttributeVariableDialogInfo info = new AttributeVariableDialogInfo();
			info.Filter = TypedObjectKind.Attribute;
			info.MultiSelection = true;
			IList<object> attributes = GenexusUIServices.SelectAttributeVariable.SelectAttributeVariable(info);

			// A null or empty selection leaves the instance unchanged.
			if ((attributes != null) && (attributes.Count > 0))
			{
                PatternInstanceElement element = null;
				foreach (Artech.Genexus.Common.Objects.Attribute att in attributes)
				{
					// The attribute children are added before the confirmation prompt, so
					// declining it keeps them; only the conditions depend on the answer.
					element = BaseElement.Children.AddNewElement("attribute");
					element.Attributes["name"] = att;
					// allValue is set only when the attribute's ControlType property reads 0; any
					// other value leaves it unset.
					if (att.GetPropertyValue<int>("ControlType") == 0)
					{
						element.Attributes["allValue"] = true;
					}
				}
				if (StandardMessageBox.Confirm("Do you confirm condition adding ?"))
				{
					// The filter element is looked up four levels above this command's element and
					// created there when it is absent, so repeated runs reuse the same filter.
					PatternInstanceElement parentFilter = BaseElement.Parent.Parent.Parent.Parent.SelectSingleElement("filter");
					if (parentFilter == null)
					{
						parentFilter = BaseElement.Parent.Parent.Parent.Parent.Children.AddNewElement("filter");
					}

					// Conditions go under the filter's "conditions" child, one per selected
					// attribute, in selection order.
					PatternInstanceElement conditions = parentFilter.Children["conditions"];
					foreach (Artech.Genexus.Common.Objects.Attribute att in attributes)
					{
						element = conditions.Children.AddNewElement("condition");
						String condition = CreateCondition(att);
						element.Attributes["value"] = condition;
					}
				}
			}
		}

        /// <summary>
        /// Uses the same default condition text that WorkWithInstanceGenerator produces for an
        /// attribute.
        /// </summary>
        private String CreateCondition(Artech.Genexus.Common.Objects.Attribute att)
        {
            return WorkWithInstanceGenerator.CreateDefaultCondition(att);
        }
    }
}
