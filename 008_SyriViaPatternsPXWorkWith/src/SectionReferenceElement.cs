/*
 * Holds a reference to a section by name and converts it to and from a PatternInstanceElement of
 * type SectionReference. It is a leaf: its only state is the name attribute and a flag saying
 * whether that attribute was set. It has no children to load, save or clone, and GetElement
 * accepts only the empty path. Instance is delegated to whatever parent element holds it.
 */
using Artech.Common.Properties;
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXWorkWith
{	
	public class SectionReferenceElement : IPXWorkWithInstanceElement
	{
		#region Member vars

		protected string m_ElementName;

		private string m_Name;
		/// <summary>
		/// True until Name is assigned or a loaded element supplies a non-default name; SaveTo
		/// skips the attribute while this is true.
		/// </summary>
		private bool m_IsNameDefault;

	
		/// <summary>
		/// Typed as the general interface, so any element kind can own a reference. Reading
		/// Instance while this is still null fails with a NullReferenceException.
		/// </summary>
		private IPXWorkWithInstanceElement m_Parent;

		private string m_InternalPath = null;

		#endregion

		/// <summary>
		/// 
		/// </summary>
		public SectionReferenceElement()
		{			
			Initialize();
		}

		/// <summary>
		/// 
		/// </summary>
		public void Initialize()
		{
			// Name starts null, so an untouched reference saves no name attribute and ToString
			// returns an empty string.
			m_ElementName = "<Unknown>";;
			m_Name = null;
			m_IsNameDefault = true;
			
		}

		/// <summary>
		/// 
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public PXWorkWithInstance Instance {get {return this.Parent.Instance;}}
		/// <summary>
		/// 
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public IPXWorkWithInstanceElement Parent
		{
			get{return m_Parent;}
			internal set {m_Parent = value;}
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent {get {return Parent;}}

		internal string ElementName
		{
			get {return m_ElementName;}
		}

		#region Properties Getters/Setters
		
		/// <summary>
		/// Gets the value of the property <c>Name</c>.
		/// </summary>
		public string Name {get {return m_Name;} set {m_Name = value;m_IsNameDefault = false;}}

		#endregion		

		/// <summary>
		/// Gets or sets the internal path capabilities
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="element"></param>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			    throw (new   System.ArgumentNullException("element"));
			// Rejects any element not of type SectionReference before Initialize clears the
			// current state.
			if (element.Type != "SectionReference" )
				throw (new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "SectionReference")));


			Initialize();

			this.m_ElementName 				= element.Name;
			this.m_Name      				= element.Attributes.GetPropertyValue<string>("name"); 
			// Keeps the source's default status, so a round trip writes name only if it was set in
			// the source.
			this.m_IsNameDefault 			= element.Attributes.IsPropertyDefault("name");
			
			
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="element"></param>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			    throw (new   System.ArgumentNullException("element"));
			if (element.Type != "SectionReference" )
				throw (new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "SectionReference")));

			// Clears the target and writes at most the name attribute, between setting and
			// resetting the serializing flag.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing",true);
			SaveAttribute(element, "name", this.m_Name, this.m_IsNameDefault);
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="element"></param>
		/// <param name="attName"></param>
		/// <param name="attValue"></param>
		/// <param name="isAttDefault"></param>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && (attValue != null))
				element.Attributes[attName] = attValue;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public SectionReferenceElement Clone()
		{
			// Setting Name through the property marks it as explicitly set in the copy even if it
			// was default here, so the copy saves any non-null name. Parent and InternalPath are
			// not copied.
			return new SectionReferenceElement
			{
				Name = this.Name
			};
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}

		internal object GetElement(List<string> path)
		{
			// There are no children, so any non-empty path throws, with the first segment in the
			// message.
			if (path.Count == 0)
			{
				return this;
			}
			else
			{
				string name = path[0];
				throw (new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", name, this.GetType())));
			}
		}

		public override string ToString()
		{
			// A null Name formats as an empty string.
			return String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", this.Name);
		}
	}
}
