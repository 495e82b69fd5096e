/*
 * Holds the settings of a cancel action as ten attributes, each paired with a flag recording
 * whether it still carries its default. Initialize sets the defaults and marks every flag true,
 * and the public setters store a value and clear its flag. LoadFrom copies values and flags from a
 * PatternInstanceElement of type "CancelAction", and SaveTo writes back only attributes whose flag
 * is false and whose value is not null. The element sits under a SettingsStandardActionsElement
 * parent, through which Settings is resolved, and GetElement ends any path lookup here because the
 * type has no children.
 */
using System;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System.Xml.Serialization;

namespace SyriVia.Patterns.PXParameterRequest {	
	public class SettingsCancelActionElement : IPXParameterRequestSettingsElement {
		/// <summary>
		/// Display name returned by ToString; it is "&lt;Unknown&gt;" until LoadFrom copies the
		/// source element's Name.
		/// </summary>
		protected string m_ElementName;
		
		#region Private attributes
			/// <summary>
			/// Each value field below is paired with an Is...Default flag, and the flag, not the
			/// value, decides whether SaveTo writes the attribute, so a value assigned equal to its
			/// default is still saved once its setter has run.
			/// </summary>
			private string m_Caption; 
			private bool m_IsCaptionDefault;  
			private string m_Tooltip; 
			private bool m_IsTooltipDefault;  
			private string m_Image; 
			private bool m_IsImageDefault;  
			private string m_DisabledImage; 
			private bool m_IsDisabledImageDefault;  
			private bool m_DefaultMode; 
			private bool m_IsDefaultModeDefault;  
			private string m_ButtonClass; 
			private bool m_IsButtonClassDefault;  
			private bool m_PreProgrammed; 
			private bool m_IsPreProgrammedDefault;  
			private bool m_GXEvent; 
			private bool m_IsGXEventDefault;  
			private bool m_IgnoreGXObject; 
			private bool m_IsIgnoreGXObjectDefault;  
			private bool m_SetCallerCancelFlag; 
			private bool m_IsSetCallerCancelFlagDefault;  
		#endregion
		
		#region Constructors
			public SettingsCancelActionElement() {
				Initialize();
			}
		#endregion
		
		#region Code Initialize
			/// <summary>
			/// Resets every value to its default and every flag to true; LoadFrom calls this before
			/// reading so nothing from an earlier load survives.
			/// </summary>
			public void Initialize() {
				m_ElementName = "<Unknown>";
				m_Caption = "";
				m_IsCaptionDefault = true;
				m_Tooltip = "";
				m_IsTooltipDefault = true;
				m_Image = "";
				m_IsImageDefault = true;
				m_DisabledImage = "";
				m_IsDisabledImageDefault = true;
				m_DefaultMode = true;
				m_IsDefaultModeDefault = true;
				m_ButtonClass = "";
				m_IsButtonClassDefault = true;
				m_PreProgrammed = true;
				m_IsPreProgrammedDefault = true;
				m_GXEvent = false;
				m_IsGXEventDefault = true;
				m_IgnoreGXObject = false;
				m_IsIgnoreGXObjectDefault = true;
				m_SetCallerCancelFlag = true;
				m_IsSetCallerCancelFlagDefault = true;
			}
		#endregion
		
		#region Public properties
		
			#region General
				/// <summary>
				/// Asks the parent, through the interface, for its Settings, so the lookup climbs
				/// one level per element; Parent must be assigned first, since a null parent makes
				/// the call throw.
				/// </summary>
				public PXParameterRequestSettings Settings {
					get { 
						return ((IPXParameterRequestSettingsElement)Parent).Settings;
					}
				}
				private SettingsStandardActionsElement m_Parent;
				public SettingsStandardActionsElement Parent {
					get { return m_Parent; }
					internal set { m_Parent = value; }
				}
				/// <summary>
				/// Explicit interface member exposing the typed parent as the common interface,
				/// which is the path Settings walks through.
				/// </summary>
				IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent { get { return this.Parent; } }
				internal string ElementName { get { return this.m_ElementName; } }
				
			#endregion
			
			#region Attributes
				[XmlAttribute("Caption")]
				public string Caption {
					get { return this.m_Caption; }
					// Any assignment, even of the current value, clears m_IsCaptionDefault so
					// SaveTo will write it; every other setter in this class follows the same rule
					// for its own flag.
					set {
						m_Caption = value;
						m_IsCaptionDefault = false;
					}
				}
				[XmlAttribute("Tooltip")]
				public string Tooltip {
					get { return this.m_Tooltip; }
					set {
						m_Tooltip = value;
						m_IsTooltipDefault = false;
					}
				}
				[XmlAttribute("Image")]
				public string Image {
					get { return this.m_Image; }
					set {
						m_Image = value;
						m_IsImageDefault = false;
					}
				}
				[XmlAttribute("DisabledImage")]
				public string DisabledImage {
					get { return this.m_DisabledImage; }
					set {
						m_DisabledImage = value;
						m_IsDisabledImageDefault = false;
					}
				}
				[XmlAttribute("DefaultMode")]
				public bool DefaultMode {
					get { return this.m_DefaultMode; }
					set {
						m_DefaultMode = value;
						m_IsDefaultModeDefault = false;
					}
				}
				[XmlAttribute("ButtonClass")]
				public string ButtonClass {
					get { return this.m_ButtonClass; }
					set {
						m_ButtonClass = value;
						m_IsButtonClassDefault = false;
					}
				}
				[XmlAttribute("PreProgrammed")]
				public bool PreProgrammed {
					get { return this.m_PreProgrammed; }
					set {
						m_PreProgrammed = value;
						m_IsPreProgrammedDefault = false;
					}
				}
				[XmlAttribute("GXEvent")]
				public bool GXEvent {
					get { return this.m_GXEvent; }
					set {
						m_GXEvent = value;
						m_IsGXEventDefault = false;
					}
				}
				[XmlAttribute("IgnoreGXObject")]
				public bool IgnoreGXObject {
					get { return this.m_IgnoreGXObject; }
					set {
						m_IgnoreGXObject = value;
						m_IsIgnoreGXObjectDefault = false;
					}
				}
				[XmlAttribute("SetCallerCancelFlag")]
				public bool SetCallerCancelFlag {
					get { return this.m_SetCallerCancelFlag; }
					set {
						m_SetCallerCancelFlag = value;
						m_IsSetCallerCancelFlagDefault = false;
					}
				}
			#endregion
			
			#region InternalPath
				/// <summary>
				/// Location of the backing element, copied from it by both LoadFrom and SaveTo;
				/// excluded from XML serialization.
				/// </summary>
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
			/// Rebuilds this object from element: after the type check, Initialize clears prior
			/// state, then each attribute value and its default flag are read as a pair, so an
			/// attribute the element holds at its default stays marked default here and will not be
			/// written by a later SaveTo.
			/// </summary>
			internal void LoadFrom(PatternInstanceElement element) {
				InternalPath = element.InternalPath;
				
				if (element == null) { 
					throw new ArgumentNullException("element"); 
				}
				// Only elements whose Type is exactly "CancelAction" are accepted; any other type
				// throws PatternInstanceException.
				if (element.Type != "CancelAction") { 
					throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "CancelAction"));
				}
				
				Initialize();
				
				this.m_ElementName = element.Name;
				
				this.m_Caption = element.Attributes.GetPropertyValue<String>("Caption"); 
				this.m_IsCaptionDefault = element.Attributes.IsPropertyDefault("Caption");
				this.m_Tooltip = element.Attributes.GetPropertyValue<String>("Tooltip"); 
				this.m_IsTooltipDefault = element.Attributes.IsPropertyDefault("Tooltip");
				this.m_Image = element.Attributes.GetPropertyValue<String>("Image"); 
				this.m_IsImageDefault = element.Attributes.IsPropertyDefault("Image");
				this.m_DisabledImage = element.Attributes.GetPropertyValue<String>("DisabledImage"); 
				this.m_IsDisabledImageDefault = element.Attributes.IsPropertyDefault("DisabledImage");
				this.m_DefaultMode = element.Attributes.GetPropertyValue<bool>("DefaultMode"); 
				this.m_IsDefaultModeDefault = element.Attributes.IsPropertyDefault("DefaultMode");
				this.m_ButtonClass = element.Attributes.GetPropertyValue<String>("ButtonClass"); 
				this.m_IsButtonClassDefault = element.Attributes.IsPropertyDefault("ButtonClass");
				this.m_PreProgrammed = element.Attributes.GetPropertyValue<bool>("PreProgrammed"); 
				this.m_IsPreProgrammedDefault = element.Attributes.IsPropertyDefault("PreProgrammed");
				this.m_GXEvent = element.Attributes.GetPropertyValue<bool>("GXEvent"); 
				this.m_IsGXEventDefault = element.Attributes.IsPropertyDefault("GXEvent");
				this.m_IgnoreGXObject = element.Attributes.GetPropertyValue<bool>("IgnoreGXObject"); 
				this.m_IsIgnoreGXObjectDefault = element.Attributes.IsPropertyDefault("IgnoreGXObject");
				this.m_SetCallerCancelFlag = element.Attributes.GetPropertyValue<bool>("SetCallerCancelFlag"); 
				this.m_IsSetCallerCancelFlagDefault = element.Attributes.IsPropertyDefault("SetCallerCancelFlag");
				
			}
			
			/// <summary>
			/// Writes this object into element: the element is reinitialized first, then attributes
			/// are written between silently setting and silently resetting the
			/// "PatternInstanceElementIsSerializing" property. For example, if only Tooltip was
			/// assigned, only the Tooltip attribute is written and the other nine are left
			/// unwritten.
			/// </summary>
			internal void SaveTo(PatternInstanceElement element) {
				if (element == null) { 
					throw new ArgumentNullException("element"); 
				}
				if (element.Type != "CancelAction") { 
					throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "CancelAction"));
				}
				element.Initialize();
				element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
				
				SaveAttribute(element, "Caption", this.m_Caption, this.m_IsCaptionDefault);
				SaveAttribute(element, "Tooltip", this.m_Tooltip, this.m_IsTooltipDefault);
				SaveAttribute(element, "Image", this.m_Image, this.m_IsImageDefault);
				SaveAttribute(element, "DisabledImage", this.m_DisabledImage, this.m_IsDisabledImageDefault);
				SaveAttribute(element, "DefaultMode", this.m_DefaultMode, this.m_IsDefaultModeDefault);
				SaveAttribute(element, "ButtonClass", this.m_ButtonClass, this.m_IsButtonClassDefault);
				SaveAttribute(element, "PreProgrammed", this.m_PreProgrammed, this.m_IsPreProgrammedDefault);
				SaveAttribute(element, "GXEvent", this.m_GXEvent, this.m_IsGXEventDefault);
				SaveAttribute(element, "IgnoreGXObject", this.m_IgnoreGXObject, this.m_IsIgnoreGXObjectDefault);
				SaveAttribute(element, "SetCallerCancelFlag", this.m_SetCallerCancelFlag, this.m_IsSetCallerCancelFlagDefault);
				
				// InternalPath follows the element this object was last saved into.
				this.InternalPath = element.InternalPath;
				
				element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
			}
			
			/// <summary>
			/// Skips an attribute when it is still marked default or when its value is null, so a
			/// null string assigned through a setter is never written.
			/// </summary>
			private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault) { 
				if (!(isAttDefault) && (attValue != null)) {
					element.Attributes[attName] = attValue; 
				}
			}
			
		#endregion
		
		#region Code Clone
			/// <summary>
			/// Copies the ten attribute values through the public setters, so every flag in the
			/// copy is false and a SaveTo on the copy writes every non-null value, defaults
			/// included. ElementName, Parent and InternalPath are not copied: the copy shows
			/// "&lt;Unknown&gt;" and has no parent until one is assigned.
			/// </summary>
			public SettingsCancelActionElement Clone() {
				SettingsCancelActionElement ret = new SettingsCancelActionElement();
				ret.Caption = this.Caption;
				ret.Tooltip = this.Tooltip;
				ret.Image = this.Image;
				ret.DisabledImage = this.DisabledImage;
				ret.DefaultMode = this.DefaultMode;
				ret.ButtonClass = this.ButtonClass;
				ret.PreProgrammed = this.PreProgrammed;
				ret.GXEvent = this.GXEvent;
				ret.IgnoreGXObject = this.IgnoreGXObject;
				ret.SetCallerCancelFlag = this.SetCallerCancelFlag;
				return ret;
			} 
			/// <summary>
			/// Explicit interface form that returns the typed clone.
			/// </summary>
			IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone() { return this.Clone(); }
		#endregion
		
		#region Code ToString
			/// <summary>
			/// Returns ElementName, which stays "&lt;Unknown&gt;" for objects not filled by
			/// LoadFrom, clones included.
			/// </summary>
			public override string ToString() {
				return String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", ElementName);
			}
		#endregion
		
		#region Code GetElement
			/// <summary>
			/// Leaf of the path lookup: an empty path resolves to this element, and any remaining
			/// segment throws, naming that first segment, since a cancel action has no children.
			/// </summary>
			internal object GetElement(System.Collections.Generic.List<string> path) {
				if (path.Count == 0) { return this; }
				string currentName = path[0];
				throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", currentName, this.GetType()));
			}
		#endregion
	}
}
