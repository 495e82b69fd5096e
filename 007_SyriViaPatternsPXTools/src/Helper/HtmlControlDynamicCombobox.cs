/*
 * Fixes the dynamic control type to combo box. Each constructor sets the inherited m_ControlType
 * to DynamicComboBox after the base constructors run, and the dictionary methods forward to
 * HtmlControlDynamicBase, which reads that field.
 */
using System.Xml;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Udm.Framework;
using Artech.Common;
using Artech.Common.Properties;
using Artech.Common.Helpers;
using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Descriptors;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Helpers;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Parts.SDT;
using Artech.Genexus.Common.CustomTypes;
using Artech.Genexus.Common.Services;
using Artech.Common.Framework.Commands;


namespace SyriVia.Patterns.PXTools.Helper
{
	public class HtmlControlDynamicCombobox : HtmlControlDynamicBase
	{
		public HtmlControlDynamicCombobox()
		{
			// Set here because the dynamic base would otherwise write DynamicListBox for this
			// control.
			m_ControlType = ControlType.DynamicComboBox;
		}
		
		public HtmlControlDynamicCombobox( XmlNode node ) : base( node )
		{
			m_ControlType = ControlType.DynamicComboBox;
		}
		
		/// <summary>
		/// This overload sets m_ControlType to DynamicComboBox after the base constructors
		/// run. The dynamic base writes ControlType 7 unless that value is DynamicComboBox.
		/// </summary>
		public HtmlControlDynamicCombobox( XmlNode node , string itemValue , string itemDescription ) : base( node , itemValue , itemDescription )
		{
			m_ControlType = ControlType.DynamicComboBox;
		}
		
		/// <summary>
		/// Defaults to the Web platform, as the base does.
		/// </summary>
		public override void AddToDictionary( Dictionary< string , object > dictionary )
		{
			AddToDictionary( dictionary , Global.Platform.Web );
		}

		/// <summary>
		/// Adds nothing of its own; the combo box type comes from the m_ControlType value set in
		/// the constructors.
		/// </summary>
		public override void AddToDictionary( Dictionary< string , object > dictionary , Global.Platform platform )
		{
			base.AddToDictionary( dictionary, platform );
		}
		
	}
}
