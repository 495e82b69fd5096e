/*
 * Holds four image-related text settings (ButtonLeft, ButtonBackground, ButtonRight, Prompt) of a
 * pattern instance and moves them to and from a PatternInstanceElement of type "Images". Each
 * value is paired with a flag saying whether it is still at its default. Initialize sets the flag,
 * any property setter clears it, and LoadFrom copies it from the element's attribute state. SaveTo
 * then writes only values whose flag is false, so a load followed by a save leaves untouched
 * attributes unwritten. The parent is a PXComposerSettings, through which Settings reaches the
 * root.
 */
using System;
using System.Collections.Generic;
using Artech.Architecture.Common;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using System.Drawing.Design;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Udm.Framework;
using Artech.Genexus.Common;
using Artech.Common;
using Artech.Genexus.Common.Parts;

namespace SyriVia.Patterns.PXComposer
{
	#region Images element
	public class SettingsImagesElement : IPXComposerSettingsElement
	{
		#region Constructors
		public SettingsImagesElement()
		{
			Initialize();
		}
		#endregion

		#region Initialization members

		/// <summary>
		/// Called by the constructor and again at the start of LoadFrom, so a reload never keeps
		/// values from an earlier load. Every value goes back to an empty string with its default
		/// flag set, which means SaveTo would write nothing.
		/// </summary>
		public void Initialize()
		{
			// Restores class variables to their default values.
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

		#region Access to parent ancestors
		/// <summary>Returns the root instance object.</summary>
		public PXComposerSettings Settings
		{
			// Climbs one level: the parent, viewed through IPXComposerSettingsElement, supplies
			// the root. Parent must already be set, otherwise this throws NullReferenceException.
			get { return ((IPXComposerSettingsElement)this.Parent).Settings; }
		}

		/// <summary>Parent instance object.</summary>
		private PXComposerSettings m_Parent;
		/// <summary>Parent instance object.</summary>
		/// <remarks>Derived classes may need to interpret the parent object differently.</remarks>
		public PXComposerSettings Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}
		IPXComposerSettingsElement IPXComposerSettingsElement.Parent
		{
			get { return this.Parent; }
		}
		#endregion

		#region Generic properties
		/// <summary>
		/// LoadFrom sets this to the source element's Name. An element that was only constructed
		/// keeps "&lt;Unknown&gt;".
		/// </summary>
		protected string m_ElementName;
		internal string ElementName
		{
			get { return m_ElementName; }
		}
		#endregion

		#region Unique properties
		private string m_ButtonLeft;
		private bool m_IsButtonLeftDefault;
		public string ButtonLeft
		{
			get { return m_ButtonLeft; }
			// Any assignment, even of an empty string, marks ButtonLeft as explicitly set, so
			// SaveTo will write it. The other three setters follow the same rule.
			set
			{
				m_ButtonLeft = value;
				m_IsButtonLeftDefault = false;
			}
		}

		private string m_ButtonBackground;
		private bool m_IsButtonBackgroundDefault;
		public string ButtonBackground
		{
			get { return m_ButtonBackground; }
			set
			{
				m_ButtonBackground = value;
				m_IsButtonBackgroundDefault = false;
			}
		}

		private string m_ButtonRight;
		private bool m_IsButtonRightDefault;
		public string ButtonRight
		{
			get { return m_ButtonRight; }
			set
			{
				m_ButtonRight = value;
				m_IsButtonRightDefault = false;
			}
		}

		private string m_Prompt;
		private bool m_IsPromptDefault;
		public string Prompt
		{
			get { return m_Prompt; }
			set
			{
				m_Prompt = value;
				m_IsPromptDefault = false;
			}
		}

		#endregion

		#region Serialization members

		private string m_InternalPath;
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// Rebuilds this object from a stored element. It records the element's InternalPath and
		/// rejects any element whose Type is not "Images" with PatternInstanceException. It then
		/// resets to defaults and copies each attribute.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "Images")
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'",
					this.GetType().FullName, "Images"));

			Initialize();

			m_ElementName = element.Name;

			// Each value is read together with whether the attribute is still at its default, so
			// an attribute the element never had set stays unwritten on the next SaveTo.
			m_ButtonLeft = element.Attributes.GetPropertyValue<string>("ButtonLeft");
			m_IsButtonLeftDefault = element.Attributes.IsPropertyDefault("ButtonLeft");
			m_ButtonBackground = element.Attributes.GetPropertyValue<string>("ButtonBackground");
			m_IsButtonBackgroundDefault = element.Attributes.IsPropertyDefault("ButtonBackground");
			m_ButtonRight = element.Attributes.GetPropertyValue<string>("ButtonRight");
			m_IsButtonRightDefault = element.Attributes.IsPropertyDefault("ButtonRight");
			m_Prompt = element.Attributes.GetPropertyValue<string>("Prompt");
			m_IsPromptDefault = element.Attributes.IsPropertyDefault("Prompt");
		}

		/// <summary>
		/// Writes this object into an element of type "Images"; any other Type throws before the
		/// element is changed. The element is initialized first, then only explicitly set, non-null
		/// values are stored, and finally its InternalPath is recorded here.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "Images")
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'",
					this.GetType().FullName, "Images"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "ButtonLeft", m_ButtonLeft, m_IsButtonLeftDefault);
			SaveAttribute(element, "ButtonBackground", m_ButtonBackground, m_IsButtonBackgroundDefault);
			SaveAttribute(element, "ButtonRight", m_ButtonRight, m_IsButtonRightDefault);
			SaveAttribute(element, "Prompt", m_Prompt, m_IsPromptDefault);

			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Skips a value that is still default or null. Example: a ButtonLeft that was never
		/// assigned keeps its flag true and is not written, while ButtonLeft = "" clears the flag
		/// and writes an empty string.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		#endregion

		#region Miscellaneous methods

		/// <summary>
		/// Copies the four values through the public setters, so each one counts as explicitly set
		/// in the copy even where the source still held a default. Parent and InternalPath are not
		/// copied.
		/// </summary>
		public SettingsImagesElement Clone()
		{
			return new SettingsImagesElement()
			{
				ButtonLeft = this.ButtonLeft,
				ButtonBackground = this.ButtonBackground,
				ButtonRight = this.ButtonRight,
				Prompt = this.Prompt,
			};
		}
		IPXComposerSettingsElement IPXComposerSettingsElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// End of a path lookup: an empty path resolves to this element. Any remaining segment
		/// names a child this element does not have, so it throws PatternInstanceException naming
		/// that segment.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string element = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", element, this.GetType()));
		}

		public override string ToString()
		{
			return "Images";
		}
		#endregion
	}
	#endregion
}
