/*
 * Holds a single value in a dynamic tab name list and maps it to a PatternInstanceElement node of
 * type "DynamicTabNameItem". LoadFrom resets the item and reads the "value" attribute with its
 * default flag. SaveTo clears the node and writes that attribute only if it was set. The item has
 * no children, so GetElement resolves only an empty path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith
{
	public class DynamicTabNameItemElement : IPXWorkWithInstanceElement
	{
		protected string m_ElementName;
		private string m_Value;
		/// <summary>
		/// True until Value is assigned or loaded as non-default; while it is true, SaveTo leaves
		/// the attribute out.
		/// </summary>
		private bool m_IsValueDefault;
		private DynamicTabNameElement m_Parent;
		private string m_InternalPath;
		public DynamicTabNameItemElement()
		{
			Initialize();
		}
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Value = "";
			m_IsValueDefault = true;
		}
		/// <summary>
		/// Needs Parent, which the owning DynamicTabNameElement sets when the item is added to its
		/// collection; without it this access throws NullReferenceException.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get { return Parent.Instance; }
		}
		public DynamicTabNameElement Parent
		{
			get { return m_Parent; }
			internal set
			{
				m_Parent = value;
			}
		}
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return Parent; }
		}
		internal string ElementName
		{
			get { return m_ElementName; }
		}
		public string Value
		{
			get { return m_Value; }
			set
			{
				m_Value = value;
				m_IsValueDefault = false;
			}
		}
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set
			{
				m_InternalPath = value;
			}
		}
		/// <summary>
		/// Resets the item, then takes the name, the value and its default flag from the node.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "DynamicTabNameItem")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "DynamicTabNameItem"));
			}
			Initialize();
			m_ElementName = element.Name;
			m_Value = element.Attributes.GetPropertyValue<string>("value");
			m_IsValueDefault = element.Attributes.IsPropertyDefault("value");
		}
		/// <summary>
		/// The serializing flag is set on the node's attributes around the write and reset
		/// afterwards, and InternalPath is read back from the node.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "DynamicTabNameItem")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "DynamicTabNameItem"));
			}
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "value", m_Value, m_IsValueDefault);
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if ((!isAttDefault) && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}
		/// <summary>
		/// The setter marks the copy's value as set even when the source still had the default. The
		/// copy gets a Parent only when it is added to a name collection.
		/// </summary>
		public DynamicTabNameItemElement Clone()
		{
			DynamicTabNameItemElement element = new DynamicTabNameItemElement();
			element.Value = Value;
			return element;
		}
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}
		/// <summary>
		/// An empty path means this item. Any further segment throws, and the message quotes the
		/// segment unparsed, since there are no children to look up.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string childName = path[0];
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
		}
		public override string ToString()
		{
			return "Dynamic Tab Code Item";
		}
	}
}
