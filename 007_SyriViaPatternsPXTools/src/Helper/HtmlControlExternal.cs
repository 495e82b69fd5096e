/*
 * Describes a user-defined control named by the controlType attribute of the node's controlInfo
 * child. The constructor resolves that name once, either to a fixed renamed type or to a matching
 * user control definition. AddToDictionary writes the type name as a string and, when a definition
 * was found, its custom properties.
 */
using System.Xml;
using Artech.Genexus.Common.Services;
using System.Collections.Generic;
using Artech.Common.Helpers;

namespace SyriVia.Patterns.PXTools.Helper
{
	public class HtmlControlExternal : HtmlControlInfo
	{
		private Artech.Genexus.Common.Services.ControlDefinition m_Control;
		private string m_GeneXusControlType = "";
		
		public HtmlControlExternal( XmlNode node ) : base( node )
		{
			bool workout = false;
			string ControlType = Global.AttributeValue( m_Node.SelectSingleNode( "controlInfo" ) , "controlType" );
			m_GeneXusControlType = ControlType;
			
			// The one name handled here is renamed and skips the definition lookup, so m_Control
			// stays null and no custom properties are written for it.
			switch( ControlType )
			{
				case "Password Quality Checker":
					m_GeneXusControlType = "PXTools Password Quality Checker";
					workout = true;
					break;
			}
			if( ! workout )
			{
				// The first definition that is included in control info and whose Description
				// equals the name wins; if none matches, m_Control stays null.
				foreach( Artech.Genexus.Common.Services.ControlDefinition control in Artech.Genexus.Common.Services.GenexusBLServices.UserControlsManager.ControlDefinitionCollection )
				{
					if( ( control.IncludeInControlInfo ) && ( control.Description == ControlType ) )
					{
						m_Control = control;
						workout = true;
						break;
					}
				}
			}
		}
		
		public override void AddToDictionary( Dictionary< string , object > dictionary )
		{
			AddToDictionary( dictionary , Global.Platform.Web );
		}

		public override void AddToDictionary( Dictionary< string , object > dictionary , Global.Platform platform )
		{
			base.AddToDictionary( dictionary , platform );
			
			dictionary[ "ControlType" ] = m_GeneXusControlType;
			dictionary[ "ControlType" ] = m_GeneXusControlType;
			
			if( m_Control != null )
				Global.AttributeCustomProperties( m_Node.SelectSingleNode( "controlInfo" ) , m_Control.Name , dictionary , platform );
		}
	}
}
