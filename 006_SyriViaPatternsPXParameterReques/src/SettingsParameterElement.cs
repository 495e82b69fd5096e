/*
 * Holds a single Name attribute, with a flag recording whether it is still the default, for a
 * "Parameter" element owned by a SettingsSecurityElement. LoadFrom and SaveTo move the value and
 * flag between this object and a PatternInstanceElement, writing Name only when it has been set
 * and is not null, and ToString shows Name.
 */
using System;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System.Xml.Serialization;

namespace SyriVia.Patterns.PXParameterRequest {	
	public class SettingsParameterElement : IPXParameterRequestSettingsElement {
		protected string m_ElementName;
		
		#region Private attributes
			private string m_Name; 
			private bool m_IsNameDefault;  
		#endregion
		
		#region Constructors
			public SettingsParameterElement() {
				Initialize();
			}
		#endregion
		
		#region Code Initialize
			public void Initialize() {
				m_ElementName = "<Unknown>";
				// Default is an empty string with the flag true, so an untouched parameter writes
				// no Name attribute.
				m_Name = "";
				m_IsNameDefault = true;
			}
		#endregion
		
		#region Public properties
		
			#region General
				/// <summary>
				/// Settings comes from the SettingsSecurityElement parent, which in turn asks its
				/// own parent; Parent must be assigned first.
				/// </summary>
				public PXParameterRequestSettings Settings {
					get { 
						return ((IPXParameterRequestSettingsElement)Parent).Settings;
					}
				}
				private SettingsSecurityElement m_Parent;
				public SettingsSecurityElement Parent {
					get { return m_Parent; }
					internal set { m_Parent = value; }
				}
				IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent { get { return this.Parent; } }
				internal string ElementName { get { return this.m_ElementName; } }
				
			#endregion
			
			#region Attributes
				[XmlAttribute("Name")]
				public string Name {
					get { return this.m_Name; }
					// Setting Name, even to "", clears the default flag so SaveTo writes it.
					set {
						m_Name = value;
						m_IsNameDefault = false;
					}
				}
			#endregion
			
			#region InternalPath
				private string m_InternalPath;
				[XmlIgnore]
				public string InternalPath { 
					get { return this.m_InternalPath; }
					internal set { m_InternalPath = value; }
				}
			#endregion
			
		#endregion
		
		#region SaveTo / LoadFrom
			/// <summary>
			/// Accepts only elements of type "Parameter"; SettingsSecurityElement.LoadFrom calls
			/// this for each child of its "Parameters" element, so a child of another type aborts
			/// that whole load with PatternInstanceException.
			/// </summary>
			internal void LoadFrom(PatternInstanceElement element) {
				InternalPath = element.InternalPath;
				
				if (element == null) { 
					throw new ArgumentNullException("element"); 
				}
				if (element.Type != "Parameter") { 
					throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Parameter"));
				}
				
				Initialize();
				
				this.m_ElementName = element.Name;
				
				this.m_Name = element.Attributes.GetPropertyValue<String>("Name"); 
				this.m_IsNameDefault = element.Attributes.IsPropertyDefault("Name");
				
			}
			
			/// <summary>
			/// Called by SettingsSecurityElement.SaveTo on a freshly added "Parameter" child.
			/// </summary>
			internal void SaveTo(PatternInstanceElement element) {
				if (element == null) { 
					throw new ArgumentNullException("element"); 
				}
				if (element.Type != "Parameter") { 
					throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Parameter"));
				}
				element.Initialize();
				element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
				
				SaveAttribute(element, "Name", this.m_Name, this.m_IsNameDefault);
				
				this.InternalPath = element.InternalPath;
				
				element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
			}
			
			private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault) { 
				if (!(isAttDefault) && (attValue != null)) {
					element.Attributes[attName] = attValue; 
				}
			}
			
		#endregion
		
		#region Code Clone
			/// <summary>
			/// The clone gets Name through the setter, so it counts as explicitly set even when
			/// empty; Parent is left unset.
			/// </summary>
			public SettingsParameterElement Clone() {
				SettingsParameterElement ret = new SettingsParameterElement();
				ret.Name = this.Name;
				return ret;
			} 
			IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone() { return this.Clone(); }
		#endregion
		
		#region Code ToString
			/// <summary>
			/// Shows the Name attribute, an empty string for a parameter never named.
			/// </summary>
			public override string ToString() {
				return String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", Name);
			}
		#endregion
		
		#region Code GetElement
			/// <summary>
			/// A parameter ends any path: an empty path returns it, and anything more throws.
			/// </summary>
			internal object GetElement(System.Collections.Generic.List<string> path) {
				if (path.Count == 0) { return this; }
				string currentName = path[0];
				throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", currentName, this.GetType()));
			}
		#endregion
	}
}
