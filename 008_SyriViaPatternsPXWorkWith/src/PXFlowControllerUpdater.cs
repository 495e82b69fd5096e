/*
 * Keeps a companion PXFlowController pattern instance in step with a PXWorkWith instance. Its name
 * is built from the work-with name plus "Actions" and qualified by the work-with's module. Apply
 * finds or creates it, fills its pattern part by rendering the "MultiRowPXFlowController" template
 * with the work-with instance as a parameter, links it to the work-with pattern instance and saves
 * it. Delete removes it by the same name. CheckToGenerate tells whether one is needed by scanning
 * the work-with pattern XML for multi-row actions run on each line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using Artech.Architecture.Common;
using Artech.Architecture.Common.Descriptors;
using Artech.Common.Controls;
using Artech.Common.Diagnostics;
using Artech.Common.Framework.Commands;
using Artech.Common.Helpers;
using Artech.Common.Helpers.Templates;
using Artech.Common.Helpers.Templates.Generator;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Packages;
using Artech.Architecture.BL.Framework.Services;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework;

namespace SyriVia.Patterns.PXWorkWith
{
    public static class PXFlowControllerUpdater
    {
        public static void Apply(PXWorkWithInstance wwInstance)
        {
            Guid type = SyriVia.Patterns.PXTools.Helper.Global.GXType.PXFlowController;
            Artech.Packages.Patterns.PatternEngine.GetPatternDefinition(type);
            // Delete builds the name with the same expression, so both must stay identical or
            // Delete will not find what Apply saved.
            string name = SyriVia.Patterns.PXTools.Helper.Global.PanelName("", wwInstance.Name, SyriVia.Patterns.PXTools.Helper.Global.ObjType.PXFlowController) + "Actions";
            Artech.Packages.Patterns.Objects.PatternInstance fcInstance = Artech.Packages.Patterns.Objects.PatternInstance.Get(wwInstance.Model, type, SyriVia.Patterns.PXTools.Helper.Global.KBQualifiedName(wwInstance.ParentFolder.Module, name));
            // A new instance uses its name as its description; an existing instance keeps its
            // description.
            if (fcInstance == null)
            {
                fcInstance = new Artech.Packages.Patterns.Objects.PatternInstance(wwInstance.Model, type);
                fcInstance.Name = name;
                fcInstance.Description = name;
            }
            // The pattern part is filled before Parent is set and Save is called, so the saved
            // instance already holds the template output.
            PXFlowControllerUpdater.UpdatePattern(wwInstance, fcInstance);
            fcInstance.Parent = wwInstance.PatternInstace;
            try
            {
                fcInstance.Save();
                SyriVia.Patterns.PXTools.Helper.OutputWindow.WriteLine(string.Format("Saving PXFlowController '{0}'... succeeded.", name));
            }
            catch (Exception e)
            {
                SyriVia.Patterns.PXTools.Helper.OutputWindow.WriteLine(string.Format("Saving PXFlowController '{0}'... fail.", name));
                string message;
                // For a ValidationException, FullMessage is used rather than Message. Either way,
                // only the text is carried into the PatternInstanceException that is thrown.
                if (e is ValidationException)
                {
                    ValidationException ve = (ValidationException)e;
                    message = ve.FullMessage;
                }
                else
                {
                    message = e.Message;
                }
                throw new PatternInstanceException(message);
            }
        }

        public static void Delete(PXWorkWithInstance wwInstance)
        {
            Guid type = SyriVia.Patterns.PXTools.Helper.Global.GXType.PXFlowController;
            Artech.Packages.Patterns.PatternEngine.GetPatternDefinition(type);
            string name = SyriVia.Patterns.PXTools.Helper.Global.PanelName("", wwInstance.Name, SyriVia.Patterns.PXTools.Helper.Global.ObjType.PXFlowController) + "Actions";
            Artech.Packages.Patterns.Objects.PatternInstance fcInstance = Artech.Packages.Patterns.Objects.PatternInstance.Get(wwInstance.Model, type, SyriVia.Patterns.PXTools.Helper.Global.KBQualifiedName(wwInstance.ParentFolder.Module, name));
            if (fcInstance != null)
            {
                // When no instance exists, Delete does nothing and writes no output.
                fcInstance.Delete();
                SyriVia.Patterns.PXTools.Helper.OutputWindow.WriteLine(string.Format("Deleting PXFlowController '{0}'... succeeded.", name));
            }
        }

        private static void UpdatePattern(PXWorkWithInstance wwInstance, Artech.Packages.Patterns.Objects.PatternInstance fcInstance)
        {
            // 100 is only the builder's starting capacity; the template output can be any length.
            StringBuilder sb = new StringBuilder(100);
            GeneratorParameters generatorParameters = new GeneratorParameters();
            Artech.Packages.Patterns.DefaultProvider.PrepareTemplateParameters(generatorParameters);
            ((Dictionary<string, object>)generatorParameters.Properties)["wwInstance"] = wwInstance;
            SyriVia.Patterns.PXTools.Helper.Global.AppendTemplateOutput(sb, PXWorkWithPattern.Definition.DefinitionBasePath, "MultiRowPXFlowController", generatorParameters);
            // With the debug setting on, the generated XML is written to the output window before
            // it is imported.
            if (wwInstance.Settings.Template.ShowPXFlowControllerInstanceForDebug)
                SyriVia.Patterns.PXTools.Helper.OutputWindow.WriteLine(sb.ToString());
            System.Xml.XmlReader patternXmlReader = System.Xml.XmlReader.Create(new StringReader(sb.ToString()));
            // The rendered text must be well-formed XML, because it is parsed by the reader and
            // imported into the flow controller's pattern part.
            BLServices.KnowledgeManager.ImportInPart(patternXmlReader, fcInstance.PatternPart);
        }

        public static bool CheckToGenerate(PXWorkWithInstance wwInstance)
        {
            System.Xml.XmlDocument patternXml = wwInstance.PatternInstace.PatternPart.ToXmlDocument();
            // The XPath matches action elements at any depth whose attributes equal 'True' and
            // 'Execute on Each Line' exactly, since XPath string comparison is case-sensitive. The
            // loop returns true at the first action that also passes CheckActionToGenerate, and
            // returns false when no action passes or none match.
            foreach (XmlNode actionNode in patternXml.SelectNodes("//action[@multiRowSelection='True' and @saveRows='Execute on Each Line']"))
            {
                if (CheckActionToGenerate(actionNode))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool CheckActionToGenerate(XmlNode actionNode)
        {
            return SyriVia.Patterns.PXTools.Helper.Global.CheckActionMultiRowToFlowController(actionNode);                
        }
    }
}
