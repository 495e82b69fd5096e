/*
 * Adds extra, per-control properties to pattern elements by copying the property definitions of
 * installed user controls. GetElementProperties chooses the controls by element type: SmartDevices
 * list controls for Layout, non-list and non-grid controls flagged IncludeInControlInfo for
 * ControlInfo, and the remaining unflagged ones (except QueryViewer) for UserControl. Each copied
 * property is renamed with its control's name as prefix, filed under a fixed category and given a
 * visible and an apply resolver built from the control's description. GridVisibleResolver is the
 * Layout visibility test, keyed on the customRender property.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Properties;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Specification;
using Artech.Packages.Patterns.Custom;
using Artech.Genexus.Common.Services;
using Artech.Packages.Patterns;
using System.Windows.Forms;
using System.Reflection;


namespace SyriVia.Patterns.PXTools.Helper
{
	public class CustomProperties : PatternCustomProperties
	{
		/// <summary>
		/// Overridden to add custom properties for user controls.
		/// </summary>
		public override void GetElementProperties(PatternBaseData patternObject, SpecificationType type, PatternElementCustomProperties properties)
		{
			// Element types other than Layout, ControlInfo and UserControl get no added
			// properties.
			if (type.Name == "Layout")
			{
				foreach (ControlDefinition def in GenexusBLServices.UserControlsManager.ControlDefinitionCollection)
				{
					if (def.ControlType == "list" && def.Platforms.Contains("SmartDevices"))
					{
						// One resolver pair is built per control and shared by all of that
						// control's copied properties.
						GridVisibleResolver visibleResolver = new GridVisibleResolver(def.Description);
						GridApplyResolver applyResolver = new GridApplyResolver(def.Description);

						PropDefinitionCollection propsDef = (PropDefinitionCollection)def.GetPropertiesDefinition();
						foreach (PropDefinition prop in propsDef)
						{
							// The definition is cloned before it is changed, and the name prefix
							// keeps same-named properties of different controls apart, e.g. a
							// Width property of controls A and B becomes A_Width and B_Width.
							PropDefinition newProp = prop.Clone();
							newProp.Name = string.Format("{0}_{1}", def.Name, newProp.Name);
							newProp.Category = @"General\Grid";
							newProp.Resolvers.Add(visibleResolver);
							newProp.Resolvers.Add(applyResolver);

							properties.Properties.Add(newProp);
						}
					}
				}
			}
			else if (type.Name == "ControlInfo")
			{
				foreach (ControlDefinition def in GenexusBLServices.UserControlsManager.ControlDefinitionCollection)
				{
					if (def.IncludeInControlInfo && def.ControlType != "list" && def.ControlType != "grid")
					{
						ControlInfoVisibleResolver visibleResolver = new ControlInfoVisibleResolver(def.Description);
						ControlInfoApplyResolver applyResolver = new ControlInfoApplyResolver(def.Description);

						PropDefinitionCollection propsDef = (PropDefinitionCollection)def.GetPropertiesDefinition();
						foreach (PropDefinition prop in propsDef)
						{
							// These three properties are not copied for ControlInfo controls.
							if (prop.Name != "ControlType" && prop.Name != "ControlName" && prop.Name != "Attribute")
							{
								PropDefinition newProp = prop.Clone();
								newProp.Name = string.Format("{0}_{1}", def.Name, newProp.Name);
								newProp.Category = @"General\General";
								newProp.Resolvers.Add(visibleResolver);
								newProp.Resolvers.Add(applyResolver);

								properties.Properties.Add(newProp);
							}
						}
					}
				}
			}
			else if (type.Name == "UserControl")
			{
				foreach (ControlDefinition def in GenexusBLServices.UserControlsManager.ControlDefinitionCollection)
				{
					// Only controls not flagged IncludeInControlInfo reach this branch, so no
					// control is offered under both ControlInfo and UserControl.
					if (!def.IncludeInControlInfo && def.ControlType != "list" && def.ControlType != "grid" && def.Name != "QueryViewer")
					{
						UserControlVisibleResolver visibleResolver = new UserControlVisibleResolver(def.Description);
						UserControlApplyResolver applyResolver = new UserControlApplyResolver(def.Description);

						OutputWindow.WriteLine ( def.Name);
						PropDefinitionCollection propsDef = (PropDefinitionCollection)def.GetPropertiesDefinition();
						foreach (PropDefinition prop in propsDef)
						{
							if (prop.Name != "Attribute")
							{
								PropDefinition newProp = prop.Clone();
								newProp.Name = string.Format("{0}_{1}", def.Name, newProp.Name);
								OutputWindow.WriteLine(newProp.EditorTypeName);
								// Properties whose type name contains ControlAttVarReference are
								// retyped as System.String, and the value resolvers on the clone
								// are emptied through the private field m_valuesResolvers before
								// the visible and apply resolvers are added; if that field is
								// absent, GetField returns null and the GetValue call throws.
								if (newProp.TypeName.IndexOf("ControlAttVarReference")!=-1)
								{
									OutputWindow.WriteLine(newProp.Name + ":" + newProp.TypeName);
									OutputWindow.WriteLine("NonExclusiveValues" + newProp.Resolvers.GetNonExclusiveValuesSupported());
									newProp.TypeName = "System.String, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
									BindingFlags flags = BindingFlags.NonPublic|BindingFlags.Instance;
									Type t = newProp.Resolvers.GetType();
									FieldInfo fi = t.GetField("m_valuesResolvers", flags);
									List<IValuesResolver>  myResolvers = (List<IValuesResolver> )fi.GetValue(newProp.Resolvers);
									myResolvers.Clear();
									fi.SetValue(newProp.Resolvers, myResolvers);
								}
								newProp.Resolvers.Add(visibleResolver);
								newProp.Resolvers.Add(applyResolver);
								properties.Properties.Add(newProp);
							}
						}
					}
				}
			}
		}
	}
	#region  VisibleResolver
	/// <summary>
	/// Visibility test for Layout grid properties: a property is shown only while the element's
	/// customRender value equals the control description given to the constructor.
	/// </summary>
	class GridVisibleResolver : IVisibleResolver
	{
		string m_ControlDescription;

		public GridVisibleResolver(string userControlDescription)
		{
			m_ControlDescription = userControlDescription;
		}

		#region IVisibleResolver Members
		public bool IsVisible(IPropertyBag properties)
		{
			// The grid property is shown only when customRender equals this control's description.
			if (properties.GetPropertyValue<string>("customRender") == m_ControlDescription)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Names customRender as the one property this visibility depends on.
		/// </summary>
		public string[] GetDependencies()
		{
			return new string[] { "customRender" };
		}
		#endregion
	}
	#endregion	
}
