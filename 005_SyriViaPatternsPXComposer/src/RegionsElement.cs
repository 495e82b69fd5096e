/*
 * Holds the settings of a group of regions (name, nested, width, height, class and stateful) plus
 * a list of RegionElement children, and maps them to and from a PatternInstanceElement of type
 * "Regions". Each setting has a paired Is...Default flag that starts true and is cleared by any
 * assignment through its property. SaveTo writes an attribute only when that flag is false and the
 * value is non-null, so untouched settings stay off the element. LoadFrom restores values and
 * flags from the element's attributes and rebuilds the regions from its "region" children, and
 * GetElement resolves a path into a region by index.
 */
using System;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Helpers;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXComposer
{
	#region RegionsElement
	public class RegionsElement : IPXComposerInstanceElement
	{
		protected string m_ElementName;
		private string m_Name;
		private bool m_IsNameDefault;
		private bool m_Nested;
		private bool m_IsNestedDefault;
		private string m_Width;
		private bool m_IsWidthDefault;
		private string m_Height;
		private bool m_IsHeightDefault;
		private string m_Class;
		private bool m_IsClassDefault;
		private bool m_Stateful;
		private bool m_IsStatefulDefault;
		private BaseCollection<RegionElement> m_Regions;
		private IPXComposerInstanceElement m_Parent;
		private string m_InternalPath;

		public RegionsElement()
		{
			Initialize();
		}

		public RegionsElement(string name)
		{
			Initialize();
			Name = name;
		}

		/// <summary>
		/// Defaults are empty strings for the text settings and true for Nested and Stateful, with
		/// every flag true; a fresh collection replaces the old one, which drops any regions.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Name = "";
			m_IsNameDefault = true;
			m_Nested = true;
			m_IsNestedDefault = true;
			m_Width = "";
			m_IsWidthDefault = true;
			m_Height = "";
			m_IsHeightDefault = true;
			m_Class = "";
			m_IsClassDefault = true;
			m_Stateful = true;
			m_IsStatefulDefault = true;
			m_Regions = new BaseCollection<RegionElement>();
			m_Regions.ItemAdded += new EventHandler<CollectionItemEventArgs<RegionElement>>(Regions_ItemAdded);
		}

		public PXComposerInstance Instance
		{
			get
			{
				return (Parent.Instance as PXComposerInstance);
			}
		}

		public IPXComposerInstanceElement Parent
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

		IPXComposerInstanceElement IPXComposerInstanceElement.Parent
		{
			get
			{
				return Parent;
			}
		}

		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}

		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
		}

		/// <summary>
		/// Example: Nested = true leaves the value as it was but clears the flag, so SaveTo then
		/// writes nested=true explicitly.
		/// </summary>
		public bool Nested
		{
			get
			{
				return m_Nested;
			}
			set
			{
				m_Nested = value;
				m_IsNestedDefault = false;
			}
		}

		public string Width
		{
			get
			{
				return m_Width;
			}
			set
			{
				m_Width = value;
				m_IsWidthDefault = false;
			}
		}

		public string Height
		{
			get
			{
				return m_Height;
			}
			set
			{
				m_Height = value;
				m_IsHeightDefault = false;
			}
		}

		public string Class
		{
			get
			{
				return m_Class;
			}
			set
			{
				m_Class = value;
				m_IsClassDefault = false;
			}
		}

		public bool Stateful
		{
			get
			{
				return m_Stateful;
			}
			set
			{
				m_Stateful = value;
				m_IsStatefulDefault = false;
			}
		}

		public Artech.Common.Collections.IBaseCollection<RegionElement> Regions
		{
			get
			{
				return m_Regions;
			}
		}

		public RegionElement AddRegion()
		{
			RegionElement regionElement = new RegionElement();
			m_Regions.Add(regionElement);
			return regionElement;
		}

		public RegionElement AddRegion(string name)
		{
			RegionElement regionElement = new RegionElement(name);
			m_Regions.Add(regionElement);
			return regionElement;
		}

		public RegionElement FindRegion(string name)
		{
			return Regions.Find(delegate(RegionElement regionElement)
			{
				return regionElement.Name == name;
			});
		}

		/// <summary>
		/// Runs for every region added to the collection, including those added by LoadFrom and
		/// Clone, and links the region back to this object.
		/// </summary>
		private void Regions_ItemAdded(object sender, CollectionItemEventArgs<RegionElement> e)
		{
			e.Data.Parent = this;
		}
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

		/// <summary>
		/// Validates the Type, then calls Initialize so values and regions from an earlier state
		/// cannot mix with the loaded ones.
		/// </summary>
		internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Regions")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Regions"));
			}
			Initialize();
			m_ElementName = element.Name;
			// Values and flags are read in pairs, as reported by GetPropertyValue and
			// IsPropertyDefault, so a later SaveTo writes back only the settings the element
			// marked as non-default.
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Nested = element.Attributes.GetPropertyValue<bool>("nested");
			m_IsNestedDefault = element.Attributes.IsPropertyDefault("nested");
			m_Width = element.Attributes.GetPropertyValue<string>("width");
			m_IsWidthDefault = element.Attributes.IsPropertyDefault("width");
			m_Height = element.Attributes.GetPropertyValue<string>("height");
			m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");
			m_Class = element.Attributes.GetPropertyValue<string>("class");
			m_IsClassDefault = element.Attributes.IsPropertyDefault("class");
			m_Stateful = element.Attributes.GetPropertyValue<bool>("stateful");
			m_IsStatefulDefault = element.Attributes.IsPropertyDefault("stateful");
			// Only "region" children are loaded, and their order sets the indexes GetElement uses.
			foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "region":
					{
						RegionElement regionElement = new RegionElement();
						regionElement.LoadFrom(child);
						Regions.Add(regionElement);
						break;
					}
				}
			}
		}

		internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Regions")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Regions"));
			}
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			// Bool values are boxed when passed here, so attValue is never null for Nested and
			// Stateful and only their flags decide whether they are written.
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "nested", m_Nested, m_IsNestedDefault);
			SaveAttribute(element, "width", m_Width, m_IsWidthDefault);
			SaveAttribute(element, "height", m_Height, m_IsHeightDefault);
			SaveAttribute(element, "class", m_Class, m_IsClassDefault);
			SaveAttribute(element, "stateful", m_Stateful, m_IsStatefulDefault);
			if (m_Regions != null)
			{
				foreach (RegionElement region in Regions)
				{
					Artech.Packages.Patterns.Objects.PatternInstanceElement patternInstanceElement = element.Children.AddNewElement("region");
					region.SaveTo(patternInstanceElement);
				}
			}
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Example: Width set to "" through the property has its flag cleared, so "" is written; a
		/// null Width is skipped even with the flag cleared.
		/// </summary>
		private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Copying through the setters marks every setting non-default in the copy, even those
		/// still default in the source, so the copy's SaveTo writes all six attributes whenever
		/// their values are non-null.
		/// </summary>
		public RegionsElement Clone()
		{
			RegionsElement regionsElement = new RegionsElement();
			regionsElement.Name = Name;
			regionsElement.Nested = Nested;
			regionsElement.Width = Width;
			regionsElement.Height = Height;
			regionsElement.Class = Class;
			regionsElement.Stateful = Stateful;
			foreach (RegionElement region in Regions)
			{
				regionsElement.Regions.Add(region.Clone());
			}
			return regionsElement;
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Consumes the first segment of the caller's list. Example: with three regions, index 3 or
		/// any negative index returns null, and a tag other than "region" throws
		/// PatternInstanceException.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string tagName;
			int restInfo;
			PXComposerInstance.ParseChildPath(path[0], out tagName, out restInfo);
			path.RemoveAt(0);
			switch (tagName)
			{
				case "region":
				{
					if (Regions != null && restInfo >= 0 && restInfo < Regions.Count)
					{
						return Regions[restInfo].GetElement(path);
					}
					return null;
				}
				default:
				{
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", tagName, GetType()));
				}
			}
		}

		public override string ToString()
		{
			return "Regions";
		}
	}
	#endregion
}
