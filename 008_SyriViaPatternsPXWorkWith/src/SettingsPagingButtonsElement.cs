/*
 * Holds the six paging button settings (First, Previous, Next, Last, Rows, Page) and moves them to
 * and from a pattern instance element of type PagingButtons. LoadFrom builds a new
 * SettingsPagingButtonElement for each recognised child and hands it to a property setter, which
 * links the button's Parent back to this group. SaveTo walks the same six slots and passes each
 * button the child element of the same name. GetElement resolves a path one segment at a time and
 * removes items from the shared list as it descends. Settings is not stored here but read through
 * the parent chain.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

using Artech;
using Artech.Common;
using Artech.Common.Properties;
using Artech.Common.Helpers;
using Artech.Common.Helpers.Structure;
using Artech.Genexus;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Helpers;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Types;

using Artech.Architecture.Common.Services;
using Artech.Architecture.Common.Objects;

using Artech.Architecture.UI.Framework.Services;

using Artech.Udm.Framework;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	public class SettingsPagingButtonsElement: IPXWorkWithSettingsElement
	{
		protected string m_ElementName;
		/// <summary>
		/// Initialize fills every slot and the setters reject null, so in the code here these
		/// references stay non-null after construction.
		/// </summary>
		private SettingsPagingButtonElement m_First;
		private SettingsPagingButtonElement m_Previous;
		private SettingsPagingButtonElement m_Next;
		private SettingsPagingButtonElement m_Last;
		private SettingsPagingButtonElement m_Rows;
		private SettingsPagingButtonElement m_Page;

		/// <summary>
		/// Owning settings root, assigned from inside the assembly through the internal setter; it
		/// is null while the group is detached.
		/// </summary>
		private PXWorkWithSettings m_Parent;

		private string m_InternalPath;

		public SettingsPagingButtonsElement()
		{
			Initialize();
		}

		/// <summary>
		/// Resets the name and replaces all six buttons with new default instances parented to this
		/// object. LoadFrom calls this first, so a slot missing from the loaded element ends up as
		/// a default button instead of keeping an earlier value.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_First = new SettingsPagingButtonElement();
			m_First.Parent = this;
			m_Previous = new SettingsPagingButtonElement();
			m_Previous.Parent = this;
			m_Next = new SettingsPagingButtonElement();
			m_Next.Parent = this;
			m_Last = new SettingsPagingButtonElement();
			m_Last.Parent = this;
			m_Rows = new SettingsPagingButtonElement();
			m_Rows.Parent = this;
			m_Page = new SettingsPagingButtonElement();
			m_Page.Parent = this;
		}




		public PXWorkWithSettings Settings
		{
			get
			{
				// Reads Settings through the parent's interface implementation, so when Parent is
				// null this throws NullReferenceException.
				return ((IPXWorkWithSettingsElement)Parent).Settings;
			}
		}

		/// <summary>
		/// Gets or sets the parent element
		/// </summary>
		public PXWorkWithSettings Parent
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

		// Explicit interface implementation does not allow covariant return types.
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get
			{
				return this.Parent;
			}
		}

		/// <summary>
		/// Gets the unique name of the corresponding element within its parent.
		/// </summary>
		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}



















		public SettingsPagingButtonElement First
		{
			get
			{
				return m_First;
			}
			set
			{
				// Null is rejected so the slot is never empty, and the assigned button's Parent is
				// overwritten to point at this group. The five setters below follow the same
				// steps.
				if (value == null)
					throw new ArgumentNullException("value");
				m_First = value;
				m_First.Parent = this;
			}
		}

		public SettingsPagingButtonElement Previous
		{
			get
			{
				return m_Previous;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				m_Previous = value;
				m_Previous.Parent = this;
			}
		}

		public SettingsPagingButtonElement Next
		{
			get
			{
				return m_Next;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				m_Next = value;
				m_Next.Parent = this;
			}
		}

		public SettingsPagingButtonElement Last
		{
			get
			{
				return m_Last;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				m_Last = value;
				m_Last.Parent = this;
			}
		}

		public SettingsPagingButtonElement Rows
		{
			get
			{
				return m_Rows;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				m_Rows = value;
				m_Rows.Parent = this;
			}
		}

		public SettingsPagingButtonElement Page
		{
			get
			{
				return m_Page;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				m_Page = value;
				m_Page.Parent = this;
			}
		}

		/// <summary>
		/// Gets the internal path.
		/// </summary>
		/// <value>The full internal path of the corresponding element, as a slash-separated list of child names (for example <c>"Settings/Level"</c>), or <c>null</c> if the corresponding element belongs to a detached settings object.</value>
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

		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;

			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "PagingButtons")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "PagingButtons"));

			this.Initialize();
			m_ElementName = element.Name;
			// Children are matched by name only. A name outside the six is ignored, and if a name
			// appears twice the later child wins because each case replaces the slot.
			foreach (PatternInstanceElement e in element.Children)
			{
				switch (e.Name)
				{
					case "First":
						// Each button loads into a new object before it is assigned. If its
						// LoadFrom throws, for example on an element whose type is not
						// PagingButton, the existing slot is left unchanged.
						SettingsPagingButtonElement first = new SettingsPagingButtonElement();
						first.LoadFrom(e);
						this.First = first;
						break;
					case "Previous":
						SettingsPagingButtonElement previous = new SettingsPagingButtonElement();
						previous.LoadFrom(e);
						this.Previous = previous;
						break;
					case "Next":
						SettingsPagingButtonElement next = new SettingsPagingButtonElement();
						next.LoadFrom(e);
						this.Next = next;
						break;
					case "Last":
						SettingsPagingButtonElement last = new SettingsPagingButtonElement();
						last.LoadFrom(e);
						this.Last = last;
						break;
					case "Rows":
						SettingsPagingButtonElement rows = new SettingsPagingButtonElement();
						rows.LoadFrom(e);
						this.Rows = rows;
						break;
					case "Page":
						SettingsPagingButtonElement page = new SettingsPagingButtonElement();
						page.LoadFrom(e);
						this.Page = page;
						break;
				}
			}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "PagingButtons")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "PagingButtons"));

			// Each non-null slot is written into the child of the same name found through
			// Children. The button's own SaveTo checks that the child's type is PagingButton and
			// throws otherwise.
			element.Initialize();
			if (m_First != null)
			{
				PatternInstanceElement child1 = element.Children["First"];
				m_First.SaveTo(child1);
			}
			if (m_Previous != null)
			{
				PatternInstanceElement child2 = element.Children["Previous"];
				m_Previous.SaveTo(child2);
			}
			if (m_Next != null)
			{
				PatternInstanceElement child3 = element.Children["Next"];
				m_Next.SaveTo(child3);
			}
			if (m_Last != null)
			{
				PatternInstanceElement child4 = element.Children["Last"];
				m_Last.SaveTo(child4);
			}
			if (m_Rows != null)
			{
				PatternInstanceElement child5 = element.Children["Rows"];
				m_Rows.SaveTo(child5);
			}
			if (m_Page != null)
			{
				PatternInstanceElement child6 = element.Children["Page"];
				m_Page.SaveTo(child6);
			}
			// The path is captured only after the children are written.
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");

		}

		/// <summary>
		/// Writes an attribute only when its default flag is false and the value is non-null, so
		/// untouched values are not written to the element.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if ((!isAttDefault) && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Each button is cloned and assigned through the setters, so the copy holds new button
		/// objects parented to the copy. Its ElementName stays "&lt;Unknown&gt;" and its
		/// InternalPath stays null until a LoadFrom or SaveTo runs.
		/// </summary>
		public SettingsPagingButtonsElement	Clone()
		{
			return new SettingsPagingButtonsElement
			{
				First = this.First.Clone(),
				Previous = this.Previous.Clone(),
				Next = this.Next.Clone(),
				Last = this.Last.Clone(),
				Rows = this.Rows.Clone(),
				Page = this.Page.Clone()
			};
		}

		// Explicit interface implementation does not allow covariant return types.
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Gets the element at a specified path inside this element.
		/// </summary>
		/// <param name="path">Unclaimed path relative to this element. Each item is expected to be the name of an element
		/// in the path, optionally followed by an index.</param>
		/// <returns>The element or <c>null</c> if none is found.</returns>
		internal object GetElement(List<string> path)
		{
			// An empty remaining path means this group itself is the target.
			if (path.Count == 0)
				return this;

			string childName;
			int childIndex;
			// Any index parsed from the segment is ignored, because each name maps to a single
			// slot. The segment is removed from the caller's list before recursing. Example:
			// ["Rows"] leaves an empty list and returns the Rows button through its GetElement,
			// while ["Rows", "X"] reaches the button, which throws because it has no children.
			PXWorkWithSettings.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);
			// An unknown name throws, while a known name whose slot is null falls through to
			// return null.
			switch (childName)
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
				case "Rows":
					if (this.Rows != null)
						return this.Rows.GetElement(path);
					break;
				case "Page":
					if (this.Page != null)
						return this.Page.GetElement(path);
					break;
				default:
					throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
			}
			return null;
		}

		public override string ToString()
		{
			// Returns a fixed label instead of ElementName.
			return "PagingButtons";
		}
	}
}
