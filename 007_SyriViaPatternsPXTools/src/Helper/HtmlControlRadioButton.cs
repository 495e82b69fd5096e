/*
 * Describes a radio button group by its text and value pairs and its layout direction, and writes
 * them into a property dictionary after the base class entries. The one-argument AddToDictionary
 * uses the Web platform.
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
	public class HtmlControlRadioButton : HtmlControlInfo
	{
		/// <summary>
		/// Vertical unless changed through Direction.
		/// </summary>
		private RadioButtonDirection m_Direction = RadioButtonDirection.Vertical;
		/// <summary>
		/// Exposed only by a getter, so items are added to this instance through ControlValues.Add.
		/// </summary>
		private HtmlControlValues m_ControlValues = new HtmlControlValues();
		
		public HtmlControlRadioButton()
		{
		}
		
		public HtmlControlRadioButton( XmlNode node ) : base( node )
		{
		}
		
		public RadioButtonDirection Direction
		{
			get { return m_Direction; }
			set { m_Direction = value; }
		}
		
		public HtmlControlValues ControlValues
		{
			get { return m_ControlValues; }
		}
		
		public override void AddToDictionary( Dictionary< string , object > dictionary )
		{
			AddToDictionary( dictionary , Global.Platform.Web );
		}

		public override void AddToDictionary( Dictionary< string , object > dictionary , Global.Platform platform )
		{
			base.AddToDictionary( dictionary , platform );
			
			dictionary[ "ControlType" ] = (int)ControlType.RadioButton;
			dictionary[ "ControlType" ] = (int)ControlType.RadioButton;
			
			// Comma-separated text:value pairs, empty when no items were added.
			dictionary[ "ControlValues" ] = m_ControlValues.ToString();
			dictionary[ "ControlValues" ] = m_ControlValues.ToString();

			// Stored as the RadioButtonDirection value itself, while ControlType above is stored
			// as an int.
			dictionary[ "ControlDirection" ] = m_Direction;
			dictionary[ "ControlDirection" ] = m_Direction;
		}
	}
}
