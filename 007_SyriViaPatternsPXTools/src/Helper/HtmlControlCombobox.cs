/*
 * Describes a static combo box as a list of text and value pairs plus an optional empty first
 * item, and writes them into a property dictionary after the base class entries. The one-argument
 * AddToDictionary and ToDictionary use the Web platform.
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
	public class HtmlControlCombobox : HtmlControlInfo
	{
		private bool m_EmptyItem;
		private string m_EmptyItemText;
		/// <summary>
		/// Created with the object and exposed only through a getter, so callers fill the list by
		/// calling Add on the returned instance.
		/// </summary>
		private HtmlControlValues m_ControlValues = new HtmlControlValues();

		public HtmlControlCombobox()
		{
		}
		
		public HtmlControlCombobox( XmlNode node ) : base( node )
		{
		}
		
		public HtmlControlValues ControlValues
		{
			get { return m_ControlValues; }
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
		
		public override void AddToDictionary( Dictionary< string , object > dictionary )
		{
			AddToDictionary( dictionary , Global.Platform.Web );
		}

		public override void AddToDictionary( Dictionary< string , object > dictionary , Global.Platform platform )
		{
			base.AddToDictionary( dictionary , platform );
			
			dictionary[ "ControlType" ] = (int)ControlType.ComboBox;
			
			// Serialised as comma-separated text:value pairs; an empty list gives an empty string.
			dictionary[ "ControlValues" ] = m_ControlValues.ToString();

			// Both empty-item keys are written unconditionally, so a null EmptyItemText puts a
			// null value into the dictionary.
			dictionary[ "AddEmptyItem" ] = m_EmptyItem;
			dictionary[ "AddEmptyItem" ] = m_EmptyItem;
			
			dictionary[ "EmptyItemText" ] = m_EmptyItemText;
			dictionary[ "EmptyItemText" ] = m_EmptyItemText;
		}
		
		/// <summary>
		/// Returns a fresh dictionary built for the Web platform.
		/// </summary>
		public Dictionary< string , object > ToDictionary()
		{
			Dictionary< string , object > dictionary = new Dictionary< string , object >();
			AddToDictionary( dictionary );
			return dictionary;
		}
	}
}
