/*
 * Groups four navigation buttons, First, Previous, Next and Last, each a
 * SettingsPagingButtonElement, under a PatternInstanceElement of type "PagingButtons". Loading
 * walks the element's children by name and hands each matching child to a new button's LoadFrom.
 * Saving hands each button the child element of the same name. Path lookups strip the first
 * segment and pass the rest to the named button. All four slots are filled from the start, every
 * setter rejects null, and each assignment makes this object the button's parent.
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
	#region Paging Buttons element
	public class SettingsPagingButtonsElement : IPXComposerSettingsElement
	{
		#region Constructors
		public SettingsPagingButtonsElement()
		{
			Initialize();
		}
		#endregion

		#region Initialization members

		/// <summary>
		/// Creates four fresh buttons and points each back to this object, so Settings works on
		/// them before any load. LoadFrom calls this first and then replaces the buttons it finds.
		/// </summary>
		public void Initialize()
		{
			// Restores class variables to their default values.
			m_ElementName = "<Unknown>";
			m_First = new SettingsPagingButtonElement();
			m_First.Parent = this;
			m_Previous = new SettingsPagingButtonElement();
			m_Previous.Parent = this;
			m_Next = new SettingsPagingButtonElement();
			m_Next.Parent = this;
			m_Last = new SettingsPagingButtonElement();
			m_Last.Parent = this;
		}
		#endregion

		#region Access to parent ancestors
		/// <summary>Returns the root instance object.</summary>
		public PXComposerSettings Settings
		{
			// Asks the PXComposerSettings parent for the root; throws NullReferenceException if
			// Parent was never set.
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
		protected string m_ElementName;
		internal string ElementName
		{
			get { return m_ElementName; }
		}
		#endregion

		#region Unique properties
		private SettingsPagingButtonElement m_First;
		public SettingsPagingButtonElement First
		{
			get { return m_First; }
			// Null is refused so the slot always holds a button. The new button's Parent is set to
			// this object, which the button's Settings relies on. The other three setters work the
			// same way.
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				m_First = value;
				m_First.Parent = this;
			}
		}

		private SettingsPagingButtonElement m_Previous;
		public SettingsPagingButtonElement Previous
		{
			get { return m_Previous; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				m_Previous = value;
				m_Previous.Parent = this;
			}
		}

		private SettingsPagingButtonElement m_Next;
		public SettingsPagingButtonElement Next
		{
			get { return m_Next; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				m_Next = value;
				m_Next.Parent = this;
			}
		}

		private SettingsPagingButtonElement m_Last;
		public SettingsPagingButtonElement Last
		{
			get { return m_Last; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				m_Last = value;
				m_Last.Parent = this;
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

		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "PagingButtons")
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'",
					this.GetType().FullName, "PagingButtons"));

			// Because of the reset, a stored element without a "Next" child ends up with a fresh
			// default Next button rather than the one held before.
			Initialize();

			m_ElementName = element.Name;

			foreach (PatternInstanceElement child in element.Children)
			{
				// Matching uses the exact child name. Children with other names are ignored, and
				// if a name appears twice the later child replaces the earlier button.
				switch (child.Name)
				{
					case "First":
						SettingsPagingButtonElement childFirst = new SettingsPagingButtonElement();
						childFirst.LoadFrom(child);
						this.First = childFirst;
						break;
					case "Previous":
						SettingsPagingButtonElement childPrevious = new SettingsPagingButtonElement();
						childPrevious.LoadFrom(child);
						this.Previous = childPrevious;
						break;
					case "Next":
						SettingsPagingButtonElement childNext = new SettingsPagingButtonElement();
						childNext.LoadFrom(child);
						this.Next = childNext;
						break;
					case "Last":
						SettingsPagingButtonElement childLast = new SettingsPagingButtonElement();
						childLast.LoadFrom(child);
						this.Last = childLast;
						break;
				}
			}
		}

		/// <summary>
		/// Saves no attributes of its own. After the type check and element initialization it
		/// passes each button the child element named after its slot, then records the
		/// InternalPath.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "PagingButtons")
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'",
					this.GetType().FullName, "PagingButtons"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			if (this.m_First != null)
			{
				// The child is looked up by the same name LoadFrom matches on, so a save followed
				// by a load puts each button back into its slot.
				PatternInstanceElement childFirst = element.Children["First"];
				m_First.SaveTo(childFirst);
			}

			if (this.m_Previous != null)
			{
				PatternInstanceElement childPrevious = element.Children["Previous"];
				m_Previous.SaveTo(childPrevious);
			}

			if (this.m_Next != null)
			{
				PatternInstanceElement childNext = element.Children["Next"];
				m_Next.SaveTo(childNext);
			}

			if (this.m_Last != null)
			{
				PatternInstanceElement childLast = element.Children["Last"];
				m_Last.SaveTo(childLast);
			}

			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		#endregion

		#region Miscellaneous methods

		/// <summary>
		/// Deep copy: each button is cloned and passed through the setters, which make the new
		/// object the parent of every cloned button. ElementName and InternalPath are not copied.
		/// </summary>
		public SettingsPagingButtonsElement Clone()
		{
			return new SettingsPagingButtonsElement()
			{
				First = this.First.Clone(),
				Previous = this.Previous.Clone(),
				Next = this.Next.Clone(),
				Last = this.Last.Clone(),
			};
		}
		IPXComposerSettingsElement IPXComposerSettingsElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Resolves a path one segment at a time and changes the list in place, so the caller's
		/// list ends up consumed. Example: ["Next"] becomes [] and Next.GetElement returns the Next
		/// button, while ["Next","X"] reaches that button with ["X"], which throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string element;
			int elementId;
			// Only the name part of the parsed segment is used. The id is ignored because each
			// slot holds a single button.
			PXComposerSettings.ParseChildPath(path[0], out element, out elementId);
			path.RemoveAt(0);

			switch (element)
			{
				case "First":
					if (this.First != null)
						return this.First.GetElement(path);
					break;
				case "Previous":
					if (this.Previous != null)
						return this.Previous.GetElement(path);
					break;
				case "Next":
					if (this.Next != null)
						return this.Next.GetElement(path);
					break;
				case "Last":
					if (this.Last != null)
						return this.Last.GetElement(path);
					break;
				// An unknown name throws. A known slot holding null falls through and returns
				// null.
				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", element, this.GetType()));
			}
			return null;
		}

		public override string ToString()
		{
			return "PagingButtons";
		}
		#endregion
	}
	#endregion
}
