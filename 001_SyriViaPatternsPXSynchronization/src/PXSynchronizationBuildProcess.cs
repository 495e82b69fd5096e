/*
 * Drives the build steps of a synchronization pattern instance whose parent object is a
 * transaction. When the parent is updated, the instance data and the parent transaction go to
 * SynchronizationTransactionUpdater. Before each generated object is created, the parent
 * transaction is marked as a business component and saved, and the object is renamed from its
 * object type and level name. Before saving, procedures in three object groups get CommitOnExit
 * "No". After saving, a shared entities SDT is rebuilt from every "Main" instance in the model,
 * and one procedure's source is regenerated from a compiled template.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Types;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Engine;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Helpers.Templates.Generator;
using Artech.Packages.Patterns;
using System.IO;
using Artech.Common.Helpers.Structure;
using Artech.Genexus.Common.Parts.SDT;
using Artech.Udm.Framework;
using Artech.Genexus.Common;
using System;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXSynchronization
{
	public class PXSynchronizationBuildProcess : PatternBuildProcess
	{
		public override void UpdateParentObject(KBObject parent, PatternInstance instance)
		{
			// Stays null when no instance is given, so the updater may receive a null loaded
			// instance alongside the raw one.
			PXSynchronizationInstance thisInstance = null;

			if (instance != null)
			{
				thisInstance = PXSynchronizationInstance.Load(instance);
			}

			base.UpdateParentObject(parent, instance);

			// The cast assumes the parent is a Transaction; any other object type throws
			// InvalidCastException here.
			Transaction ParentTransaction = (Transaction)parent;

			SynchronizationTransactionUpdater.Apply(instance, thisInstance, ParentTransaction);
		}

		public override void BeforeGenerateObject(PatternInstance instance, InstanceObject instanceObject)
		{
			base.BeforeGenerateObject(instance, instanceObject);

			PXSynchronizationInstance thisInstance = PXSynchronizationInstance.Load(instance);
			// Loading the settings also refreshes the cached settings XML and GlobalConfigGeneral
			// as a side effect (see PXSynchronizationSettings.Load).
			PXSynchronizationSettings thisSettings = PXSynchronizationSettings.Load(instance.Model);

			Transaction ParentTrn = thisInstance.ParentObject;
			// The parent is saved right after the property change, so the change is persisted
			// before this object is named and generated.
			ParentTrn.SetPropertyValue("idISBUSINESSCOMPONENT", true);
			ParentTrn.Save();

			Global.ObjType objectType = Helpers.GlobalSZ.ObjectType(instanceObject);
			string levelName = Helpers.GlobalSZ.LevelName(instanceObject);
			// The panel name is built from an empty prefix, the level name of this object and its
			// object type.
			string panelName = Global.PanelName("", levelName, objectType);

			instanceObject.Name = panelName;
			OutputWindow.WriteLine("Instance Object Name \"" + panelName + "\"");
		}

		public override void BeforeSaveObjects(PatternInstance instance, InstanceObjects instanceObjects)
		{
			// The same rule is applied to three groups; each generated object in them is cast to
			// Procedure, so a non-procedure object would throw.
			foreach (InstanceObject instanceObject in instanceObjects.GetGroup(PXSynchronizationObject.ImportRecords))
			{
				Procedure generatedObject = (Procedure)instanceObject.GeneratedObject;
				generatedObject.SetPropertyValue("CommitOnExit", "No");
			}

			foreach (InstanceObject instanceObject in instanceObjects.GetGroup(PXSynchronizationObject.DeleteRecord))
			{
				Procedure generatedObject = (Procedure)instanceObject.GeneratedObject;
				generatedObject.SetPropertyValue("CommitOnExit", "No");
			}

			foreach (InstanceObject instanceObject in instanceObjects.GetGroup(PXSynchronizationObject.AddDeletedRecord))
			{
				Procedure generatedObject = (Procedure)instanceObject.GeneratedObject;
				generatedObject.SetPropertyValue("CommitOnExit", "No");
			}
		}
		
		public override void AfterSaveObjects(PatternInstance instance, InstanceObjects instanceObjects)
		{
			PXSynchronizationInstance thisInstance = PXSynchronizationInstance.Load(instance);
			PXSynchronizationSettings thisSettings = PXSynchronizationSettings.Load(instance.Model);

			// CurrentXmlDocument throws if no settings were ever loaded; the Load call above
			// guarantees it is set here.
			GlobalConfigGeneral.FromXml(PXSynchronizationSettings.CurrentXmlDocument);

			OutputWindow.WriteLine("Updating Synchronization Entities SDT...");
			UpdateSDTEntities(instance);

			OutputWindow.WriteLine("Updating 'ReturnEntitiesPositionAttribute' Procedure...");
			// A missing procedure is only reported in the output window; the build continues
			// without an exception.
			Procedure procedure = Procedure.Get(instance.Model, Global.PXToolsQualifiedName("ReturnEntitiesPositionAttribute"));
			if (procedure != null)
			{
				StringBuilder stringBuilder = new StringBuilder();
				GeneratorParameters defaultParams = new GeneratorParameters();
				// Default template parameters are filled first, and then the pattern instance is
				// added under the key "instance" for the template to read.
				DefaultProvider.PrepareTemplateParameters(defaultParams);
				defaultParams.Properties["instance"] = instance;
				AppendTemplateOutput(stringBuilder, "ReturnEntitiesPositionAttributeSource", defaultParams);
				procedure.ProcedurePart.Source = stringBuilder.ToString();
				procedure.Save();
			}
			else
			{
				OutputWindow.WriteLine("Procedure 'ReturnEntitiesPositionAttribute' does not exist, you must import PXSynchronization Pattern APIs.");
			}

		}

		/// <summary>
		/// Resolves the template under the pattern definition's Templates folder, adding ".dll"
		/// unless the name already ends with it in any case. For example,
		/// "ReturnEntitiesPositionAttributeSource" becomes
		/// "Templates/ReturnEntitiesPositionAttributeSource.dll". Any generator error throws
		/// PatternApplicationException with all errors joined without a separator, and nothing is
		/// appended.
		/// </summary>
		private static void AppendTemplateOutput(StringBuilder stringBuilder, string templateName, GeneratorParameters parameters)
		{
			if (!templateName.ToLower().EndsWith(".dll"))
			{
				templateName += ".dll";
			}
			string templatesPath = Path.Combine(PXSynchronizationPattern.Definition.DefinitionBasePath, "Templates");
			string fullTemplatePath = Path.Combine(templatesPath, templateName);

			List<string> errors;
			string output = Generator.GenerateToString(fullTemplatePath, parameters, out errors);
			if (errors.Count > 0)
			{
				throw new PatternApplicationException(Resources.Messages.FormatTemplateErrors(templateName, string.Join(string.Empty, errors.ToArray())));
			}
			stringBuilder.Append(output);
		}

		/// <summary>
		/// Works in two passes over all synchronization entities in the model. The first pass looks
		/// for a "Main" instance whose table name is not yet a root item of the SDT. Only when one
		/// is found does the second pass clear the root and re-add one collection item per "Main"
		/// instance, in enumeration order.
		/// </summary>
		private void UpdateSDTEntities(PatternInstance instance)
		{
			SDT sdtEntities = SDT.Get(instance.Model, Global.PXToolsQualifiedName("PXToolsSynchronizationEntities"));
			if (sdtEntities == null)
			{
				// A newly created SDT is only saved when the rebuild below runs.
				sdtEntities = SDT.Create(instance.Model);
				sdtEntities.Name = "PXToolsSynchronizationEntities";
			}

			Domain sdtDomain = Domain.Get(instance.Model, PXSynchronizationSettings.SystemDomain("SynchronizationTables"));
			if (sdtDomain == null)
			{
				sdtDomain = Domain.Create(instance.Model);
				sdtDomain.Name = PXSynchronizationSettings.SystemDomain("SynchronizationTables");
			}

			bool isEntitiesAdd = false;
			foreach (Entity entity in instance.Model.GetEntitiesByType(Global.GXType.PXSynchronization))
			{
				PXSynchronizationInstance thisInstance = PXSynchronizationInstance.Load((PatternInstance)KBObject.Get(instance.Model, entity.Key));
				if (thisInstance.Hierarchy == "Main")
				{
					string tableName = thisInstance.ParentObject.Structure.Root.AssociatedTable.Name;
					// "<default>" means the root level's associated table name is used. Any other
					// value, e.g. "Clients", replaces it as the SDT item name.
					if (thisInstance.TableVirtualName != "<default>")
					{
						tableName = thisInstance.TableVirtualName;
					}

					bool isInclude = false;
					foreach (IStructureItem item in sdtEntities.SDTStructure.Root.Items)
					{
						SDTItem levelItem = (SDTItem)item;
						if (levelItem.Name == tableName)
						{
							isInclude = true;
							break;
						}
					}
					if (isInclude == false)
					{
						isEntitiesAdd = true;
						// One missing name is enough to force a full rebuild, so the scan stops
						// there.
						break;
					}
				}
			}

			if (isEntitiesAdd == true)
			{
				sdtEntities.SDTStructure.Root.Items.Clear();

				foreach (Entity entity in instance.Model.GetEntitiesByType(Global.GXType.PXSynchronization))
				{
					PXSynchronizationInstance thisInstance = PXSynchronizationInstance.Load((PatternInstance)KBObject.Get(instance.Model, entity.Key));
					if (thisInstance.Hierarchy == "Main")
					{
						string tableName = thisInstance.ParentObject.Structure.Root.AssociatedTable.Name;
						if (thisInstance.TableVirtualName != "<default>")
						{
							tableName = thisInstance.TableVirtualName;
						}

						SDTItem sdtItem = new SDTItem(sdtEntities.SDTStructure);
						sdtItem.Name = tableName;
						sdtItem.IsCollection = true;
						// Each item's type is parsed from the panel name for
						// SynchronizationEntitySDT built from the table name.
						DataType.ParseInto(instance.Model, Global.PanelName("", sdtItem.Name, Global.ObjType.SynchronizationEntitySDT), sdtItem);
						sdtEntities.SDTStructure.Root.AddItem(sdtItem);
					}
				}
				// The structure is flagged dirty so that Save writes the changed items.
				sdtEntities.SDTStructure.Dirty = true;
				sdtEntities.Save();
			}
		}
	}
}
