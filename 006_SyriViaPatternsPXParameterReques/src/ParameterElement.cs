/*
 * Holds one Parameter element of the pattern instance: a name and an Instanced flag, each paired
 * with a flag that records whether it is still the default. The element is loaded from and saved
 * to a PatternInstanceElement of Type "Parameter" the same way the attribute element is, but it
 * has no children. The name may be an attribute or a variable name, and IsAttribute,
 * ParameterVariable and ParameterCondition derive their values from it through the Variables
 * helper.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Collections;
using Artech.Common.Properties;
using  Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Helpers;

namespace SyriVia.Patterns.PXParameterRequest
{
    public class ParameterElement : IPXParameterRequestInstanceElement
    {
        /// <summary>
        /// Name of the pattern element this object was loaded from; it is "&lt;Unknown&gt;" until
        /// LoadFrom runs.
        /// </summary>
        protected String m_ElementName;
        private String m_Name;
        private Boolean m_IsNameDefault;
        private Boolean m_Instanced;
        private Boolean m_IsInstancedDefault;
        private IPXParameterRequestInstanceElement m_Parent;
        private String m_InternalPath;
        public ParameterElement()
        {
            Initialize();
        }

        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_Name = "";
            m_IsNameDefault = true;
            // Instanced starts as true and stays marked default until it is set or loaded.
            m_Instanced = true;
            m_IsInstancedDefault = true;
        }

        /// <summary>
        /// Reads the instance through the parent, so Parent must be set first.
        /// </summary>
        public PXParameterRequestInstance Instance
        {
            get 
            {   return this.Parent.Instance;
            } 
        }

        public IPXParameterRequestInstanceElement Parent
        {
            get
            {   return m_Parent;
            }
            internal set
            {   m_Parent = value;
            }
        }

        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
        {
            get
            {   return this.Parent;
            }
        }

        internal String ElementName
        {
            get 
            {
                return m_ElementName;
            } 
        }

        public String Name
        {
            get 
            {
                return m_Name;
            } 
            // Clears the default flag, so even an empty name assigned here is saved.
            set
            {
                m_Name = value;
                m_IsNameDefault = false;
            } 
        }

        public Boolean Instanced
        {
            get 
            {
                return m_Instanced;
            } 
            set
            {
                m_Instanced = value;
                m_IsInstancedDefault = false;
            } 
        }

        public String InternalPath
        {   get
            {
                return m_InternalPath; 
            } 
            internal set 
            {
                m_InternalPath = value; 
            }
        }
        
        /// <summary>
        /// Checks the type, resets through Initialize, then reads both properties and their default
        /// flags.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != "Parameter")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Parameter"));
            Initialize();

            m_ElementName = element.Name;
            m_Name = element.Attributes.GetPropertyValue<String>("name");
            m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
            m_Instanced = element.Attributes.GetPropertyValue<Boolean>("instanced");
            m_IsInstancedDefault = element.Attributes.IsPropertyDefault("instanced");
        }
        
        /// <summary>
        /// Clears and rewrites the element; only values set explicitly are written, inside the same
        /// serializing marker that the attribute element uses.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != "Parameter")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Parameter"));
            element.Initialize();
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            SaveAttribute(element, "name", m_Name, m_IsNameDefault);
            SaveAttribute(element, "instanced", m_Instanced, m_IsInstancedDefault);
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
    
        /// <summary>
        /// Skips default or null values. Instanced is boxed and never null, so it is written
        /// whenever its flag is false.
        /// </summary>
        void SaveAttribute(PatternInstanceElement element, String attName, Object attValue, Boolean isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {   element.Attributes[attName] = attValue;
            }
        }
    
        /// <summary>
        /// Setting values through the setters marks both values as non-default in the copy; Parent
        /// and InternalPath are not copied.
        /// </summary>
        public ParameterElement Clone()
        {
            ParameterElement myClone = new ParameterElement();
            myClone.Name = this.Name;
            myClone.Instanced = this.Instanced;

            return myClone;
        }

        #region IPXParameterRequestInstanceElement Members

        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
        {
            return this.Clone();
        }

        #endregion

        #region Element access
        /// <summary>
        /// A parameter has no children: an empty path returns this element and any other segment
        /// throws.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {   return this; }

            string elementname;
            elementname = path[0];

            throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", elementname, this.GetType()));
                }
        #endregion

        public override string ToString()
        {
            return String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", this.Name);
        }
        /// <summary>
        /// True when the Variables helper does not recognize the name as a variable name.
        /// </summary>
        public Boolean IsAttribute
        {   get
            {   return !Variables.IsVariableName(this.Name);
            }
        }
        /// <summary>
        /// Delegates to the Variables helper, passing the parameter name.
        /// </summary>
        public String ParameterVariable
        {   get
            {   return Variables.VariableName(this.Name);
            }
        }
        /// <summary>
        /// Builds an equality condition between the attribute and a same-named variable. For
        /// example, name CustomerId gives "CustomerId = &amp;CustomerId", formatted with the
        /// invariant culture. A variable name throws instead.
        /// </summary>
        public String ParameterCondition
        {   get
            {
                if (!this.IsAttribute)
                {   throw new  PatternApplicationException(PXParameterRequest.Resources.Messages.FormatParameterConditionNeedsAttribute(Name));
                }
                else
                {
                    return String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} = &{0}", Name);
                }
            }
        }
    }
}
