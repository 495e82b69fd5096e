/*
 * Describes a combo box or list box whose items come from data: the item value and description
 * attributes, filter conditions, restricting attributes, sort order and an optional empty item.
 * AddToDictionary writes these after the base class entries. It picks the control type from the
 * inherited m_ControlType, which the combo box and list box subclasses set in their constructors.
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
	public class HtmlControlDynamicBase : HtmlControlInfo
	{
		private string m_Conditions;
		private bool m_EmptyItem;
		private string m_EmptyItemText;
		private string m_InstantiatedAttributes;
		private string m_ItemDescription;
		private string m_ItemValue;
		private bool m_SortDescription;
		
		public HtmlControlDynamicBase()
		{
		}
		
		public HtmlControlDynamicBase( XmlNode node ) : base( node )
		{
		}
		
		/// <summary>
		/// Stores the item value and description after the base has read the node; the other fields
		/// keep their defaults, null for strings and false for bools.
		/// </summary>
		public HtmlControlDynamicBase( XmlNode node , string itemValue , string itemDescription ) : base( node )
		{
			m_ItemValue = itemValue;
			m_ItemDescription = itemDescription;
		}
		
		public string Conditions
		{
			get { return m_Conditions; }
			set { m_Conditions = value; }
		}
		
		public bool EmptyItem
		{
			get { return m_EmptyItem; }
			set { m_EmptyItem = value; }
		}
		
		public string EmptyItemText
		{
			get { return m_EmptyItemText; }
			set { m_EmptyItemText = value; }
		}
		
		public string InstantiatedAttributes
		{
			get { return m_InstantiatedAttributes; }
			set { m_InstantiatedAttributes = value; }
		}
		
		public string ItemDescription
		{
			get { return m_ItemDescription; }
			set { m_ItemDescription = value; }
		}
		
		public string ItemValue
		{
			get { return m_ItemValue; }
			set { m_ItemValue = value; }
		}
		
		public bool SortDescription
		{
			get { return m_SortDescription; }
			set { m_SortDescription = value; }
		}
		
		/// <summary>
		/// Defaults to the Web platform, which writes Conditions unescaped.
		/// </summary>
		public override void AddToDictionary( Dictionary< string , object > dictionary )
		{
			AddToDictionary( dictionary , Global.Platform.Web );
		}

		public override void AddToDictionary( Dictionary< string , object > dictionary , Global.Platform platform )
		{
			base.AddToDictionary( dictionary , platform );
					
			// Any value other than DynamicComboBox, including an unset one, is written as
			// DynamicListBox.
			if( m_ControlType == ControlType.DynamicComboBox )
			{
				dictionary[ "ControlType" ] = (int)ControlType.DynamicComboBox;
				dictionary[ "ControlType" ] = (int)ControlType.DynamicComboBox;
			}
			else
			{
				dictionary[ "ControlType" ] = (int)ControlType.DynamicListBox;
				dictionary[ "ControlType" ] = (int)ControlType.DynamicListBox;
			}
			
			// Only a string equal to string.Empty skips the key; a null Conditions is not equal to
			// it and still enters this branch.
			if( m_Conditions != string.Empty )
			{
				// Web keeps the conditions as written, and every other platform gets them passed
				// through Global.Escape.
				string strConditions = platform == Global.Platform.Web ? m_Conditions : Global.Escape( m_Conditions ) ;
				dictionary["ControlWhere"] = strConditions;
				dictionary["ControlWhere"] = strConditions;
			}
			
			dictionary["AddEmptyItem"] = m_EmptyItem;
			dictionary["AddEmptyItem"] = m_EmptyItem;
			
			dictionary["EmptyItemText"] = m_EmptyItemText;
			dictionary["EmptyItemText"] = m_EmptyItemText;
			
			// As with Conditions, only an exactly empty string leaves ControlRestrictedBy out of
			// the dictionary.
			if( m_InstantiatedAttributes != string.Empty )
			{
				dictionary["ControlRestrictedBy"] = m_InstantiatedAttributes;
				dictionary["ControlRestrictedBy"] = m_InstantiatedAttributes;
			}
			
			// The value, description and sort flag are written unconditionally, so unset fields
			// appear as null or false.
			dictionary["ControlItemDescription"] = m_ItemDescription;
			dictionary["ControlItemDescription"] = m_ItemDescription;
			
			dictionary["ControlItemValues"] = m_ItemValue;
			dictionary["ControlItemValues"] = m_ItemValue;

			dictionary["ControlSortDescription"] = m_SortDescription;
			dictionary["ControlSortDescription"] = m_SortDescription;
 		}
	}
}
