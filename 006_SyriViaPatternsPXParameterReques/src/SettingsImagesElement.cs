/*
 * Holds four image-related string attributes, each with a flag recording whether it still has its
 * default, for an element of type "Images" directly under PXParameterRequestSettings. Initialize
 * sets every value to an empty string and every flag to true, and setters clear the flag of the
 * value they store. LoadFrom reads value and flag pairs from a PatternInstanceElement, and SaveTo
 * writes back only non-default, non-null values. Path lookups end here because the element has no
 * children.
 */
using System;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System.Xml.Serialization;

namespace SyriVia.Patterns.PXParameterRequest {	
	public class SettingsImagesElement : IPXParameterRequestSettingsElement {
		protected string m_ElementName;
		
		#region Private attributes
			/// <summary>
			/// Every value field has an Is...Default partner; SaveTo writes a value only when its
			/// partner is false.
			/// </summary>
			private string m_ButtonLeft; 
			private bool m_IsButtonLeftDefault;  
			private string m_ButtonBackground; 
			private bool m_IsButtonBackgroundDefault;  
			private string m_ButtonRight; 
			private bool m_IsButtonRightDefault;  
			private string m_Prompt; 
			private bool m_IsPromptDefault;  
		#endregion
		
		#region Constructors
			public SettingsImagesElement() {
				Initialize();
			}
		#endregion
		
		#region Code Initialize
			/// <summary>
			/// Called by the constructor and again by LoadFrom, so a reload starts from empty
			/// strings with all flags true.
			/// </summary>
			public void Initialize() {
				m_ElementName = "<Unknown>";
				m_ButtonLeft = "";
				m_IsButtonLeftDefault = true;
				m_ButtonBackground = "";
				m_IsButtonBackgroundDefault = true;
				m_ButtonRight = "";
				m_IsButtonRightDefault = true;
				m_Prompt = "";
				m_IsPromptDefault = true;
			}
		#endregion
		
		#region Public properties
		
			#region General
				/// <summary>
				/// Resolves Settings by asking the PXParameterRequestSettings parent, through the
				/// interface, for its own Settings; Parent must be set before this is read.
				/// </summary>
				public PXParameterRequestSettings Settings {
					get { 
						return ((IPXParameterRequestSettingsElement)Parent).Settings;
					}
				}
				private PXParameterRequestSettings m_Parent;
				public PXParameterRequestSettings Parent {
					get { return m_Parent; }
					internal set { m_Parent = value; }
				}
				IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent { get { return this.Parent; } }
				internal string ElementName { get { return this.m_ElementName; } }
				
			#endregion
			
			#region Attributes
				[XmlAttribute("ButtonLeft")]
				public string ButtonLeft {
					get { return this.m_ButtonLeft; }
					// Assigning clears the default flag even for an empty string, so "" is then
					// written by SaveTo; the three setters below follow the same rule.
					set {
						m_ButtonLeft = value;
						m_IsButtonLeftDefault = false;
					}
				}
				[XmlAttribute("ButtonBackground")]
				public string ButtonBackground {
					get { return this.m_ButtonBackground; }
					set {
						m_ButtonBackground = value;
						m_IsButtonBackgroundDefault = false;
					}
				}
				[XmlAttribute("ButtonRight")]
				public string ButtonRight {
					get { return this.m_ButtonRight; }
					set {
						m_ButtonRight = value;
						m_IsButtonRightDefault = false;
					}
				}
				[XmlAttribute("Prompt")]
				public string Prompt {
					get { return this.m_Prompt; }
					set {
						m_Prompt = value;
						m_IsPromptDefault = false;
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
			/// Checks that element is of type "Images", resets state, then copies each attribute
			/// value together with whether the element still holds it at its default.
			/// </summary>
			internal void LoadFrom(PatternInstanceElement element) {
				InternalPath = element.InternalPath;
				
				if (element == null) { 
					throw new ArgumentNullException("element"); 
				}
				if (element.Type != "Images") { 
					throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Images"));
				}
				
				Initialize();
				
				this.m_ElementName = element.Name;
				
				this.m_ButtonLeft = element.Attributes.GetPropertyValue<String>("ButtonLeft"); 
				this.m_IsButtonLeftDefault = element.Attributes.IsPropertyDefault("ButtonLeft");
				this.m_ButtonBackground = element.Attributes.GetPropertyValue<String>("ButtonBackground"); 
				this.m_IsButtonBackgroundDefault = element.Attributes.IsPropertyDefault("ButtonBackground");
				this.m_ButtonRight = element.Attributes.GetPropertyValue<String>("ButtonRight"); 
				this.m_IsButtonRightDefault = element.Attributes.IsPropertyDefault("ButtonRight");
				this.m_Prompt = element.Attributes.GetPropertyValue<String>("Prompt"); 
				this.m_IsPromptDefault = element.Attributes.IsPropertyDefault("Prompt");
				
			}
			
			/// <summary>
			/// Reinitializes element and writes only attributes whose flag is false and whose value
			/// is non-null, with the "PatternInstanceElementIsSerializing" property set silently
			/// during the writes and reset silently afterwards.
			/// </summary>
			internal void SaveTo(PatternInstanceElement element) {
				if (element == null) { 
					throw new ArgumentNullException("element"); 
				}
				if (element.Type != "Images") { 
					throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Images"));
				}
				element.Initialize();
				element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
				
				SaveAttribute(element, "ButtonLeft", this.m_ButtonLeft, this.m_IsButtonLeftDefault);
				SaveAttribute(element, "ButtonBackground", this.m_ButtonBackground, this.m_IsButtonBackgroundDefault);
				SaveAttribute(element, "ButtonRight", this.m_ButtonRight, this.m_IsButtonRightDefault);
				SaveAttribute(element, "Prompt", this.m_Prompt, this.m_IsPromptDefault);
				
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
			/// Copies the four values through the setters, so the copy treats all of them as
			/// explicitly set; Parent and InternalPath stay unset.
			/// </summary>
			public SettingsImagesElement Clone() {
				SettingsImagesElement ret = new SettingsImagesElement();
				ret.ButtonLeft = this.ButtonLeft;
				ret.ButtonBackground = this.ButtonBackground;
				ret.ButtonRight = this.ButtonRight;
				ret.Prompt = this.Prompt;
				return ret;
			} 
			IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone() { return this.Clone(); }
		#endregion
		
		#region Code ToString
			/// <summary>
			/// Always the fixed text "Images", independent of ElementName.
			/// </summary>
			public override string ToString() {
				return "Images";
			}
		#endregion
		
		#region Code GetElement
			/// <summary>
			/// An empty path returns this element; any segment left over throws, because Images has
			/// no children.
			/// </summary>
			internal object GetElement(System.Collections.Generic.List<string> path) {
				if (path.Count == 0) { return this; }
				string currentName = path[0];
				throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", currentName, this.GetType()));
			}
		#endregion
	}
}
