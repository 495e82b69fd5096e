/*
 * Keeps a companion smart-device Work With pattern instance in step with a PXWorkWith instance.
 * Apply looks the companion up by a name built from the instance's smart-device name and qualified
 * with the parent folder's module, creating it if absent. It then fills it from the "SDLevels"
 * template, sets its parent and saves it. Delete finds it the same way and removes it if present.
 * GetSDLevels and CheckToGenerate report which levels are marked for smart-device generation.
 */
using System;
using System.Text;
using Artech.Architecture.Common.Objects;
using Artech.Common.Helpers.Templates.Generator;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework;
using Artech.Common.Diagnostics;
using Artech.Architecture.Common.Services;
using CommonHelper = Artech.Common.Helpers;
using Artech.Common;
using Artech.Packages.Patterns.Definition;
using Artech.Architecture.BL.Framework.Services;
using System.Xml;

using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith
{
  #region SmartDeviceUpdater

  internal static class SmartDeviceUpdater
  {

    public static void Apply(PXWorkWithInstance wwInstance)
    {
      Guid objType = Global.GXType.SDWorkWith;
      //get the pattern definition
      PatternEngine.GetPatternDefinition(objType);

      //get the name of the SDWorkWith object
      string wwSDName = Global.PanelName("", wwInstance.SmartDeviceName, Global.ObjType.PXWWSmartDevice);

      //find the SDWorkWith object if it exist
      PatternInstance wwSDInstance = PatternInstance.Get(wwInstance.Model, objType, Global.KBQualifiedName(wwInstance.ParentFolder.Module, wwSDName));

      //CREAR SmartDevice
      //if not exist, the create one
      if (wwSDInstance == null)
      {
        // Name and description are set only when the instance is new; an existing one keeps its
        // current description.
        wwSDInstance = new PatternInstance(wwInstance.Model, objType);
        wwSDInstance.Name = wwSDName;
        wwSDInstance.Description = wwInstance.SmartDeviceDescription;
      }

      // Content is imported before the parent is set and before saving, so Save validates the
      // filled-in instance.
      UpdatePattern(wwInstance, wwSDInstance);


      //set the parent
      if (wwInstance.Transaction == null)
      {
        wwSDInstance.Parent = wwInstance.PatternInstace;
      }
      else
      {
        if (wwInstance.ParentObject != null)
        {
          wwSDInstance.Parent = wwInstance.ParentObject;
        }
        else
        {
          wwSDInstance.Parent = wwInstance.ParentFolder;
        }
      }

      try
      {
        wwSDInstance.Save();
        OutputWindow.WriteLine(string.Format("Saving Work With for Smart Devices '{0}'... succeeded.", wwSDName));
      }
      catch (Exception ex)
      {
        OutputWindow.WriteLine(string.Format("Saving Work With for Smart Devices '{0}'... fail.", wwSDName));
        string message;
        // Validation errors give their FullMessage; other exceptions give only Message.
        if (ex is ValidationException)
        {
          message = ((ValidationException)ex).FullMessage;
        }
        else
        {
          message = ex.Message;
        }
        // The rethrown exception carries only the message text, not the original exception object.
        throw new PatternInstanceException(message);
      }
    }

    public static void Delete(PXWorkWithInstance wwInstance)
    {
      Guid objType = Global.GXType.SDWorkWith;
      //get the pattern definition
      PatternEngine.GetPatternDefinition(objType);

      //get the name of the SDWorkWith object
      string wwSDName = Global.PanelName("", wwInstance.SmartDeviceName, Global.ObjType.PXWWSmartDevice);

      //find the SDWorkWith object if it exist
      PatternInstance wwSDInstance = PatternInstance.Get(wwInstance.Model, objType, Global.KBQualifiedName(wwInstance.ParentFolder.Module, wwSDName));

      //if it exists, delete it
      if (wwSDInstance != null)
      {
        // A missing companion is not an error; nothing is deleted and nothing is logged.
        wwSDInstance.Delete();
        OutputWindow.WriteLine(string.Format("Deleting Work With for Smart Devices '{0}'... succeeded.", wwSDName));
      }
    }

    private static void UpdatePattern(PXWorkWithInstance wwInstance, PatternInstance wwSDInstance)
    {
      System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(100);
      GeneratorParameters gp = new GeneratorParameters();
      DefaultProvider.PrepareTemplateParameters(gp);
      // The template reads the PXWorkWith instance through the "wwInstance" property.
      gp.Properties["wwInstance"] = wwInstance;
      Global.AppendTemplateOutput(stringBuilder, PXWorkWithPattern.Definition.DefinitionBasePath, "SDLevels", gp);
      // Echoes the generated XML to the output window when the debug template setting is on.
      if (wwInstance.Settings.Template.ShowSDInstanceForDebug)
        OutputWindow.WriteLine(stringBuilder.ToString());
      XmlReader reader = XmlReader.Create(new System.IO.StringReader(stringBuilder.ToString()));
      // The generated XML is imported into the companion's pattern part.
      BLServices.KnowledgeManager.ImportInPart(reader, wwSDInstance.PatternPart);
      System.Xml.XmlDocument doc = wwInstance.PatternInstace.PatternPart.ToXmlDocument();
      // Checks the PXWorkWith instance's own pattern part, not the companion; any filter element
      // directly under a layout element, at any depth, disables caching.
      if (doc.SelectNodes("//layout/filter").Count > 0)
      {
        wwSDInstance.SetPropertyValue("CacheEnabled", false);
      }

    }

    /// <summary>
    /// True as soon as at least one level has GenerateSD set; a single marked level is enough to
    /// generate.
    /// </summary>
    public static bool CheckToGenerate(PXWorkWithInstance wwInstance)
    {
      Artech.Common.Collections.IBaseCollection<LevelElement> sdLevels = GetSDLevels(wwInstance);
      if (sdLevels.Count > 0)
        return true;
      return false;
    }

    /// <summary>
    /// Returns a new collection on each call, keeping the levels' original order.
    /// </summary>
    public static Artech.Common.Collections.IBaseCollection<LevelElement> GetSDLevels(PXWorkWithInstance wwInstance)
    {
      Artech.Common.Collections.BaseCollection<LevelElement> res = new Artech.Common.Collections.BaseCollection<LevelElement>();
      foreach (LevelElement l in wwInstance.Levels)
        if (l.GenerateSD)
          res.Add(l);
      return res;
    }
  }
  #endregion
}
