/*
 * Drives the build of a parameter-request pattern instance through its lifecycle hooks. At build
 * start it checks the license and loads settings into global configuration. Before each object is
 * generated it names it and, for Level objects, describes it. Before saving it sets master page,
 * theme, component flag and main-program flag on each Level web panel. After saving it assigns
 * categories, applies smart-device generation and deletes smart-device panels that no level still
 * claims. Settings come from PXParameterRequestSettings, whose cache is reset at build start and
 * after resource import so that later Get calls reread the model.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Common.Properties;
using Artech.Genexus.Common;
using Artech.Genexus.Common.CustomTypes;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts.SDT;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Engine;
using Artech.Packages.Patterns.Objects;
using Artech.Patterns.WorkWithDevices.Objects;
using SyriVia.Patterns.PXParameterRequest.Helpers;
using Artech.Udm.Framework.References;
using SyriVia.Patterns.PXTools.License;
using SyriVia.Patterns.PXTools.Helper;
using SyriVia.Patterns.PXParameterRequest.Resources;
using Artech.Udm.Framework;

namespace SyriVia.Patterns.PXParameterRequest
{
	class ParameterRequestBuildProcess : PatternBuildProcess
	{
		public override void BeforeStartBuild(PatternInstance instance)
		{
			License.CheckLicense(true, instance.Model);

			base.BeforeStartBuild(instance);

			// The cache is reset before Get so the settings reflect the model's current state, and
			// GlobalConfigGeneral is then filled from the settings XML for the helpers used later
			// in the build.
			PXParameterRequestSettings.ResetCache(instance.Model);
			PXParameterRequestSettings data = PXParameterRequestSettings.Get(instance.Model);
			GlobalConfigGeneral.FromXml(data.ToXmlDocument());
		}

		public override void AfterImportResources(PatternInstance instance)
		{
			base.AfterImportResources(instance);

			// Imported resources may change the settings, so the cache is dropped and the next Get
			// reads them again.
			PXParameterRequestSettings.ResetCache(instance.Model);
		}

		public override void BeforeGenerateObject(PatternInstance instance, InstanceObject instanceObject)
		{
			// wwinstance stays null when instanceObject.Instance is null, and the Level branch
			// below dereferences it.
			PXParameterRequestInstance wwinstance = null;
			if (instanceObject.Instance != null)
			{
				wwinstance = PXParameterRequestInstance.Load(instanceObject.Instance);
			}

			// Get settings
			var settings = PXParameterRequestSettings.Get(instanceObject.Model);

			// Get name
			var lnameDescription = GlobalPR.LevelName(instanceObject); 
			// The panel name is built from the level name and the object type, with an empty
			// prefix.
			instanceObject.Name = Global.PanelName("", lnameDescription, GlobalPR.ObjectType(instanceObject));

			OutputWindow.WriteLine("Instance Object Name \"" + instanceObject.Name + "\"");

			// Get description
			string description = "";
			if (instanceObject.Object == PXParameterRequestObject.Level)
			{
				LevelElement level = wwinstance.GetElement<LevelElement>(instanceObject.Element);
				description = Global.PanelDescription(level.Description, level.Name);
			}

			// An empty result leaves the object's existing Description unchanged, which is the
			// case for every non-Level object.
			if (description != string.Empty)
			{
				instanceObject.Description = description;
			}
		}

		public override void BeforeSaveObjects(PatternInstance instance, InstanceObjects instanceObjects)
		{
			PXParameterRequestInstance wwinstance = null;
			if (instance != null)
			{
				wwinstance = PXParameterRequestInstance.Load(instance);
			}
			base.BeforeSaveObjects(instance, instanceObjects);

			var settings = PXParameterRequestSettings.Get(instance.Model);

			// Update Panels
			SetObjectsMasterPage(wwinstance, instanceObjects.GetGroup(PXParameterRequestObject.Level), settings);
			SetObjectsTheme(wwinstance, instanceObjects.GetGroup(PXParameterRequestObject.Level), settings);
			SetObjectsType(wwinstance, instanceObjects.GetGroup(PXParameterRequestObject.Level), settings);
			SetObjectsMainProgram(wwinstance, instanceObjects.GetGroup(PXParameterRequestObject.Level));
		}

		/// <summary>
		/// Sets WEB_COMP to "Yes" only when the level Type is exactly "Component"; any other type,
		/// such as "List" or "Popup", gets "No".
		/// </summary>
		private void SetObjectsType(PXParameterRequestInstance wwInstance, InstanceObjectsGroup group, PXParameterRequestSettings settings)
		{
			if (group != null)
			{
				foreach (InstanceObject io in group)
				{
					var webpanel = (WebPanel)io.GeneratedObject;
					if (io.Object == PXParameterRequestObject.Level)
					{
						var level = wwInstance.GetElement<LevelElement>(io.Element);
						if (level.Type == "Component")
						{
							webpanel.SetPropertyValue("WEB_COMP", "Yes");
						}
						else
						{
							webpanel.SetPropertyValue("WEB_COMP", "No");
						}
					}
				}
			}
		}


		private void SetObjectsMasterPage(PXParameterRequestInstance pxInstance, InstanceObjectsGroup group, PXParameterRequestSettings settings)
		{
			if (group != null)
			{
				foreach (InstanceObject io in group)
				{
					bool defaultMasterPage = true;
					var webpanel = (WebPanel)io.GeneratedObject;
					if (io.Object == PXParameterRequestObject.Level)
					{
						var level = pxInstance.GetElement<LevelElement>(io.Element);
						if (level.MasterPage != "<default>")
						{
							defaultMasterPage = false;
							if (level.MasterPage == "<none>")
							{
								webpanel.SetPropertyValue("MasterPage", new WebPanelReference());
							}
							else
							{
								var masterPage = WebPanel.Get(io.Model, Global.KBQualifiedName(level.MasterPage));
								if (masterPage != null)
								{
									webpanel.SetPropertyValue("MasterPage", new WebPanelReference(masterPage));
								}
								else
								{
									throw new Artech.Packages.Patterns.PatternApplicationException(string.Format("Invalid MasterPage {0}", level.MasterPage));
								}
							}
						}
					}

					if (defaultMasterPage)
					{
						WebPanel defaultMaster = null;
						if (io.Object == PXParameterRequestObject.Level)
						{
							LevelElement levelElement = pxInstance.GetElement<LevelElement>(io.Element);
							// "Component" and any unlisted type leave defaultMaster null, so the
							// panel ends up with an empty master page reference. For example, a
							// "Popup" level with "<default>" gets settings.MasterPages.Popup.
							switch (levelElement.Type)
							{
								case "Component": break;
								case "List": defaultMaster = settings.MasterPages.List; break;
								case "Popup": defaultMaster = settings.MasterPages.Popup; break;
								case "Process": defaultMaster = settings.MasterPages.Process; break;
								case "Prompt": defaultMaster = settings.MasterPages.Prompt; break;
								case "Report": defaultMaster = settings.MasterPages.Report; break;
								case "Web Panel": defaultMaster = settings.MasterPages.WebPanel; break;
							}
						}
						if (defaultMaster != null)
						{
							webpanel.SetPropertyValue("MasterPage", new WebPanelReference(defaultMaster));
						}
						else
						{
							webpanel.SetPropertyValue("MasterPage", new WebPanelReference());
						}
					}
				}
			}
		}

		/// <summary>
		/// "&lt;default&gt;" clears the theme with an empty reference; any other name must match an
		/// existing Theme, or a PatternApplicationException is thrown.
		/// </summary>
		private void SetObjectsTheme(PXParameterRequestInstance pxInstance, InstanceObjectsGroup group, PXParameterRequestSettings settings)
		{
			if (group != null)
			{
				foreach (InstanceObject io in group)
				{
					var webpanel = (WebPanel)io.GeneratedObject;
					if (io.Object == PXParameterRequestObject.Level)
					{
						var level = pxInstance.GetElement<LevelElement>(io.Element);
						if (level.Theme != "<default>")
						{
							var theme = Theme.Get(io.Model, level.Theme);
							if (theme == null)
							{
								throw new Artech.Packages.Patterns.PatternApplicationException(string.Format("Invalid Theme {0}", level.Theme));
							}

							webpanel.SetPropertyValue("Theme", new KBObjectReference(theme.Key));
						}
						else
						{
							webpanel.SetPropertyValue("Theme", new KBObjectReference());
						}
					}
				}
			}
		}

		public override void AfterSaveObjects(PatternInstance instance, InstanceObjects instanceObjects)
		{
			PXParameterRequestInstance wwinstance = null;
			if (instance != null)
			{
				wwinstance = PXParameterRequestInstance.Load(instance);
			}
			base.AfterSaveObjects(instance, instanceObjects);

			// Both global configurations are refreshed from the same settings XML before the
			// category and smart-device steps run.
			var settings = PXParameterRequestSettings.Get(instance.Model);
			GlobalConfigGeneral.FromXml(settings.ToXmlDocument());
			GlobalParameterRequestConfig.FromXml(settings.ToXmlDocument());

			SetObjectsCategories(wwinstance, instanceObjects.GetGroup(PXParameterRequestObject.Level), settings);

			// lastIndex counts every level, including those with GenerateSD off, so it stays
			// aligned with the 1-based XPath position; for example, the third level maps to
			// /instance/level[3] even if the first two are skipped.
			if (SmartDeviceUpdater.CheckToGenerate(wwinstance))
			{
				XmlDocument doc = wwinstance.PatternInstance.PatternPart.ToXmlDocument();
				int lastIndex = 0;
				foreach (LevelElement le in wwinstance.Levels)
				{
					lastIndex++;
					if (le.GenerateSD)
					{
						XmlNode node = doc.SelectSingleNode("/instance/level[" + lastIndex.ToString() + "]");
						SmartDeviceUpdater.Apply(wwinstance, le, node);
					}
				}
			}

			//Delete panels SD
			bool panelUsed;
			// Each SDPanel child of the pattern instance is kept only if its name equals the
			// smart-device panel name of a level with GenerateSD on. A level whose GenerateSD was
			// switched off therefore has its panel deleted here.
			foreach (KBObject obj in wwinstance.Model.Objects.GetChildren(wwinstance.PatternInstance))
			{
				if (obj is SDPanel)
				{
					panelUsed = false;
					foreach (LevelElement level in wwinstance.Levels)
					{
						string opName = Global.PanelName("", level.Name, Global.ObjType.PXPRSmartDevice);
						if (obj.Name == opName && level.GenerateSD)
						{
							panelUsed = true;
							break;
						}
					}

					if (!panelUsed)
					{
						OutputWindow.WriteLine(string.Format("Deleting Panel for Smart Devices '{0}'... succeeded.", obj.Name));
						obj.Delete();
					}
				}
			}
		}

		/// <summary>
		/// Picks one category set per Level panel in this order: the level's own categories, then
		/// the instance's, then a set built from the settings names. If none exists, the panel's
		/// categories are left untouched.
		/// </summary>
		private void SetObjectsCategories(PXParameterRequestInstance pxInstance, InstanceObjectsGroup group, PXParameterRequestSettings settings)
		{
			if (group != null)
			{
				foreach (InstanceObject io in group)
				{
					var webpanel = (WebPanel)io.GeneratedObject;
					LevelElement level = null;
					if (io.Object == PXParameterRequestObject.Level)
					{
						level = pxInstance.GetElement<LevelElement>(io.Element);
					}

					GXCategoriesElement categoryElement = null;
					if (level != null)
					{
						categoryElement = level.Categories;
					}

					if (categoryElement == null && pxInstance.Categories != null)
					{
						categoryElement = pxInstance.Categories;
					}

					if (categoryElement == null && settings.Categories != null)
					{
						categoryElement = new GXCategoriesElement();
						foreach (SettingsGXCategoryElement sgx in settings.Categories)
						{
							categoryElement.AddGXCategory(sgx.Name);
						}
					}

					if (categoryElement != null)
					{
						// The current categories are copied first so that removing them does not
						// alter the sequence being enumerated.
						List<Entity> currentCategories = new List<Entity>(webpanel.Categories);
						foreach (Entity entity in currentCategories)
						{
							webpanel.RemoveCategory(entity);
						}

						// Existing categories are all removed before the chosen ones are added, so
						// the panel ends up with exactly the chosen set and no leftovers.
						foreach (GXCategoryElement gxelement in categoryElement.Categories)
						{
							webpanel.AddCategory(gxelement.Name);
						}

						// An explicit Save is needed because this runs after the objects have
						// already been saved.
						webpanel.Save();
					}
				}
			}
		}

		/// <summary>
		/// Marks every generated Level web panel as a main program by setting IsMain to true.
		/// </summary>
		private void SetObjectsMainProgram(PXParameterRequestInstance wwInstance, InstanceObjectsGroup group)
		{
			if (group != null)
			{
				foreach (InstanceObject io in group)
				{
					if (io.Object == PXParameterRequestObject.Level)
					{
						var webpanel = (WebPanel)io.GeneratedObject;
						webpanel.SetPropertyValue("IsMain", true);
					}
				}
			}
		}
	}
}
