using System;
using System.Collections.Generic;
using Artech.Packages.Patterns.Engine;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Packages.Patterns.Definition;
using Artech.Genexus.Common;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;
using SyriVia.Patterns.PXTools.Helper.CustomType;
using Artech.Genexus.Common.CustomTypes;
using Artech.Architecture.Common.Descriptors;
using Artech.Udm.Framework;
using Artech.Packages.Patterns.Custom;

namespace SyriVia.Patterns.PXFlowController
{
    /// <summary>
    /// In this class you can override methods of the pattern engine,
    /// so your pattern can do improved validations or modify anything
    /// that is built when instances of your pattern are applied in a KB.
    /// </summary>
    public class PXFlowControllerBuildProcess : PatternBuildProcess
    {
        /// <summary>
        /// It is meant to update the parent object (which owns a pattern instance) with
        /// additional functionality (properties, links to other object, etc) that is defined
        /// by the used pattern. For example, add a property to an object. This method is executed
        /// for every pattern instance that uses the pattern of this build process.
        /// </summary>
        /// <param name="parent">Owner object of the applied pattern instance(<paramref name="instance"/>).</param>
        /// <param name="instance">Instance of the pattern applied on the <paramref name="parent"/> object.</param>
        public override void UpdateParentObject(KBObject parent, PatternInstance instance)
        {
 	        base.UpdateParentObject(parent, instance);
        }

        /// <summary>
        /// This method is invoked at the beginning of the build process. It allow the opportunity to
        /// change the build set (add new objects to be built) and/or collect some 
        /// information that may be used later on while generating objects.
        /// </summary>
        /// <param name="instance">The pattern instance being built.</param>
        /// <param name="buildObjects">The list of pattern objects to be built as part of the instance being built.</param>
        public override void BeforeGenerateObjects(PatternInstance instance, IBaseCollection<PatternObject> buildObjects)
        {
            base.BeforeGenerateObjects(instance, buildObjects);
            return;
        }

        /// <summary>
        /// Called just before a single instance object is built (generated). It can be used to
        /// modify attributes (within limits) of the generated objects. For example, set the
        /// name of a webpanel to be generated programatically.
        /// </summary>
        /// <param name="instance">The pattern instance being built.</param>
        /// <param name="instanceObject">The instance object that is about to be built.</param>
        public override void BeforeGenerateObject(PatternInstance instance, InstanceObject instanceObject)
        {
            base.BeforeGenerateObject(instance, instanceObject);

            // Instance of the Pattern
            PXFlowControllerInstance fcInstance = PXFlowControllerInstance.Load(instance);

            PXFlowControllerSettings settings = PXFlowControllerSettings.Load(instance.Model);
            GlobalConfigGeneral.FromXml(PXFlowControllerSettings.CurrentXmlDocument);

            // The page name comes from the level element name and the flow-control web panel kind,
            // with no prefix.
            Global.ObjType designObjType = Global.ObjType.FlowController;
            // GetElement is assumed to return a non-null element; a null would fail on the Name
            // read below.
            LevelElement element = fcInstance.GetElement<LevelElement>(instanceObject.Element);
            string elementName = element.Name;
            string newPanelName = Global.PanelName("", elementName, designObjType);

            instanceObject.Name = newPanelName;
            instanceObject.Description = element.Description;
            OutputWindow.WriteLine("Instance Object Name \"" + newPanelName + "\"");
            return;
        }

        /// <summary>
        /// Sets the master page of the generated WebPanels.
        /// </summary>
        /// <param name="fcInstance">Instance of pattern</param>
        /// <param name="group">Group of GeneratedObjects of the instance</param>
        private void SetObjectsMasterPage(PXFlowControllerInstance fcInstance, InstanceObjectsGroup group, PXFlowControllerSettings settings)
        {
            if (group != null)
            {
                foreach (InstanceObject io in group)
                {

                    bool searchGlobal = true;
                    // The generated object is cast to WebPanel with no check, so every object in
                    // the group must be a web panel.
                    WebPanel webPanel = (WebPanel)io.GeneratedObject;

                    if (io.Object == PXFlowControllerObject.FlowController)
                    {
                        LevelElement element = fcInstance.GetElement<LevelElement>(io.Element);

                        if (element.MasterPage != "<default>")
                        {
                            searchGlobal = false;
                            if (element.MasterPage == "<none>")
                            {
                                webPanel.SetPropertyValue("MasterPage", new WebPanelReference());
                            }
                            else
                            {
                                // If the named master page is not found, the reference is built
                                // from whatever Get returns for it.
                                WebPanel foundMasterPage = WebPanel.Get(io.Model, Global.KBQualifiedName(element.MasterPage));
                                webPanel.SetPropertyValue("MasterPage", new WebPanelReference( foundMasterPage ));
                            }
                        }
                    }

                    // Objects of other pattern types, and elements set to "<default>", take the
                    // master page from settings or get none.
                    if (searchGlobal)
                    {
                        WebPanel masterPage = settings.MasterPages.WebPanel;
                        if (masterPage != null)
                        {
                            webPanel.SetPropertyValue("MasterPage", new WebPanelReference( masterPage ));
                        }
                        else
                        {
                            webPanel.SetPropertyValue("MasterPage", new WebPanelReference());
                        }
                    }
                }
            }
        }

        private void SetObjectsTheme(PXFlowControllerInstance fcInstance, InstanceObjectsGroup group, PXFlowControllerSettings settings)
        {
            if (group != null)
            {
                Theme theme;

                foreach (InstanceObject io in group)
                {
                    WebPanel webPanel = (WebPanel)io.GeneratedObject;
                    if (io.Object == PXFlowControllerObject.FlowController)
                    {
                        LevelElement element = fcInstance.GetElement<LevelElement>(io.Element);

                        // Unlike master pages, "<default>" clears the theme instead of using a
                        // value from settings.
                        if (element.Theme != "<default>")
                        {
                            // The theme is assumed to exist; a missing name would fail when
                            // reading Key.
                            theme = Theme.Get(io.Model, element.Theme);
                            webPanel.SetPropertyValue("Theme", new KBObjectReference(theme.Key));
                        }
                        else
                        {
                            webPanel.SetPropertyValue("Theme", new KBObjectReference());
                        }
                    }
                }
            }
        }

        private void SetObjectsMainProgram(PXFlowControllerInstance fcInstance, InstanceObjectsGroup group)
        {
            if (group != null)
            {
                foreach (InstanceObject io in group)
                {
                    if (io.Object == PXFlowControllerObject.FlowController)
                    {
                        WebPanel webPanel = (WebPanel)io.GeneratedObject;
                        webPanel.SetPropertyValue("IsMain", true);
                    }
                }
            }
        }

        /// <summary>
        /// This method is invoked just before saving in the KB all the generated 
        /// objects of this pattern. This can be used to modify objects are being built in a special way.
        /// </summary>
        /// <param name="instance">Instance being built.</param>
        /// <param name="instanceObjects">List of objects have been generated.</param>
        public override void BeforeSaveObjects(PatternInstance instance, InstanceObjects instanceObjects)
        {
            base.BeforeSaveObjects(instance, instanceObjects);

            PXFlowControllerInstance fcInstance = null;
            // instance is dereferenced below for Model regardless, so the null guard only shields
            // Load.
            if (instance != null)
            {
                fcInstance = PXFlowControllerInstance.Load(instance);
            }
            PXFlowControllerSettings settings = PXFlowControllerSettings.Load(instance.Model);

            // All three passes work on the same FlowController group and set separate properties,
            // so their order does not matter.
            SetObjectsMainProgram(fcInstance, instanceObjects.GetGroup(PXFlowControllerObject.FlowController));
            SetObjectsMasterPage(fcInstance, instanceObjects.GetGroup(PXFlowControllerObject.FlowController), settings);
            SetObjectsTheme(fcInstance, instanceObjects.GetGroup(PXFlowControllerObject.FlowController), settings);
        }
    }
}
