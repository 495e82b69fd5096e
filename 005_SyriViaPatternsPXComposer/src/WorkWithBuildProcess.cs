/*
 * Hooks the composer into the pattern build through a set of build-process overrides. Before the
 * build it checks the licence, resets and reloads the settings, and hands their XML to
 * GlobalConfigGeneral. Before each object is generated it names that object and sets its
 * description. Before objects are saved it applies master page, theme, web-component flag and
 * main-program flag to every level web panel, in that order. After the objects are saved it
 * replaces each panel's categories and saves the panel again.
 */
using System.Collections.Generic;
using Artech.Common.Properties;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.CustomTypes;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Engine;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework;
using Artech.Genexus.Common;
using SyriVia.Patterns.PXComposer.Helpers;
using SyriVia.Patterns.PXTools.Helper;
using SyriVia.Patterns.PXTools.License;

namespace SyriVia.Patterns.PXComposer
{
    #pragma warning disable 1591 // Debería tener un doc comment pero está mal hecho, ya estoy cansado del warning.
    /// <summary>
    /// Every helper below walks the Level group of generated objects. Each one casts the generated
    /// object to WebPanel, so any object in that group that is not a WebPanel raises
    /// InvalidCastException.
    /// </summary>
    internal class WorkWithBuildProcess : PatternBuildProcess
    {        
        public override void BeforeStartBuild(PatternInstance instance)
        {
	        // The licence check runs before the base hook, so nothing else in the build starts
	        // first.
	        License.CheckLicense(true, instance.Model);
            base.BeforeStartBuild(instance);

			// Settings
            PXComposerSettings.ResetCache(instance.Model);
            PXComposerSettings settings = PXComposerSettings.Get(instance.Model);
            // The settings are serialised to XML and loaded into GlobalConfigGeneral, which the
            // Global helpers used later in the build can draw on.
            GlobalConfigGeneral.FromXml(settings.ToXmlDocument());
        }

        public override void AfterImportResources(PatternInstance instance)
        {
            base.AfterImportResources(instance);
           
	        // Settings
            PXComposerSettings.ResetCache(instance.Model);
        }

        public override void BeforeGenerateObject(PatternInstance instance, InstanceObject instanceObject)
        {
            PXComposerInstance wwInstance = null;
            if (instanceObject.Instance != null)
            {
                // The composer instance is loaded only when the instance object carries one;
                // otherwise wwInstance stays null.
                wwInstance = PXComposerInstance.Load(instanceObject.Instance);
            }
            PXComposerSettings settings = PXComposerSettings.Get(instanceObject.Model);

            // The panel name is built from the level name and the object type, with an empty first
            // argument. The result replaces the object's name and is written to the output window.
            string lvlName = GlobalCp.LevelName(instanceObject);
            string panelName = Global.PanelName("", lvlName, GlobalCp.ObjectType(instanceObject));
            instanceObject.Name = panelName;
            OutputWindow.WriteLine("Instance Object Name \"" + panelName + "\"");

            // The description stays empty for non-level objects. Only a non-empty result replaces
            // the object's description, so an empty one leaves the existing description as it was.
            string panelDescription = "";
            if (instanceObject.Object == PXComposerObject.Level)
            {
                LevelElement level = wwInstance.GetElement<LevelElement>(instanceObject.Element);
                // Global.PanelDescription gets both the level's description and its name.
                panelDescription = Global.PanelDescription(level.Description, level.Name);
            }
            if (panelDescription != string.Empty)
            {
                instanceObject.Description = panelDescription;
            }


        }

        public override void BeforeSaveObjects(PatternInstance instance, InstanceObjects instanceObjects)
        {
            PXComposerInstance wwInstance = null;
            if (instance != null)
            {
                wwInstance = PXComposerInstance.Load(instance);
            }

            // The instance is loaded before the base hook runs, and the four helpers run after it.
            base.BeforeSaveObjects(instance, instanceObjects);

            PXComposerSettings settings = PXComposerSettings.Get(instance.Model);
	        // Master page, theme, web-component flag and main-program flag are applied in this
	        // order. All four use the same Level group and the same loaded instance.
	        SetObjectsMasterPage(wwInstance, instanceObjects.GetGroup(PXComposerObject.Level), settings);
	        SetObjectsTheme(wwInstance, instanceObjects.GetGroup(PXComposerObject.Level), settings);
            SetObjectsType(wwInstance, instanceObjects.GetGroup(PXComposerObject.Level), settings);
            SetObjectsMainProgram(wwInstance, instanceObjects.GetGroup(PXComposerObject.Level));
        }

        public override void AfterSaveObjects(PatternInstance instance, InstanceObjects instanceObjects)
        {
            PXComposerInstance wwInstance = null;
            if (instance != null)
            {
                wwInstance = PXComposerInstance.Load(instance);
            }

            base.AfterSaveObjects(instance, instanceObjects);

            PXComposerSettings settings = PXComposerSettings.Get(instance.Model);
	        // Categories are applied after saving because SetObjectsCategories saves each changed
	        // panel itself.
	        SetObjectsCategories(wwInstance, instanceObjects.GetGroup(PXComposerObject.Level), settings);
        }


        private void SetObjectsType(PXComposerInstance wwInstance, InstanceObjectsGroup group, PXComposerSettings settings)
        {
            // Type
            if (group != null)
            {
                foreach (InstanceObject instanceObject in group)
                {
                    WebPanel wp = (WebPanel)instanceObject.GeneratedObject;

                    // Level	
                    if (instanceObject.Object == PXComposerObject.Level)
                    {
                        LevelElement lvlElement = wwInstance.GetElement<LevelElement>(instanceObject.Element);
                        // The comparison is ordinal and case-sensitive. For example, a type of
                        // "Component" sets WEB_COMP to "Yes", while "component" or "Popup" sets it
                        // to "No".
                        if ( lvlElement.Type == "Component" )
                        {
	                        wp.SetPropertyValue("WEB_COMP", "Yes");
                        }
                        else
                        {
	                        wp.SetPropertyValue("WEB_COMP", "No");
                        }
                    }

                }
            }
        }

        private void SetObjectsMasterPage(PXComposerInstance pxInstance, InstanceObjectsGroup group, PXComposerSettings settings)
        {
            if (group != null)
            {
                // isSet marks that the level gave no explicit master page and the type-based
                // default from the settings should apply. It is reset to true for each object.
                bool isSet;
                foreach (InstanceObject instanceObject in group)
                {
                    isSet = true;
                    WebPanel wp = (WebPanel)instanceObject.GeneratedObject;

                    // Level	
                    if (instanceObject.Object == PXComposerObject.Level)
                    {
                        LevelElement lvlElement = pxInstance.GetElement<LevelElement>(instanceObject.Element);
                        if (lvlElement.MasterPage != "<default>")
                        {
                            isSet = false;
                            if (lvlElement.MasterPage == "<none>")
                            {
                                wp.SetPropertyValue("MasterPage", new WebPanelReference());
                            }
                            else
                            {
                                WebPanel mp = WebPanel.Get(instanceObject.Model, Global.KBQualifiedName(lvlElement.MasterPage));
                                if ( mp != null )
                                {
                                    wp.SetPropertyValue("MasterPage", new WebPanelReference(mp)); 
                                }
                                else
                                {
                                    // An unknown master page name stops the whole build with a
                                    // PatternApplicationException.
                                    throw new PatternApplicationException(string.Format("Invalid MasterPage {0}", lvlElement.MasterPage));
                                }
                            }
                        }
                    }

                    if (isSet)
                    {
                        WebPanel mp = null;
                        // Level	
                        if (instanceObject.Object == PXComposerObject.Level)
                        {
                            LevelElement lvlElement = pxInstance.GetElement<LevelElement>(instanceObject.Element);
                            // For the default: Component gets no master page, Popup and "Web
                            // Panel" take the matching settings entry, and any other type gets
                            // none. For example, a Popup level with MasterPage "<default>" and a
                            // null settings popup ends up with an empty reference.
                            switch (lvlElement.Type)
                            {
                                case "Component":
                                    break;
                                case "Popup":
                                    mp = settings.MasterPages.Popup;
                                    break;
                                case "Web Panel":
                                    mp = settings.MasterPages.WebPanel;
                                    break;
                                default:
                                    break;
                            }
                        }
                        // Non-level objects also reach here with mp null, so their master page is
                        // cleared.
                        if (mp != null)
                        {
                            wp.SetPropertyValue("MasterPage", new WebPanelReference(mp));
                        }
                        else
                        {
                            wp.SetPropertyValue("MasterPage", new WebPanelReference());
                        }
                    }
                }
            }
        }

        private void SetObjectsTheme(PXComposerInstance pxInstance, InstanceObjectsGroup group, PXComposerSettings settings)
        {
            if (group != null)
            {
                foreach (InstanceObject instanceObject in group)
                {
                    WebPanel wp = (WebPanel)instanceObject.GeneratedObject;

                    // Level	
                    if (instanceObject.Object == PXComposerObject.Level)
                    {
                        LevelElement lvlElement = pxInstance.GetElement<LevelElement>(instanceObject.Element);
                        // "<default>" clears the theme reference. Any other value is looked up by
                        // its plain name, without the KB-qualified conversion the master page
                        // lookup uses.
                        if (lvlElement.Theme != "<default>")
                        {
                            // Like the master page lookup, a theme that cannot be found fails the
                            // whole build with an error.
                            Theme th = Theme.Get(instanceObject.Model, lvlElement.Theme);
                            if (th == null)
                            {
                                throw new PatternApplicationException(string.Format("Invalid Theme {0}", lvlElement.Theme));
                            }
                            // The theme is stored as a reference to the theme object's key, not by
                            // name.
                            wp.SetPropertyValue("Theme", new KBObjectReference(th.Key));
                        }
                        else
                        {
                            wp.SetPropertyValue("Theme", new KBObjectReference());
                        }
                    }

                }
            }
        }

        private void SetObjectsCategories(PXComposerInstance pxInstance, InstanceObjectsGroup group, PXComposerSettings settings)
        {
            if (group != null)
            {
                foreach (InstanceObject instanceObject in group)
                {
                    WebPanel wp = (WebPanel)instanceObject.GeneratedObject;
                    LevelElement lvlElement = null;

                    // Level	
                    if (instanceObject.Object == PXComposerObject.Level)
                    {
                        lvlElement = pxInstance.GetElement<LevelElement>(instanceObject.Element);
                    }

                    // Precedence: the level's own categories, then the instance's, then a copy
                    // built from the settings' category names. If none of these exists, the panel
                    // is left unchanged and is not saved.
                    GXCategoriesElement cats = null;
                    if (lvlElement != null)
                    {
                        cats = lvlElement.Categories;
                    }
                    if ( cats == null  &&  pxInstance.Categories != null )
                    {
                        cats = pxInstance.Categories;
                    }
                    if ( cats == null  &&  settings.Categories != null )
                    {
                        // A new element is built so the settings' categories can be applied in the
                        // same way as an instance's.
                        cats = new GXCategoriesElement();
                        foreach ( SettingsGXCategoryElement cat in settings.Categories )
                        {
	                        cats.AddGXCategory(cat.Name);
                        }
                    }
                    if ( cats != null )
                    {
                        // Removal runs over a copy of the current categories, so RemoveCategory
                        // does not change the sequence being walked.
                        List<Entity> list = new List<Entity>(wp.Categories);
                        // Every existing category is removed first. A categories element with no
                        // entries therefore leaves the panel with no categories at all.
                        foreach ( Entity item in list )
                        {
                            wp.RemoveCategory(item);
                        }
                        foreach ( GXCategoryElement item in cats.Categories )
                        {
                            wp.AddCategory(item.Name);
                        }
                        // Saved here because this runs from AfterSaveObjects, after the objects
                        // have already been saved once.
                        wp.Save();
	                }

                }
            }
        }

        private void SetObjectsMainProgram(PXComposerInstance pxInstance, InstanceObjectsGroup group)
        {
            if (group != null)
            {
                foreach (InstanceObject instanceObject in group)
                {
                    // Level	
                    if (instanceObject.Object == PXComposerObject.Level)
                    {
                        WebPanel wp = (WebPanel)instanceObject.GeneratedObject;
                        LevelElement lvlElement = pxInstance.GetElement<LevelElement>(instanceObject.Element);
                        // Web Panel
						if ( lvlElement.Type != "Component" )
						{
							wp.SetPropertyValue("IsMain", true);
						}
						else
						{
							wp.SetPropertyValue("IsMain", false);
						}
                    }
                }
            }
        }
    }
}
