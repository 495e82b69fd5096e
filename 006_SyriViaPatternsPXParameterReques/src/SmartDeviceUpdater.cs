using System;
using System.IO;
using System.Text;
using System.Xml;
using Artech.Common;
using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Common.Helpers;
using Artech.Common.Helpers.Strings;
using Artech.Common.Helpers.Structure;
using Artech.Common.Helpers.Templates;
using Artech.Common.Helpers.Templates.Generator;
 
using Artech.Architecture.Common;
using Artech.Architecture.Common.Services;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.BL.Framework.Services;
 
using Artech.Udm.Framework;
 
using Artech.Genexus.Common;
using Artech.Genexus.Common.Helpers;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;

using Artech.Patterns.WorkWithDevices.Objects;
using Artech.Patterns.WorkWithDevices.Parts;
 
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Definition;

using Artech.Packages.Patterns.Custom;

using SyriVia.Patterns.PXTools.Helper;

using System.Reflection;

namespace SyriVia.Patterns.PXParameterRequest
{
    /// <summary>
    /// Keeps one smart-device panel for each level flagged GenerateSD. The panel name comes from
    /// the level name and is looked up in the module of the instance's parent folder.
    /// </summary>
    internal static class SmartDeviceUpdater
    {
        public static void Apply(PXParameterRequestInstance prInstance, LevelElement levelElement, XmlNode levelNode)
        {
            Guid panelTypeGuid = Global.GXType.SDPanel;
            
            PatternDefinition panelSDDef = PatternEngine.GetPatternDefinition(panelTypeGuid);

            // Apply and Delete must build this name the same way, or Delete will not find the
            // panel.
            string panelSDName = Global.PanelName("", levelElement.Name, (Global.ObjType)Enum.Parse(typeof(Global.ObjType),"PXPRSmartDevice"));

            KBObject panelSD = KBObject.Get(prInstance.Model, panelTypeGuid, Global.KBQualifiedName(prInstance.ParentFolder.Module, panelSDName));

            // Name, description and parent are set only on a newly created panel. An existing
            // panel keeps its own.
            if (panelSD == null)
            {
                panelSD = new SDPanel(prInstance.Model);
                panelSD.Name = panelSDName;
                panelSD.Description = levelElement.Description;
                panelSD.Parent = prInstance.PatternInstance;
         
            }

            // The generated content is imported before Save, so a single save stores both a new
            // object and its part.
            UpdatePattern(prInstance, panelSD, levelElement, levelNode);

            try
            {
                panelSD.Save();
                OutputWindow.WriteLine("Saving Panel for Smart Devices '" + panelSDName + "'... succeeded.");
            }
            catch (Exception ex)
            {
                OutputWindow.WriteLine("Saving Panel for Smart Devices '" + panelSDName + "'... fail.");
                string message;
                // ValidationException.FullMessage carries the validation details. Only the message
                // text reaches the PatternInstanceException; the original exception is not
                // attached.
                if (ex is ValidationException)
                {
                    ValidationException vEx = (ValidationException)ex;
                    message = vEx.FullMessage;
                }
                else
                {
                    message = ex.Message;
                }
                throw new PatternInstanceException(message);
            }
        }

        public static void Delete(PXParameterRequestInstance prInstance, LevelElement levelElement)
        {
            Guid panelTypeGuid = Global.GXType.SDPanel;
            // Must match the name built in Apply.
            string panelSDName = Global.PanelName("", levelElement.Name, (Global.ObjType)Enum.Parse(typeof(Global.ObjType),"PXPRSmartDevice"));
            KBObject panelSD = KBObject.Get(prInstance.Model, panelTypeGuid, Global.KBQualifiedName(prInstance.ParentFolder.Module, panelSDName));

            if (panelSD != null)
                panelSD.Delete ();

            // Written whether or not a panel was found.
            OutputWindow.WriteLine("Deleting Panel for Smart Devices '" + panelSDName + "'... succeeded.");
        }

        /// <summary>
        /// Renders the "SDPanel" template to XML and imports it into the panel's SD part. Throws
        /// when the object has no such part.
        /// </summary>
        private static void UpdatePattern(PXParameterRequestInstance prInstance, KBObject panelSD, LevelElement levelElement, XmlNode levelNode)
        {
            StringBuilder sb = new StringBuilder(100);
            GeneratorParameters parameters = new GeneratorParameters();
            DefaultProvider.PrepareTemplateParameters(parameters);
            parameters.Properties["prInstance"] = prInstance;
            parameters.Properties["levelElement"] = levelElement;
            parameters.Properties["levelNode"] = levelNode;

            Global.AppendTemplateOutput(sb, PXParameterRequestPattern.Definition.DefinitionBasePath, "SDPanel", parameters);

            // Echoes the generated XML to the output window when the template's debug flag is set.
            if(prInstance.Settings.Template.ShowSDInstanceForDebug)
            {
                OutputWindow.WriteLine(sb.ToString());
            }

            XmlReader reader = XmlReader.Create (new StringReader (sb.ToString ()));

            KBObjectPart part = panelSD.Parts[Global.GXType.SDPanelPart];
            if (part != null)
            {
                Artech.Architecture.BL.Framework.Services.BLServices.KnowledgeManager.ImportInPart(reader, (KBPart<KBObject>)part);
            }
            else
            {
                throw new PatternInstanceException(string.Format("Object Part for PanelSD '{0}' not found.", panelSD.Name));
            }
        }

        /// <summary>
        /// True when at least one level has GenerateSD set.
        /// </summary>
        public static bool CheckToGenerate(PXParameterRequestInstance prInstance)
        {
            IBaseCollection<LevelElement> levels = GetSDLevels(prInstance);
            if (levels.Count > 0)
                return true;
            else
                return false;
        }

        public static IBaseCollection<LevelElement> GetSDLevels (PXParameterRequestInstance prInstance)
        {
            IBaseCollection<LevelElement> levels = new BaseCollection<LevelElement> ();
            foreach (LevelElement level in prInstance.Levels)
            {
                if (level.GenerateSD == true)
                {
                    levels.Add (level);
                }
            }   
            return levels;
        }
    }
}
