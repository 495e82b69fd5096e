/*
 * Describes a checkbox control by a title and the values stored when it is checked and unchecked,
 * and writes them into a string-keyed property dictionary. AddToDictionary lets the base class
 * fill its entries first and then sets the checkbox keys over them. The one-argument overload and
 * ToDictionary both use the Web platform.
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
	public class HtmlControlCheckbox : HtmlControlInfo
	{
		private string m_CheckValue;
		private string m_UncheckValue;
		private string m_Title;
		
		public HtmlControlCheckbox()
		{
		}
		
		public HtmlControlCheckbox( XmlNode node ) : base( node )
		{
		}
		
		/// <summary>
		/// Uses the parameterless base constructor, so no XmlNode is attached; the XmlNode
		/// constructor instead leaves all three fields null until the properties are set.
		/// </summary>
		public HtmlControlCheckbox( string title , string checkValue , string uncheckValue )
		{
			m_CheckValue = checkValue;
			m_UncheckValue = uncheckValue;
			m_Title = title;
		}
		
		public string CheckValue
		{
			get { return m_CheckValue ; }
			set { m_CheckValue = value ; }
		}
		
		public string Title
		{
			get { return m_Title ; }
			set { m_Title = value ; }
		}
		
		public string UncheckValue
		{
			get { return m_UncheckValue ; }
			set { m_UncheckValue = value ; }
		}
		
		public override void AddToDictionary( Dictionary< string , object > dictionary )
		{
			AddToDictionary( dictionary , Global.Platform.Web );
		}

		public override void AddToDictionary( Dictionary< string , object > dictionary , Global.Platform platform )
		{
			// The base entries go in first, so keys set below, such as ControlType, replace any
			// value the base wrote for them.
			base.AddToDictionary( dictionary , platform );
			
			dictionary[ "ControlType" ] = (int)ControlType.CheckBox;
			dictionary[ "ControlType" ] = (int)ControlType.CheckBox;
			
			dictionary[ "ControlTitle" ] = m_Title ;
			dictionary[ "ControlTitle" ] = m_Title ;
			
			dictionary[ "ControlCheckValue" ] = m_CheckValue ;
			dictionary[ "ControlCheckValue" ] = m_CheckValue ;
			
			dictionary[ "ControlUnCheckValue" ] = m_UncheckValue ;
			dictionary[ "ControlUnCheckValue" ] = m_UncheckValue ;
			
			// Only the SmartDevice platform gets this fixed ControlValues entry from this class.
			if( platform == Global.Platform.SmartDevice ) {
				dictionary[ "ControlValues" ] = "1:1";
			}
		}
		
		/// <summary>
		/// Builds a new dictionary for the Web platform on each call, so later changes to the
		/// control do not alter dictionaries already returned.
		/// </summary>
		public Dictionary< string , object > ToDictionary()
		{
			Dictionary< string , object > dictionary = new Dictionary< string , object >();
			AddToDictionary( dictionary );
			return dictionary;
		}
		
	}
}
