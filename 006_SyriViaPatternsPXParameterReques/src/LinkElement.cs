/*
 * LinkElement holds the settings of one "Link" pattern element: webpanel, target, condition,
 * previous code and a security flag, plus one parameters child and a list of documentation
 * contents. Each scalar setting has a companion default flag. Initialize sets the values with
 * their flags true, the public setters clear the flag, and LoadFrom copies both the value and its
 * default state from the stored element. SaveTo writes back only the settings that are non-default
 * and non-null, then the children, with a marker attribute set for the duration. GetElement
 * follows a path of child names to a nested element, and Clone copies through the setters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SyriVia.Patterns.PXParameterRequest
{
	public class LinkElement : IPXParameterRequestInstanceElement
	{
		#region Variables

		/// <summary>
		/// Initialize sets this to a placeholder and LoadFrom sets it to the stored element's name;
		/// Clone does not copy it.
		/// </summary>
		protected string m_ElementName;

		/// <summary>
		/// Each value field is paired with an "is default" flag that stays true until a setter or
		/// LoadFrom changes it; SaveAttribute skips any value whose flag is still true.
		/// </summary>
		private string m_Webpanel;
		private bool m_IsWebpanelDefault;

		private string m_Target;
		private bool m_IsTargetDefault;

		private string m_Condition;
		private bool m_IsConditionDefault;

		private string m_PreviousCode;
		private bool m_IsPreviousCodeDefault;

		private bool m_CheckSecurity;
		private bool m_IsCheckSecurityDefault;

		private ParametersElement m_Parameters;
		private DocumentationElement m_Documentation;

		private IPXParameterRequestInstanceElement m_Parent;
		private string m_InternalPath;

		#endregion

		#region Inicialization

		public LinkElement()
		{
			Initialize();
		}

		/// <summary>
		/// Initialize replaces Parameters and Documentation with fresh empty instances, so anything
		/// attached earlier is dropped. LoadFrom calls it before reading so that loading twice does
		/// not duplicate documentation entries.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Webpanel = "";
			m_IsWebpanelDefault = true;

			m_Target = "Self";
			m_IsTargetDefault = true;

			m_Condition = "";
			m_IsConditionDefault = true;

			m_PreviousCode = "";
			m_IsPreviousCodeDefault = true;

			m_CheckSecurity = true;
			m_IsCheckSecurityDefault = true;

			m_Parameters = new ParametersElement();
			m_Parameters.Parent = this;

			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#endregion

		#region Properties

		public PXParameterRequestInstance Instance
		{
			// Instance is read through Parent, so reading it before Parent has been assigned
			// raises a NullReferenceException.
			get { return Parent.Instance; }
		}

		public IPXParameterRequestInstanceElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
		{
			get { return Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		public string Webpanel
		{
			get
			{
				return m_Webpanel;
			}
			set
			{
				m_Webpanel = value;
				// Assigning a value equal to the default still clears the flag, so SaveTo will
				// then write it explicitly.
				m_IsWebpanelDefault = false;
			}
		}

		public string Target
		{
			get
			{
				return m_Target;
			}
			set
			{
				m_Target = value;
				m_IsTargetDefault = false;
			}
		}

		public string Condition
		{
			get
			{
				return m_Condition;
			}
			set
			{
				m_Condition= value;
				m_IsConditionDefault = false;
			}
		}

		public string PreviousCode
		{
			get
			{
				return m_PreviousCode;
			}
			set
			{
				m_PreviousCode = value;
				m_IsPreviousCodeDefault = false;
			}
		}

		public bool CheckSecurity
		{
			get
			{
				return m_CheckSecurity;
			}
			set
			{
				m_CheckSecurity = value;
				m_IsCheckSecurityDefault = false;
			}
		}

		public ParametersElement Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				// Rejecting null keeps Parameters non-null after construction; the assigned
				// element is reparented to this link.
				if(value == null)
				{
					throw new ArgumentNullException("value");
				}

				m_Parameters = value;
				m_Parameters.Parent = this;
			}
		}

		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

		/// <summary>
		/// Creates an empty content entry, appends it to the documentation list and returns it for
		/// the caller to fill in.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement documentationContent = new DocumentationContentElement();
			m_Documentation.Add(documentationContent);
			return documentationContent;
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		#endregion

		#region Load and Save

		internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			// InternalPath is copied before the type check, so it changes even when the element is
			// not a Link and the exception follows.
			this.InternalPath = element.InternalPath;

			if(element.Type != "Link")
			{
				throw new Artech.Packages.Patterns.PatternInstanceException(
					string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Link"));
			}

			// Initialize runs only after the type check passes, so a wrong-type element leaves the
			// other settings untouched.
			Initialize();
			m_ElementName = element.Name;

			m_Webpanel = element.Attributes.GetPropertyValue<string>("webpanel");
			m_IsWebpanelDefault = element.Attributes.IsPropertyDefault("webpanel");
			m_Target = element.Attributes.GetPropertyValue<string>("target");
			m_IsTargetDefault = element.Attributes.IsPropertyDefault("target");
			m_Condition = element.Attributes.GetPropertyValue<string>("condition");
			m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");
			m_PreviousCode = element.Attributes.GetPropertyValue<string>("previousCode");
			m_IsPreviousCodeDefault = element.Attributes.IsPropertyDefault("previousCode");
			m_CheckSecurity = element.Attributes.GetPropertyValue<bool>("checkSecurity");
			m_IsCheckSecurityDefault = element.Attributes.IsPropertyDefault("checkSecurity");

			// Children with names other than "parameters" and "documentation" are ignored. Every
			// grandchild under documentation is loaded as a content entry whatever its name.
			foreach(Artech.Packages.Patterns.Objects.PatternInstanceElement xChild in element.Children)
			{
				switch(xChild.Name)
				{
					case "parameters":
						ParametersElement parameters = new ParametersElement();
						parameters.LoadFrom(xChild);
						Parameters = parameters;
						break;
					case "documentation":
						foreach(Artech.Packages.Patterns.Objects.PatternInstanceElement xDocChild in xChild.Children)
						{
							DocumentationContentElement content = new DocumentationContentElement();
							content.LoadFrom(xDocChild);
							Documentation.Add(content);
						}
						break;
				}
			}
		}

		internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}

			if(element.Type != "Link")
			{
				throw new Artech.Packages.Patterns.PatternInstanceException(
					string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Link"));
			}

			// The target element is cleared first, so only what this method writes remains on it.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "webpanel", m_Webpanel, m_IsWebpanelDefault);
			SaveAttribute(element, "target", m_Target, m_IsTargetDefault);
			SaveAttribute(element, "condition", m_Condition, m_IsConditionDefault);
			SaveAttribute(element, "previousCode", m_PreviousCode, m_IsPreviousCodeDefault);
			SaveAttribute(element, "checkSecurity", m_CheckSecurity, m_IsCheckSecurityDefault);

			if(m_Parameters != null)
			{
				// The parameters child is looked up by name on the freshly initialized element,
				// whereas the documentation node below is added explicitly.
				Artech.Packages.Patterns.Objects.PatternInstanceElement eParameters = element.Children["parameters"];
				m_Parameters.SaveTo(eParameters);
			}

			if(m_Documentation != null)
			{
				// The documentation node is created only when there is at least one entry, so an
				// empty list leaves no node; the loop then adds one "content" child per entry, in
				// list order.
				if(m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}

				foreach(DocumentationContentElement documentationContent in this.Documentation)
				{
					Artech.Packages.Patterns.Objects.PatternInstanceElement eContent = element.Children["documentation"].Children.AddNewElement("content");
					documentationContent.SaveTo(eContent);
				}
			}

			// InternalPath is refreshed from the element after writing.
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes only when the value is non-default and non-null. For example, Target set to "New"
		/// through the setter is written, but Target left at "Self" by Initialize is skipped. An
		/// explicitly set null Webpanel is also skipped.
		/// </summary>
		private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if(!isAttDefault)
			{
				if(attValue != null)
				{
					element.Attributes[attName] = attValue;
				}
			}
		}

		#endregion

		/// <summary>
		/// Clone goes through the public setters, so every scalar in the copy is flagged
		/// non-default even where the original's was default. Saving the clone therefore writes
		/// every non-null value. Parent, InternalPath and ElementName are not copied.
		/// </summary>
		public LinkElement Clone()
		{
			LinkElement clone = new LinkElement();
			clone.Webpanel = Webpanel;
			clone.Target = Target;
			clone.Condition = Condition;
			clone.PreviousCode = PreviousCode;
			clone.CheckSecurity = CheckSecurity;
			clone.Parameters = Parameters.Clone();
			foreach(DocumentationContentElement docCont in this.Documentation)
			{
				clone.Documentation.Add(docCont.Clone());
			}

			return clone;
		}
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// The path list is consumed in place: leading segments are removed, so the caller's list
		/// is shortened. Any index in the first segment is ignored. If the first two segments parse
		/// to "documentation" and "content" with index 1, the result is Documentation[1].GetElement
		/// on the rest. An out-of-range index returns null, and an unknown name throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if(path.Count == 0)
			{
				return this;
			}

			int index;
			string name;
			PXParameterRequestInstance.ParseChildPath(path[0], out name, out index);
			path.RemoveAt(0);

			switch(name)
			{
				case "parameters":
					if(m_Parameters != null)
					{
						return m_Parameters.GetElement(path);
					}
					return null;
				case "documentation":
					// A path that ends at "documentation" returns the whole collection.
					if(path.Count == 0)
					{
						return Documentation;
					}
					
					int contentIndex;
					string contentName;
					PXParameterRequestInstance.ParseChildPath(path[0], out contentName, out contentIndex);
					if(contentName != "content")
					{
						throw new Artech.Packages.Patterns.PatternInstanceException(
							string.Format("Child '{0}' not found in '{1}'.", name + "/" + contentName, GetType()));
					}
					path.RemoveAt(0);
					if(Documentation != null && contentIndex >= 0 && contentIndex < Documentation.Count)
					{
						return Documentation[contentIndex].GetElement(path);
					}
					return null;
			}
			throw new Artech.Packages.Patterns.PatternInstanceException(
				string.Format("Child '{0}' not found in '{1}'.", name, GetType()));
		}

		/// <summary>
		/// With an empty Webpanel this gives "Link ()".
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "Link ({0})", 
				Webpanel);
		}

		#region TargetValue

		/// <summary>
		/// These constants name the values Target is meant to hold; the setter does not check
		/// against them. Initialize's default matches Self.
		/// </summary>
		public static class TargetValue
		{
			public const string Top = "Top";
			public const string Parent = "Parent";
			public const string Self = "Self";
			public const string New = "New";		
		}

		#endregion
	}
}
