/*
 * Describes a static list box as a list of text and value pairs, and writes it into a property
 * dictionary after the base class entries, defaulting to the Web platform.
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
	public class HtmlControlListbox : HtmlControlInfo
	{
		/// <summary>
		/// Exposed only by a getter, so callers add items to this same instance, and each
		/// AddToDictionary call serialises its current contents.
		/// </summary>
		private HtmlControlValues m_ControlValues = new HtmlControlValues();

		public HtmlControlListbox()
		{
		}
		
		public HtmlControlListbox( XmlNode node ) : base( node )
		{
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
			
			dictionary[ "ControlType" ] = (int)ControlType.ListBox;
			dictionary[ "ControlType" ] = (int)ControlType.ListBox;
			
			// Written as comma-separated text:value pairs, or as an empty string when no items
			// were added.
			dictionary[ "ControlValues" ] = m_ControlValues.ToString();
			dictionary[ "ControlValues" ] = m_ControlValues.ToString();
		}
	}
}
