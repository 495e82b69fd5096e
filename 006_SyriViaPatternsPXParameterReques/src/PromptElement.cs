/*
 * Models a prompt attached to a VariableElement. It holds a web panel reference, a call type,
 * optional parameters and conditional-calls children, and documentation. The web panel is kept
 * three ways: the object, a KBObjectReference and its name. The object and name are resolved
 * lazily from the reference through the instance's model, which needs a parent chain that reaches
 * an instance. Each attribute has a default flag: setters clear it, LoadFrom reads it from stored
 * properties, and SaveTo writes an attribute only when it is non-default and non-null.
 * CallTypeValue lists the call-type strings.
 */
namespace SyriVia.Patterns.PXParameterRequest
{
    using System;
    using Artech.Common.Collections;
    using Artech.Genexus.Common.Objects;
    using Artech.Architecture.Common.Objects;
    using Artech.Packages.Patterns;
    using System.Collections.Generic;
    using System.Globalization;
    using Artech.Packages.Patterns.Objects;
    using Artech.Common.Properties;
    using System.Drawing.Design;

    /// <summary />
    public class PromptElement : IPXParameterRequestInstanceElement
    {
        #region Instance variables

        /// <summary />
        protected string m_ElementName;
        /// <summary>
        /// Cached object and name; either may be null while the reference is set, in which case the
        /// getters fill them on first use.
        /// </summary>
        private WebPanel m_GxObject;
        private KBObjectReference m_GxObjectReference;
        private string m_GxObjectName;
        /// <summary>
        /// True until GxObject is assigned or loaded as non-default; while true, SaveTo does not
        /// write gxObjectReference.
        /// </summary>
        private Boolean m_IsGxObjectDefault;
        private string m_CallType;
        private Boolean m_IsCallTypeDefault;
        private ParametersElement m_Parameters;
        private PromptConditionalCallsElement m_ConditionalCalls;
        private DocumentationElement m_Documentation;
        private VariableElement m_Parent;
        private string m_InternalPath;
        
        #endregion //Instance variables

        #region Member functions

        #region Creation
        /// <summary />
        public PromptElement()
        {
            Initialize();
        }
        #endregion //Creation

        #region Initialization
        /// <summary />
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_GxObject = null;
            m_GxObjectReference = null;
            m_GxObjectName = null;
            m_IsGxObjectDefault = true;
            // A new prompt starts with the Rule on Control call type, still flagged as default, so
            // it is not saved unless changed.
            m_CallType = CallTypeValue.RuleOnControl;
            m_IsCallTypeDefault = true;
            // Both optional children stay null until they are assigned or loaded.
            m_Parameters = null;
            m_ConditionalCalls = null;
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }
        #endregion //Initialization
        
        #region Relations
        /// <summary />
        public PXParameterRequestInstance Instance
        {
            get 
            {
                // Resolves upward through the VariableElement parent, so it works only once the
                // prompt is attached.
                return ((IPXParameterRequestInstanceElement)Parent).Instance;
            }
        }

        /// <summary />
        public VariableElement Parent
        {
            get
            {
                return m_Parent;
            }
            internal set
            {
                m_Parent = value;
            }
        }
        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
        {
            get
            {
                return Parent;
            }
        }
        #endregion //Relations
        
        #region Attributes
        internal string ElementName
        {
            get
            {
                return m_ElementName;
            }
        }

        /// <summary />
        public WebPanel GxObject
        {
            get
            {
                // Example: after LoadFrom only the reference is set, so the first get looks the
                // object up in Instance.Model and caches it, and later gets return the cache. The
                // cast throws InvalidCastException if the reference resolves to an object that is
                // not a WebPanel.
                if (m_GxObject == null && m_GxObjectReference != null)
                {
                    m_GxObject = (WebPanel)m_GxObjectReference.GetKBObject(Instance.Model);
                }
                return m_GxObject;
            }
            set
            {
                // Keeps object, reference and name in step; assigning null clears all three but
                // still marks the value as non-default.
                m_GxObject = value;
                m_GxObjectReference = (value != null) ? new KBObjectReference(value) : null;
                m_GxObjectName = (value != null) ? value.Name : null;
                m_IsGxObjectDefault = false;
            }
        }
        /// <summary />
        public string GxObjectName
        {
            get
            {
                // The name is looked up through the model only when it is not cached, then kept
                // for later calls.
                if (m_GxObjectName == null && m_GxObjectReference != null)
                {
                    m_GxObjectName = m_GxObjectReference.GetName(Instance.Model);
                }
                return m_GxObjectName;
            }
        }
        /// <summary />
        public string CallType
        {
            get
            {
                return m_CallType;
            }
            set
            {
                // Any assignment, even of the current value, marks the call type as non-default,
                // so SaveTo writes it.
                m_CallType = value;
                m_IsCallTypeDefault = false;
            }
        }
        #endregion //Attributes

        #region Children
        /// <summary />
        public ParametersElement Parameters
        {
            get
            {
                return m_Parameters;
            }
            set
            {
                m_Parameters = value;
                // Adopts the new child by setting its Parent to this prompt; LoadFrom and Clone
                // assign only non-null values here.
                m_Parameters.Parent = this;
            }
        }


        /// <summary />
        public PromptConditionalCallsElement ConditionalCalls
        {
            get
            {
                return m_ConditionalCalls;
            }
            set
            {
                m_ConditionalCalls = value;
                m_ConditionalCalls.Parent = this;
            }
        }

        /// <summary />
        public DocumentationElement Documentation
        {
            get
            {
                return m_Documentation;
            }
        }
        /// <summary />
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement newTmpElement = new DocumentationContentElement();
            m_Documentation.Add(newTmpElement);
            return newTmpElement;
        }
        #endregion //Children

        #region InternalPath
        /// <summary />
        public string InternalPath
        {
            get
            {
                return m_InternalPath;
            }
            internal set
            {
                m_InternalPath = value;
            }
        }
        #endregion //InternalPath
        #region Serialization
        #region Load

        internal void LoadFrom(PatternInstanceElement element )
        {
            this.InternalPath = element.InternalPath;
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            if (element.Type != "Prompt")
            {
                throw new PatternInstanceException(
                    String.Format(
                        CultureInfo.CurrentCulture,
                        "Objects of class '{0}' can only be loaded from elements of type '{1}'",
                        this.GetType().FullName,
                        "Prompt"));
            }
            Initialize();
            m_ElementName = element.Name;
            // The reference value comes from gxObjectReference, and its default flag from the
            // gxObject property. The object and name stay null after Initialize, so the getters
            // resolve them on demand.
            this.m_GxObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>( "gxObjectReference" );
            this.m_IsGxObjectDefault = element.Attributes.IsPropertyDefault( "gxObject" );
            // callType supplies both the value and its default flag.
            this.m_CallType = element.Attributes.GetPropertyValue<string>( "callType" );
            this.m_IsCallTypeDefault = element.Attributes.IsPropertyDefault( "callType" );
            foreach (PatternInstanceElement childElement in element.Children)
            {
                // Each of parameters and conditionalCalls fills a single slot, so a later child of
                // the same name replaces an earlier one; unknown names are ignored.
                switch(childElement.Name)
                {
                    case "parameters":
                    {
                        ParametersElement newChildElement = new ParametersElement();
                        newChildElement.LoadFrom(childElement);
                        this.Parameters = newChildElement;
                        break;
                    }
                    case "conditionalCalls":
                    {
                        PromptConditionalCallsElement newChildElement = new PromptConditionalCallsElement();
                        newChildElement.LoadFrom(childElement);
                        this.ConditionalCalls = newChildElement;
                        break;
                    }
                    case "documentation":
                    {
                        foreach (PatternInstanceElement content in childElement.Children)
                        {
                            DocumentationContentElement newChild = new DocumentationContentElement();
                            newChild.LoadFrom(content);
                            this.Documentation.Add(newChild);
                        }
                        break;
                    }
                }
            }
        }
        #endregion //Load
        #region Save
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            if (element.Type != "Prompt")
            {
                throw new PatternInstanceException(
                    String.Format(
                        CultureInfo.CurrentCulture,
                        "Objects of class '{0}' can only be saved to elements of type '{1}'",
                        this.GetType().FullName,
                        "Prompt"));
            }
            element.Initialize();
            // The serializing flag is set silently before attributes are written and reset
            // silently at the end of SaveTo.
            element.Attributes.SilentSetPropertyValue( "PatternInstanceElementIsSerializing", true );
            // Attributes are written only when non-default and non-null, so a prompt left at its
            // defaults saves neither attribute.
            SaveAttribute( element, "gxObjectReference", this.m_GxObjectReference, m_IsGxObjectDefault );
            SaveAttribute( element, "callType", this.m_CallType, this.m_IsCallTypeDefault );
            // Optional children are written only when present, and LoadFrom leaves them null when
            // absent.
            if (m_Parameters != null)
            {
                PatternInstanceElement newChildElement = element.Children.AddNewElement( "parameters" );
                m_Parameters.SaveTo(newChildElement);
            }
            if (m_ConditionalCalls != null)
            {
                PatternInstanceElement newChildElement = element.Children.AddNewElement( "conditionalCalls" );
                m_ConditionalCalls.SaveTo(newChildElement);
            }
            if (this.m_Documentation != null)
            {
                if (this.m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement( "documentation" );
                }
                foreach (DocumentationContentElement child in this.Documentation)
                {
                    PatternInstanceElement newChildElement = element.Children["documentation"].Children.AddNewElement("content");
                    child.SaveTo(newChildElement);
                }
            }
            this.InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty( "PatternInstanceElementIsSerializing" );
        }
        private void SaveAttribute( PatternInstanceElement element, string attName, object attValue, bool isAttDefault )
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }
        #endregion //Save
        #endregion //Serialization

        #region Clone
        /// <summary />
        public PromptElement Clone()
        {
            PromptElement newClone = new PromptElement();
            // Going through the setters marks both values as non-default in the clone, so the
            // clone saves gxObjectReference and callType even where the source kept defaults.
            // Reading GxObject here may resolve it through the model, which needs this prompt's
            // parent chain when only the reference is set.
            newClone.GxObject = this.GxObject;
            newClone.CallType = this.CallType;
            if (this.Parameters != null)
            {
            
                newClone.Parameters = this.Parameters.Clone();
            }
            if (this.ConditionalCalls != null)
            {
            
                newClone.ConditionalCalls = this.ConditionalCalls.Clone();
            }
            foreach (DocumentationContentElement child in this.Documentation)
            {
                newClone.Documentation.Add( child.Clone() );
            }
			
            return newClone;
        }
        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
        {
            return Clone();
        }
		#endregion //Clone
		
		#region GetElement
		/// <summary>
		/// Consumes segments from the caller's list. parameters and conditionalCalls take no index
		/// and pass the rest of the path to their single child, giving null when that child is
		/// absent. documentation works as in the other elements, and unknown names throw
		/// PatternInstanceException.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string childElementName;
			int iter;
			PXParameterRequestInstance.ParseChildPath(path[0], out childElementName, out iter);
			path.RemoveAt(0);
			switch(childElementName)
			{
				case "parameters":
					if (Parameters != null)
						return Parameters.GetElement(path);
					break;
				case "conditionalCalls":
					if (ConditionalCalls != null)
						return ConditionalCalls.GetElement(path);
					break;
				case "documentation":
					if (path.Count == 0)
						return Documentation;
					string childElementName1;
					int iter1;
					PXParameterRequestInstance.ParseChildPath(path[0], out childElementName1, out iter1);
					if (childElementName1 != "content")
						throw new PatternInstanceException(String.Format(CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", childElementName + "/" + childElementName1, this.GetType()));
					path.RemoveAt(0);
					if (Documentation != null && iter1 >= 0 && iter1 < Documentation.Count)
						return Documentation[iter1].GetElement(path);
					break;
				default:
                    throw new PatternInstanceException(String.Format(CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", childElementName, this.GetType()));
			}
            return null;
		}
		#endregion //GetElement

        #region ToString
        /// <summary />
        public override string ToString()
        {
            // Reading GxObjectName may trigger a model lookup; with no web panel set,
            // String.Format renders the null name as empty, giving "Prompt ".
            return String.Format(CultureInfo.CurrentCulture, "Prompt {0}", this.GxObjectName);
        }
        #endregion //ToString

        #endregion //Member functions
        /// <summary>
        /// Call-type strings; Initialize uses RuleOnControl as the default, and the CallType setter
        /// stores any string without checking it against these.
        /// </summary>
        public static class CallTypeValue
        {
            /// <summary />
            public const string OnlyRule = "Only Rule";
            /// <summary />
            public const string RuleOnControl = "Rule on Control";
            /// <summary />
            public const string RuleForcedOnControl = "Rule Forced on Control";
        }

    }
}
