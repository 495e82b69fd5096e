/*
 * Offers as combo values the code of every section element in the instance.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Specification;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Custom;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Common.Properties;
using Artech.Patterns.WorkWithDevices.Objects;
using SyriVia.Patterns.PXWorkWith.Helpers;

namespace SyriVia.Patterns.PXWorkWith.CustomType
{
	public class SectionCustomTypeEditor : PatternCustomTypeEditor
	{


		public override CustomTypeEditorKind EditorKind
		{
			get { return CustomTypeEditorKind.Combo; }
		}



		public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, List<object> values)
		{
			// The whole instance is serialized to XML so that the //section query finds sections
			// at any depth.
			XmlDocument document = element.Instance.PatternPart.ToXmlDocument();
			foreach (XmlNode node in document.SelectNodes("//section"))
			{
				values.Add(Global.AttributeValue(node, "code"));
			}



			// Sorted for display; duplicate codes are not removed.
			values.Sort();
		}
	}
}
