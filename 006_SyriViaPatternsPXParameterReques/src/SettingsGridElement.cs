/*
 * Holds the grid settings of a parameter request pattern (back color style, cell spacing, cell
 * padding and rules) and moves them to and from a pattern instance element of type Grid. Each
 * value is paired with a flag that records whether it is still at its default. The public setters
 * clear that flag, LoadFrom takes both the value and the flag from the element, and SaveTo writes
 * back only the values whose flag is cleared. The object is attached to a
 * PXParameterRequestSettings parent, which is how Settings is reached, and it has no child
 * elements for path lookups.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework;
using Artech.Common.Helpers;
using SyriVia.Patterns.PXTools;
using Artech.Architecture.UI.Framework.Packages;
using Artech.Common;

namespace SyriVia.Patterns.PXParameterRequest
{
    public class SettingsGridElement : IPXParameterRequestSettingsElement
    {
        #region Attributes And Properties

        /// <summary>
        /// Initialize sets it to "&lt;Unknown&gt;" and LoadFrom replaces it with the element's
        /// name; nothing else in this class assigns it.
        /// </summary>
        protected string m_ElementName;

        /// <summary>
        /// Each value field below has an Is...Default partner. SaveTo decides whether to write an
        /// attribute from the flag, not from the value.
        /// </summary>
        private string m_BackColorStyle;
        private bool m_IsBackColorStyleDefault;

        private int m_CellSpacing;
        private bool m_IsCellSpacingDefault;

        private int m_CellPadding;
        private bool m_IsCellPaddingDefault;

        private string m_Rules;
        private bool m_IsRulesDefault;

        private PXParameterRequestSettings m_Parent;

        private string m_InternalPath;

        public SettingsGridElement()
        {
            this.Initialize();
        }

        /// <summary>
        /// Puts every value back to its initial content and marks each one as default, so a SaveTo
        /// straight after writes no attributes. LoadFrom also calls it before copying the element's
        /// values.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";

            m_BackColorStyle = "";
            m_IsBackColorStyleDefault = true;

            m_CellSpacing = 0;
            m_IsCellSpacingDefault = true;

            m_CellPadding = 0;
            m_IsCellPaddingDefault = true;

            m_Rules = "";
            m_IsRulesDefault = true;
        }

        /// <summary>
        /// Reads Settings from the parent through the interface, so Parent must be assigned first.
        /// With a null parent the member access throws NullReferenceException.
        /// </summary>
        public PXParameterRequestSettings Settings
        {
            get { return ((IPXParameterRequestSettingsElement)this.Parent).Settings; }
        }

        public PXParameterRequestSettings Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        /// <summary>
        /// The explicit interface form returns the same typed parent, so code that holds only the
        /// interface can still walk up to the owning settings object.
        /// </summary>
        IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent
        {
            get { return this.Parent; }
        }

        internal string ElementName
        {
            get { return m_ElementName; }
        }

        public string BackColorStyle
        {
            get { return m_BackColorStyle; }
            // Any assignment clears the default flag, even one that stores the value already held.
            // After that, SaveTo writes the attribute.
            set
            {
                m_BackColorStyle = value;
                m_IsBackColorStyleDefault = false;
            }
        }

        public int CellSpacing
        {
            get { return m_CellSpacing; }
            set
            {
                m_CellSpacing = value;
                m_IsCellSpacingDefault = false;
            }
        }

        public int CellPadding
        {
            get { return m_CellPadding; }
            set
            {
                m_CellPadding = value;
                m_IsCellPaddingDefault = false;
            }
        }

        public string Rules
        {
            get { return m_Rules; }
            set
            {
                m_Rules = value;
                m_IsRulesDefault = false;
            }
        }

        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        /// <summary>
        /// Accepts only elements whose Type is "Grid" and throws PatternInstanceException for any
        /// other type. For each attribute it copies both the value and whether the element still
        /// holds it at default, so a later SaveTo writes back the same set of explicit attributes.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if (element == null) throw new ArgumentNullException("element");
            if (element.Type != "Grid") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Grid"));

            Initialize();
            m_ElementName = element.Name;
            m_BackColorStyle = element.Attributes.GetPropertyValue<string>("BackColorStyle");
            m_IsBackColorStyleDefault = element.Attributes.IsPropertyDefault("BackColorStyle");
            m_CellSpacing = element.Attributes.GetPropertyValue<int>("CellSpacing");
            m_IsCellSpacingDefault = element.Attributes.IsPropertyDefault("CellSpacing");
            m_CellPadding = element.Attributes.GetPropertyValue<int>("CellPadding");
            m_IsCellPaddingDefault = element.Attributes.IsPropertyDefault("CellPadding");
            m_Rules = element.Attributes.GetPropertyValue<string>("Rules");
            m_IsRulesDefault = element.Attributes.IsPropertyDefault("Rules");
        }

        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            if (element.Type != "Grid") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Grid"));

            // The target element is initialized before any attribute is written. The serializing
            // property is set before the writes and silently reset after InternalPath is captured.
            element.Initialize();
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            SaveAttribute(element, "BackColorStyle", m_BackColorStyle, m_IsBackColorStyleDefault);
            // CellSpacing is passed as a boxed int, which is never null, so it is written whenever
            // its flag is cleared. For example, setting CellSpacing = 0 writes 0 even though 0 is
            // also the initial value.
            SaveAttribute(element, "CellSpacing", m_CellSpacing, m_IsCellSpacingDefault);
            SaveAttribute(element, "CellPadding", m_CellPadding, m_IsCellPaddingDefault);
            SaveAttribute(element, "Rules", m_Rules, m_IsRulesDefault);

            this.InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes the attribute only when it is not default and its value is not null. A null
        /// string is skipped, even after an explicit assignment.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault)
            {
                if (attValue != null) element.Attributes[attName] = attValue;
            }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The copy receives only the four values, assigned through the setters, so every default
        /// flag on the copy is cleared and a SaveTo from it writes each non-null value. Parent,
        /// ElementName and InternalPath stay unset on the copy.
        /// </summary>
        public SettingsGridElement Clone()
        {
            return new SettingsGridElement()
            {
                BackColorStyle = this.BackColorStyle,
                CellSpacing = this.CellSpacing,
                CellPadding = this.CellPadding,
                Rules = this.Rules
            };
        }

        IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone()
        {
            return this.Clone();
        }

        #endregion

        #region Get/Set Element Path

        /// <summary>
        /// An empty path resolves to this object. The grid element has no children, so any
        /// non-empty path throws PatternInstanceException naming the path's first segment.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0) return this;
            string childName = path[0];

            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
        }

        #endregion

        /// <summary>
        /// Fixed display text that does not depend on the stored values.
        /// </summary>
        public override string ToString()
        {
            return "Grid";
        }
    }
}
