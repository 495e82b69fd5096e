using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework.References;
using Artech.Udm.Framework;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common;
using Artech.Common.Helpers;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXWorkWith
{
	#region ActionReference
	/// <summary>
	/// Refers to an action by name. Name is the only stored attribute, and the element has no
	/// children.
	/// </summary>
	public class ActionReferenceElement:IPXWorkWithInstanceElement
	{
		#region Variables

		private string m_Name;
		private bool m_IsNameDefault;
		private IPXWorkWithInstanceElement m_Parent;
		private string m_InternalPath;

		#endregion
		#region Constructors

		public ActionReferenceElement()
		{
			Initialize();
		}

		public ActionReferenceElement(string name)
		{
			Initialize();
			Name = name;
		}

		public void Initialize()
		{
			m_Name = null;
			m_IsNameDefault = true;
		}

		#endregion
		#region Properties


		public PXWorkWithInstance Instance
		{
			// Instance is reached through Parent. It throws NullReferenceException until the
			// element has been attached to a parent.
			get { return this.Parent.Instance; }
		}

		public IPXWorkWithInstanceElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return this.Parent; }
		}
		
		public string Name
		{
			get { return m_Name; }
			// Any assignment, even of null or of an unchanged value, marks Name as explicitly set.
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		#endregion
		#region Element Management

		internal void LoadFrom(PatternInstanceElement element)
		{
			//--- InternalPath------

			this.InternalPath = element.InternalPath;


			if (element == null) throw new ArgumentNullException("element");
			if (element.Type != "ActionReference") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "ActionReference"));

			// Resets Name and its default flag before reading. InternalPath, set above, is not
			// touched by Initialize.
			this.Initialize();



			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (element.Type != "ActionReference") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "ActionReference"));

			element.Initialize();


			// The flag is set before the attribute writes and reset at the end of SaveTo, after
			// them.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "name", m_Name, m_IsNameDefault);

			// Records the path of the node just written, so later lookups by path match the saved
			// tree.
			this.InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes an attribute only when it was set explicitly and is not null. A value that was
		/// never assigned is therefore not written at all. For Extend, an explicit 0 is written,
		/// but the 0 left by Initialize is not.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}

		#endregion
		#region Clone

		public ActionReferenceElement Clone()
		{
			ActionReferenceElement clone = new ActionReferenceElement();
			// Copying through the setter marks Name as explicitly set in the clone. It is then
			// written on save even if the source left it at default, unless the value is null.
			clone.Name = this.Name;
			return clone;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}

		#endregion
		#region Child Management

		/// <summary>
		/// This element has no children. An empty path returns this element, and any remaining
		/// segment throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string elementName = path[0];

			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", elementName, this.GetType()));
		}
		#endregion
		#region Misc

		public override string ToString()
		{
			// A null Name is formatted as empty text, giving "Action: ".
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Action: {0}", Name);
		}
		#endregion
	}
	#endregion
}
