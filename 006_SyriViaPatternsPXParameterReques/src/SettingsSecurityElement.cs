/*
 * Holds security settings, three attributes each paired with a default flag, plus a collection of
 * SettingsParameterElement children, for a "Security" element under PXParameterRequestSettings.
 * Initialize resets the attributes and replaces the collection with a new empty one owned by this
 * element. LoadFrom reads the attributes and then builds one parameter per child of the source's
 * "Parameters" element, and SaveTo writes them back in the same shape. Clone copies the parameters
 * deeply, and GetElement resolves paths of a "Parameters" segment followed by an indexed
 * "Parameter" segment.
 */
using System;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System.Xml.Serialization;

namespace SyriVia.Patterns.PXParameterRequest {	
	public class SettingsSecurityElement : IPXParameterRequestSettingsElement {
		protected string m_ElementName;
		
		#region Private attributes
			private bool m_Enabled; 
			private bool m_IsEnabledDefault;  
			private string m_Check; 
			private bool m_IsCheckDefault;  
			private string m_NotAuthorized; 
			private bool m_IsNotAuthorizedDefault;  
		#endregion
		
		#region Child elements
			/// <summary>
			/// Collection of parameters, recreated by every Initialize with its parent link and
			/// element name set.
			/// </summary>
			private SettingsParametersElement m_Parameters;
		#endregion
		
		#region Constructors
			public SettingsSecurityElement() {
				Initialize();
			}
		#endregion
		
		#region Code Initialize
			/// <summary>
			/// A new empty Parameters collection is created on each call, so LoadFrom appends
			/// loaded parameters to an empty list rather than to ones from an earlier load.
			/// </summary>
			public void Initialize() {
				m_ElementName = "<Unknown>";
				m_Enabled = true;
				m_IsEnabledDefault = true;
				m_Check = "";
				m_IsCheckDefault = true;
				m_NotAuthorized = "";
				m_IsNotAuthorizedDefault = true;
				
				m_Parameters = new SettingsParametersElement();
				m_Parameters.Parent = this;
				m_Parameters.ElementName = "Parameters";
			}
		#endregion
		
		#region Public properties
		
			#region General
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
				[XmlAttribute("Enabled")]
				public bool Enabled {
					get { return this.m_Enabled; }
					// Any assignment clears the flag; since Enabled defaults to true, assigning
					// true explicitly still makes SaveTo write it. Check and NotAuthorized follow
					// the same rule.
					set {
						m_Enabled = value;
						m_IsEnabledDefault = false;
					}
				}
				[XmlAttribute("Check")]
				public string Check {
					get { return this.m_Check; }
					set {
						m_Check = value;
						m_IsCheckDefault = false;
					}
				}
				[XmlAttribute("NotAuthorized")]
				public string NotAuthorized {
					get { return this.m_NotAuthorized; }
					set {
						m_NotAuthorized = value;
						m_IsNotAuthorizedDefault = false;
					}
				}
			#endregion
			
			#region Child elements
				/// <summary>
				/// Serialized as an array whose items are named "Parameter"; the property is
				/// read-only, since the instance is created and replaced only by Initialize.
				/// </summary>
				[XmlArrayItem("Parameter", typeof(SettingsParameterElement))]
				public SettingsParametersElement Parameters {
					get { return this.m_Parameters; } 
				}
				/// <summary>
				/// Creates an empty parameter, appends it to Parameters and returns it for the
				/// caller to fill in.
				/// </summary>
				public SettingsParameterElement AddParameter() { 
					SettingsParameterElement ret = new SettingsParameterElement();
					Parameters.Add(ret);
					return ret;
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
			/// After the type check and Initialize, attributes are read as value and flag pairs,
			/// then children are scanned by name.
			/// </summary>
			internal void LoadFrom(PatternInstanceElement element) {
				InternalPath = element.InternalPath;
				
				if (element == null) { 
					throw new ArgumentNullException("element"); 
				}
				if (element.Type != "Security") { 
					throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Security"));
				}
				
				Initialize();
				
				this.m_ElementName = element.Name;
				
				this.m_Enabled = element.Attributes.GetPropertyValue<bool>("Enabled"); 
				this.m_IsEnabledDefault = element.Attributes.IsPropertyDefault("Enabled");
				this.m_Check = element.Attributes.GetPropertyValue<String>("Check"); 
				this.m_IsCheckDefault = element.Attributes.IsPropertyDefault("Check");
				this.m_NotAuthorized = element.Attributes.GetPropertyValue<String>("NotAuthorized"); 
				this.m_IsNotAuthorizedDefault = element.Attributes.IsPropertyDefault("NotAuthorized");
				
				// Only a child named "Parameters" is read; any other child name is ignored. Each
				// of its children becomes a new SettingsParameterElement, loaded and appended in
				// source order, so index 0 in Parameters matches the first child.
				foreach (PatternInstanceElement child in element.Children) {
					switch (child.Name) {
						case "Parameters":
							foreach (PatternInstanceElement element_Parameter in child.Children) {
								SettingsParameterElement settingsElement_Parameter = new SettingsParameterElement();
								settingsElement_Parameter.LoadFrom(element_Parameter);
								this.Parameters.Add(settingsElement_Parameter);
							}
						break;
					}
				}
				
			}
			
			/// <summary>
			/// Reinitializes element, writes non-default attributes, then adds one "Parameter"
			/// child under element's "Parameters" child per entry in Parameters, in list order, and
			/// saves each entry into it; all of this runs while
			/// "PatternInstanceElementIsSerializing" is silently set.
			/// </summary>
			internal void SaveTo(PatternInstanceElement element) {
				if (element == null) { 
					throw new ArgumentNullException("element"); 
				}
				if (element.Type != "Security") { 
					throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Security"));
				}
				element.Initialize();
				element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
				
				SaveAttribute(element, "Enabled", this.m_Enabled, this.m_IsEnabledDefault);
				SaveAttribute(element, "Check", this.m_Check, this.m_IsCheckDefault);
				SaveAttribute(element, "NotAuthorized", this.m_NotAuthorized, this.m_IsNotAuthorizedDefault);
				
				if (this.m_Parameters != null) {
					PatternInstanceElement elem_Parameters;
					foreach (var currentElement_Parameters in this.Parameters) {
						elem_Parameters = element.Children["Parameters"].Children.AddNewElement("Parameter");
						currentElement_Parameters.SaveTo(elem_Parameters);
					}
				}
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
			/// Copies the three attributes through the setters, marking them explicitly set, and
			/// clones each parameter into the new collection, so the copy shares no parameter
			/// objects with this one.
			/// </summary>
			public SettingsSecurityElement Clone() {
				SettingsSecurityElement ret = new SettingsSecurityElement();
				ret.Enabled = this.Enabled;
				ret.Check = this.Check;
				ret.NotAuthorized = this.NotAuthorized;
				foreach (var currentParameter in this.Parameters) { 
					ret.Parameters.Add(currentParameter.Clone());				
				}
				return ret;
			} 
			IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone() { return this.Clone(); }
		#endregion
		
		#region Code ToString
			/// <summary>
			/// Fixed text "Security", independent of ElementName.
			/// </summary>
			public override string ToString() {
				return "Security";
			}
		#endregion
		
		#region Code GetElement
			/// <summary>
			/// Consumes segments from the front of path, changing the caller's list. Example: for a
			/// path holding only "Parameters" the collection itself is returned; for "Parameters"
			/// followed by a segment that parses to name "Parameter" and index 1, both segments are
			/// removed and Parameters[1].GetElement gets the remainder, which returns that
			/// parameter when nothing is left.
			/// </summary>
			internal object GetElement(System.Collections.Generic.List<string> path) {
				if (path.Count == 0) { return this; }
				string pathFirstChildName;
				int pathFirstChildIndex;
				PXParameterRequestSettings.ParseChildPath(path[0], out pathFirstChildName, out pathFirstChildIndex);
				path.RemoveAt(0);
				string currentName; int currentIndex;
				switch (pathFirstChildName) { 
					case "Parameters":
						if (path.Count == 0) { return this.Parameters; }
						PXParameterRequestSettings.ParseChildPath(path[0], out currentName, out currentIndex);
						// Under Parameters only "Parameter" segments are valid; any other name
						// throws with both names joined by "/".
						if (currentName != "Parameter")
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", pathFirstChildName + "/" + currentName, this.GetType()));
						path.RemoveAt(0);
					// An index below 0, or at or past Count, returns null rather than throwing.
					return (this.Parameters != null && currentIndex >= 0 && currentIndex < this.Parameters.Count) ? this.Parameters[currentIndex].GetElement(path) : null;
				}
				// A first segment other than "Parameters" throws.
				throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", pathFirstChildName, this.GetType()));
			}
		#endregion
	}
}
