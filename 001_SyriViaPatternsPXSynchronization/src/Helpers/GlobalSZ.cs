/*
 * Static helpers for the synchronization pattern. They map a pattern instance object to its
 * Global.ObjType, compute the level name that object works on, and decide whether a model
 * attribute holds free character data. LevelName loads the PXSynchronizationInstance from the
 * instance object and reads table and element names from it.
 */
using System;
using Artech.Common.Diagnostics;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Genexus.Common.Objects;
using Artech.Udm.Framework;

using Artech.Packages.Patterns.Engine;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Parts.SDT;
using SyriVia.Patterns.PXTools.Helper;
using Attribute = Artech.Genexus.Common.Objects.Attribute;


namespace SyriVia.Patterns.PXSynchronization.Helpers
{
  public static class GlobalSZ
  {
    /// <summary>
    /// Compares Object with each known PXSynchronizationObject in turn and returns the matching
    /// type. Any other object gives NoDefaultObject.
    /// </summary>
    public static Global.ObjType ObjectType(InstanceObject instanceObject)
    {
      if (instanceObject.Instance != null)
      {
        PXSynchronizationInstance PX = PXSynchronizationInstance.Load(instanceObject.Instance);
      }

      // Conversions.        
      if (instanceObject.Object == PXSynchronizationObject.ExportIteration)
        return Global.ObjType.SynchronizationExportIteration;

      // ExportRecord maps to its own export-record type, SynchronizationExportRecord.
      if (instanceObject.Object == PXSynchronizationObject.ExportRecord)
        return Global.ObjType.SynchronizationExportRecord;

      if (instanceObject.Object == PXSynchronizationObject.EntitySDT)
        return Global.ObjType.SynchronizationEntitySDT;

      if (instanceObject.Object == PXSynchronizationObject.ImportRecords)
        return Global.ObjType.SynchronizationImportRecords;

      if (instanceObject.Object == PXSynchronizationObject.DeleteRecord)
        return Global.ObjType.SynchronizationDeleteRecord;

      if (instanceObject.Object == PXSynchronizationObject.AddDeletedRecord)
        return Global.ObjType.SynchronizationAddDeletedRecord;

      if (instanceObject.Object == PXSynchronizationObject.ReturnPositionAttribute)
        return Global.ObjType.SynchronizationReturnPositionAttribute;

      return Global.ObjType.NoDefaultObject;
    }

    public static string LevelName(InstanceObject instanceObject)
    {
      // Instance must not be null, because PX is used below without a check.
      PXSynchronizationInstance PX = null;

      if (instanceObject.Instance != null)
      {
        PX = PXSynchronizationInstance.Load(instanceObject.Instance);
      }

      string levelName = PX.ParentObject.Structure.Root.AssociatedTable.Name;
      // The root table name of the parent object is the default level. A TableVirtualName other
      // than "<default>" replaces it.
      if (PX.TableVirtualName != "<default>")
      {
        levelName = PX.TableVirtualName;
      }

      // For an export iteration, the iteration element's own name wins unless it is "<default>".
      // Example: with root table Customer, virtual name "<default>" and element name "Active", the
      // result is "Active". With element name "<default>", the result is "Customer".
      if (instanceObject.Object == PXSynchronizationObject.ExportIteration)
      {
        IterationProcedureElement IPE = PX.GetElement<IterationProcedureElement>(instanceObject.Element);
        return (IPE.Name == "<default>") ?levelName: IPE.Name;
      }

      return levelName;
    }

    public static bool AttributeIsCharacter(String attName, KBModel model)
    {
      eDBType DBType=Global.AttributeDataType(attName, model);
      // Only VARCHAR, CHARACTER and BLOB_VARCHAR count as character data. An attribute whose
      // domain is enumerated is excluded. An attribute that Attribute.Get cannot find keeps the
      // result given by its data type.
      bool result=(DBType==eDBType.VARCHAR || DBType==eDBType.CHARACTER || DBType==eDBType.BLOB_VARCHAR);
      if (result)
      {
        Attribute Att=Attribute.Get(model, attName);
        if ((Att!=null) && (Att.DomainBasedOn!=null))
        {
          if (Att.DomainBasedOn.IsEnumerated)
          {
            result=false;
          }
        }
      }
      return result;
    }


  }
}
