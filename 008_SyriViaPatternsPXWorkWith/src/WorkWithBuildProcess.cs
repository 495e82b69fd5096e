/*
 * Drives one pattern instance through the build lifecycle. Before the build it pushes the model's
 * settings into the static GlobalConfigGeneral. Before generation it runs a first update pass on
 * the main transaction and on transactions nested under views. For each object it sets Generate,
 * Name and Description. Around saving it sets web panel properties, saves subordinate
 * transactions, updates the main transaction, sets categories, and applies or deletes the smart
 * device and flow controller outputs. The only state kept between hooks is m_ParentObjectUpdated,
 * which UpdateParentObject sets and AfterSaveObjects reads.
 */
using System;
using System.Linq;
using System.Xml;
using Artech.Common.Collections;
using Artech.Common.Framework;
using Artech.Common.Properties;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.CustomTypes;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Engine;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Definition;
using Artech.Packages.Patterns.Objects;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Packages;
using Artech.Udm.Framework;
using Artech.Genexus.Common;
using SyriVia.Patterns.PXTools;
using SyriVia.Patterns.PXTools.Helper;
using SyriVia.Patterns.PXWorkWith.Helpers;
using SyriVia.Patterns.PXTools.License;

namespace SyriVia.Patterns.PXWorkWith
{
	class WorkWithBuildProcess : PatternBuildProcess
	{
		/// <summary>
		/// Set to true by UpdateParentObject; when true, AfterSaveObjects skips updating and saving
		/// the main transaction. Nothing in this class sets it back to false, so once set it stays
		/// true for the life of this object.
		/// </summary>
		bool m_ParentObjectUpdated;

		public override void BeforeStartBuild(PatternInstance instance)
		{
            // Runs before the base call and before any settings are read, so it is the first step
            // of every build of this pattern.
            SyriVia.Patterns.PXTools.License.License.CheckLicense(true, instance.Model);
			base.BeforeStartBuild(instance);
            // ResetCache is called before Get so that Get does not hand back settings cached by an
            // earlier build of the same model.
            PXWorkWithSettings.ResetCache(instance.Model);

			PXWorkWithSettings settings = PXWorkWithSettings.Get(instance.Model);
			// Settings reach the static GlobalConfigGeneral only as serialized XML; later hooks
			// reload it the same way before they use it.
			GlobalConfigGeneral.FromXml(settings.ToXmlDocument());
		}

		public override void AfterImportResources(PatternInstance instance)
		{
			base.AfterImportResources(instance);
			// Resetting again after resources are imported makes the next PXWorkWithSettings.Get
			// read settings that include the imported resources.
			PXWorkWithSettings.ResetCache(instance.Model);
		}

		public override void BeforeGenerateObjects(PatternInstance instance, IBaseCollection<PatternObject> buildObjects)
		{
			base.BeforeGenerateObjects(instance, buildObjects);

			// [START] isolate main transaction
			PXWorkWithInstance wwInstance = null; 
			if (instance != null)
			{
				wwInstance = PXWorkWithInstance.Load(instance);
			}
			// The instance is read as raw XML here so that attributes such as updateTransaction
			// and the layouts can be queried with XPath, next to the typed PXWorkWithInstance.
			XmlDocument xml = instance.PatternPart.ToXmlDocument();
			XmlNode xmlMainTransaction;
			// The first update pass on the main transaction runs only when the instance has one.
			if (wwInstance.Transaction != null)
			{
				// isolate main
				xmlMainTransaction = xml.FirstChild.SelectSingleNode("transaction");
				// Both conditions are needed: the update flag on the typed instance and at least
				// one layout whose platform attribute is exactly 'Web'.
				if (wwInstance.Transaction.UpdateTransaction && xmlMainTransaction.SelectSingleNode("layouts/layout[@platform='Web']") != null)
				{
					WorkWithTransactionUpdater.ApplyFirst(instance, null, xmlMainTransaction, wwInstance.Transaction.Name);
				}
			}
			// [END] isolate main transaction

			// [START] isolate each subordinated transaction
			XmlNode xmlClone;
			Transaction ktransaction;
			// The XPath matches transaction elements at any depth below a view, and views at any
			// depth below the root's children, so subordinate transactions of nested levels are
			// included.
			foreach (XmlNode xmlTransaction in xml.SelectNodes("*//view//transaction"))
			{
				// XmlFix.TypeReference works on a clone, so the instance document is never
				// altered. The flag and layout checks on the next lines still read the original
				// node.
				xmlClone = xmlTransaction.Clone();
				XmlFix.TypeReference(xmlClone);
				// The KB transaction is resolved from the node name of the fixed-up clone, not
				// from the original node.
				ktransaction = Transaction.Get(instance.Model, Global.KBQualifiedName(Global.NodeName(xmlClone)));
				// A subordinate transaction that has its own PXWorkWith instance is skipped. The
				// flag comparison is case-insensitive, so "True" also qualifies.
				if (Global.AttributeValue(xmlTransaction, "updateTransaction").ToLower() == "true" && xmlTransaction.SelectSingleNode("layouts/layout[@platform='Web']") != null
					&& PatternInstance.Get(ktransaction, Global.GXType.PXWorkWith) == null)
				{
					// isolate subordinated transaction
					WorkWithTransactionUpdater.ApplyFirst(instance, null, xmlClone, ktransaction);
				}
			}
			// [END] isolate each subordinated transaction
		}

		/// <summary>
		/// Sets instanceObject.Generate from the object's type and its element's settings, then
		/// names and describes only the objects that will be generated. Object types not handled
		/// below keep the default of true.
		/// </summary>
		public override void BeforeGenerateObject(PatternInstance instance, InstanceObject instanceObject)
		{
			// verify if objectes will be built
			PXWorkWithInstance wwInstance = null;
			if (instanceObject.Instance != null)
			{
				wwInstance = PXWorkWithInstance.Load(instanceObject.Instance);
			}
			PXWorkWithSettings settings = PXWorkWithSettings.Get(instanceObject.Model);
			// Both static configs are reloaded for every object, so GridModes and the naming
			// helpers below work from this model's current settings.
			GlobalWorkWithConfig.FromXml(settings.ToXmlDocument());
			GlobalConfigGeneral.FromXml(settings.ToXmlDocument());

			Global.ObjType objType = GlobalWW.ObjectType(instanceObject);
			bool isGenerate = true;
			// Export: a missing modes element or "false" disables it. For "default", it stays off
			// under a prompt and otherwise follows the global default for the Export mode. Any
			// other value, such as "true", leaves it on. Example: Export="Default" on a Work With
			// selection becomes "default" and IsModeEnabledByDefault("Export") decides.
			if (objType == Global.ObjType.ExportProc)
			{
				ModesElement element = wwInstance.GetElement<ModesElement>(instanceObject.Element);
				if (element == null)
				{
					isGenerate = false;
				}
				else if (element.Export.ToLower() == "false")
				{
					isGenerate = false;
				}
				else if (element.Export.ToLower() == "default")
				{
					if (element.Parent is PromptElement)
					{
						isGenerate = false; // don't generate Excel export in Prompt
					}
					else
					{
						isGenerate = GridModes.IsModeEnabledByDefault("Export");
					}
				}
			}
			else if (objType == Global.ObjType.ChartProc)
			{
				ModesElement element = wwInstance.GetElement<ModesElement>(instanceObject.Element);
				if (element == null)
				{
					isGenerate = false;
				}
				else if (element.Chart.ToLower() == "false")
				{
					isGenerate = false;
				}
				else if (element.Chart.ToLower() == "default")
				{
					if (element.Parent is PromptElement)
					{
						isGenerate = false; // don't generate Chart export in Prompt
					}
					else
					{
						isGenerate = GridModes.IsModeEnabledByDefault("Chart");
					}
				}
			}
			else if (objType == Global.ObjType.WorkWithMainUpdateGridRows ||
				objType == Global.ObjType.WorkWithSubordinateUpdateGridRows ||
				objType == Global.ObjType.PromptUpdateGridRows ||
				objType == Global.ObjType.QueryUpdateGridRows ||
				objType == Global.ObjType.ComponentUpdateGridRows ||
				objType == Global.ObjType.PopupUpdateGridRows)
			{
				ModesElement element = wwInstance.GetElement<ModesElement>(instanceObject.Element);
				TransactionElement transactionElement = null;
				// For WorkWithSubordinate the transaction comes from the grid's section. Every other
				// variant uses the instance's main transaction.
				if (objType == Global.ObjType.WorkWithSubordinateUpdateGridRows)
				{
					// This cast requires that a subordinate grid's modes element always sits
					// directly under a SectionElement.
					transactionElement = ((SectionElement)element.Parent).Transaction;
				}
				else
				{
					transactionElement = element.Instance.Transaction;
				}
				if (transactionElement != null && (transactionElement.BusinessComponent.ToLower() == "true" || (transactionElement.BusinessComponent.ToLower() == "<default>" && wwInstance.TransactionsAsBusinessComponent))
					&& (GridModes.IsModeEnabled("Insert", element) || GridModes.IsModeEnabled("Update", element) || GridModes.IsModeEnabled("Delete", element)))
				{
					isGenerate = true;
				}
				else
				{
					isGenerate = false;
				}
			}
			else if (objType == Global.ObjType.WorkWithMainSDT ||
				objType == Global.ObjType.WorkWithSubordinateSDT ||
				objType == Global.ObjType.PromptSDT ||
				objType == Global.ObjType.QuerySDT ||
				objType == Global.ObjType.ComponentSDT ||
				objType == Global.ObjType.PopupSDT)
			{
				// The raw XML is needed because forceGridLoad, useTwoPaneDialog and the action
				// attributes are read straight from the node.
				XmlDocument xml = instance.PatternPart.ToXmlDocument();
				// The element's InternalPath is used as an XPath into a fresh copy of the instance
				// XML.
				XmlNode xmlNode = xml.SelectSingleNode(instanceObject.Element.InternalPath);
				UGridElement gridElement = wwInstance.GetElement<UGridElement>(instanceObject.Element);
				ModesElement element = gridElement.Modes;
				TransactionElement transactionElement = null;
				if (objType == Global.ObjType.WorkWithSubordinateSDT)
				{
					// For WorkWithSubordinate the grid element is cast directly to SectionElement to
					// reach its transaction.
					transactionElement = ((SectionElement)gridElement).Transaction;
				}
				else
				{
					transactionElement = wwInstance.Transaction;
				}
				// Either of these attributes set to true forces the SDT, before any
				// business-component check.
				if (Global.AttributeValue(xmlNode, "forceGridLoad").ToLower() == "true" ||
					Global.AttributeValue(xmlNode, "useTwoPaneDialog").ToLower() == "true")
				{
					isGenerate = true;
				}
				else if (transactionElement != null && (transactionElement.BusinessComponent.ToLower() == "true" || (transactionElement.BusinessComponent.ToLower() == "<default>" && wwInstance.TransactionsAsBusinessComponent))
					&& (GridModes.IsModeEnabled("Insert", element) || GridModes.IsModeEnabled("Update", element) || GridModes.IsModeEnabled("Delete", element)))
				{
					isGenerate = true;
				}
				else
				{
					isGenerate = false;
				}
				// catch multi selection buttons
				if (!isGenerate)
				{
					foreach (XmlNode xactionNode in xmlNode.SelectNodes("actions//action"))
					{
						if (Global.AttributeValue(xactionNode, "multiRowSelection").ToLower() == "true")
						{
							isGenerate = true;
							break;
						}
					}
				}

			}
			else if (objType == Global.ObjType.Controller)
			{
				// A level controller needs only the main transaction; any other controller object
				// also needs a Controller element on the instance.
				if (instanceObject.Object == PXWorkWithObject.LevelController)
				{
                    isGenerate = wwInstance.Transaction != null;
				}
				else
				{
					isGenerate = wwInstance.Transaction != null && wwInstance.Controller != null;
				}
			}
			// Generate is written even when false, so the object is left out of this build.
			instanceObject.Generate = isGenerate;

			// set object name and description
			if (isGenerate)
			{
				string levelName = GlobalWW.LevelName(instanceObject);
				// The name comes from the level name and the object type alone, with an empty
				// first argument to PanelName.
				string objName = Global.PanelName("", levelName, objType);
				instanceObject.Name = objName;
				// Each generated name is logged to the output window.
				OutputWindow.WriteLine("Instance Object Name \"" + objName + "\"");
				string objDescription = "";
				// The checks run in order and the first match sets the description. Section tabs
				// pass their element name as PanelDescription's second argument, while Selection
				// and Prompt pass the generated object name instead.
				if (instanceObject.Object == PXWorkWithObject.TabGrid ||
					instanceObject.Object == PXWorkWithObject.TabTabular)
				{
					SectionElement element = wwInstance.GetElement<SectionElement>(instanceObject.Element);
					objDescription = Global.PanelDescription(element.Description, element.Name);
				}
				else if (instanceObject.Object == PXWorkWithObject.View)
				{
					ViewElement element = wwInstance.GetElement<ViewElement>(instanceObject.Element);
					objDescription = element.Description;
				}
				else if (instanceObject.Object == PXWorkWithObject.Selection)
				{
					SelectionElement element = wwInstance.GetElement<SelectionElement>(instanceObject.Element);
					objDescription = Global.PanelDescription(element.Description, objName);
				}
				else if (instanceObject.Object == PXWorkWithObject.Prompt)
				{
					PromptElement element = wwInstance.GetElement<PromptElement>(instanceObject.Element);
					objDescription = Global.PanelDescription(element.Description, objName);
				}
				else if (instanceObject.Object == PXWorkWithObject.LevelController || instanceObject.Object == PXWorkWithObject.InstanceController)
				{
					objDescription = "Controller";
				}
				else if (objType == Global.ObjType.ExportProc)
				{
					objDescription = "Export Excel";
				}
				else if (objType == Global.ObjType.ChartProc)
				{
					objDescription = "Chart";
				}
				else if (objType == Global.ObjType.WorkWithMainUpdateGridRows ||
					objType == Global.ObjType.WorkWithSubordinateUpdateGridRows ||
					objType == Global.ObjType.PromptUpdateGridRows ||
					objType == Global.ObjType.QueryUpdateGridRows ||
					objType == Global.ObjType.ComponentUpdateGridRows ||
					objType == Global.ObjType.PopupUpdateGridRows)
				{
					objDescription = "Update Grid Rows";
				}
				// Object kinds not matched above, such as the SDTs, leave objDescription empty,
				// and then the existing Description is not overwritten.
				if (objDescription != string.Empty)
				{
					instanceObject.Description = objDescription;
				}
			}
		}

		/// <summary>
		/// Sets master page, theme, WEB_COMP, automatic refresh and IsMain on the generated web
		/// panels, in that order and only for the groups passed to each helper. It then saves or
		/// clears every subordinate transaction. GetGroup may return null, which each helper treats
		/// as nothing to do.
		/// </summary>
		public override void BeforeSaveObjects(PatternInstance instance, InstanceObjects instanceObjects)
		{
			// [START] BeginSaving
			PXWorkWithInstance wwInstance = null;
			if (instance != null)
			{
				wwInstance = PXWorkWithInstance.Load(instance);
			}
			// [END] BeginSaving

			base.BeforeSaveObjects(instance, instanceObjects);
			// Settings are read without reloading the static configs, because these helpers take
			// values from the settings object directly.
			PXWorkWithSettings settings = PXWorkWithSettings.Get(instance.Model);

			// [START] MasterPage
			SetObjectsMasterPage(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.Selection), settings);
			SetObjectsMasterPage(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.View), settings);
			SetObjectsMasterPage(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.Prompt), settings);
			SetObjectsMasterPage(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.LevelController), settings);
			SetObjectsMasterPage(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.InstanceController), settings);
			// [END] MasterPage

			// [START] Theme
			SetObjectsTheme(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.Selection), settings);
			SetObjectsTheme(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.View), settings);
			SetObjectsTheme(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.Prompt), settings);
			SetObjectsTheme(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.TabGrid), settings);
			SetObjectsTheme(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.TabTabular), settings);
			// [END] Theme

			// [START] Type
			SetObjectsType(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.TabGrid), settings);
			SetObjectsType(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.TabTabular), settings);
			SetObjectsType(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.Selection), settings);
			// [END] Type

			// [START] Auto Refresh
			SetObjectsAutomaticRefresh(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.TabGrid), settings);
			SetObjectsAutomaticRefresh(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.Selection), settings);
			SetObjectsAutomaticRefresh(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.Prompt), settings);
			// [END] Auto Refresh

			// [START] Main Program
			SetObjectsMainProgram(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.Selection));
			SetObjectsMainProgram(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.View));
			SetObjectsMainProgram(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.Prompt));
			// [END] Main Program

			// [START] save each subordinated transaction
			XmlDocument xml = instance.PatternPart.ToXmlDocument();
			XmlNode xmlClone;
			Transaction ktransaction;
			foreach (XmlNode xmlTransaction in xml.SelectNodes("*//view//transaction"))
			{
				xmlClone = xmlTransaction.Clone();
				XmlFix.TypeReference(xmlClone);
				ktransaction = Transaction.Get(instance.Model, Global.KBQualifiedName(Global.NodeName(xmlClone)));
				// When the flag is missing or there is no Web layout, the else branch clears the
				// transaction, whether or not it has its own instance.
				if (Global.AttributeValue(xmlTransaction, "updateTransaction").ToLower() == "true" && xmlTransaction.SelectSingleNode("layouts/layout[@platform='Web']") != null)
				{
					if (PatternInstance.Get(ktransaction, Global.GXType.PXWorkWith) == null)
					{
						// update subordinated transaction
						WorkWithTransactionUpdater.Apply(instance, null, xmlTransaction, ktransaction);
						OutputWindow.WriteLine("Saving subordinated transaction " + ktransaction.Name);
						ktransaction.Save();
						OutputWindow.WriteLine("Saving subordinated transaction " + ktransaction.Name + " ...succeeded.");
					}
					else
					{
						OutputWindow.WriteLine("Subordinated transaction " + ktransaction.Name + " ignored because have separate associated instance.");
					}
				}
				else
				{
					// clear subordinated transation
					WorkWithTransactionUpdater.Clear(ktransaction);
				}
			}
			// [END] save each subordinated transaction
		}

		/// <summary>
		/// Completes the build after the generated objects are saved. It updates and saves the main
		/// transaction unless UpdateParentObject already handled it, replaces categories on the
		/// generated panels, then applies or deletes the smart device and flow controller outputs.
		/// </summary>
		public override void AfterSaveObjects(PatternInstance instance, InstanceObjects instanceObjects)
		{
			// [START] BeginSaving
			PXWorkWithInstance wwInstance = null;
			if (instance != null)
			{
				wwInstance = PXWorkWithInstance.Load(instance);
			}
			// [END] BeginSaving

			base.AfterSaveObjects(instance, instanceObjects);
			PXWorkWithSettings settings = PXWorkWithSettings.Get(instance.Model);
			GlobalConfigGeneral.FromXml(settings.ToXmlDocument());
			GlobalWorkWithConfig.FromXml(settings.ToXmlDocument());
			// [START] main transaction
			if (m_ParentObjectUpdated == false && wwInstance.Transaction != null && wwInstance.Transaction.UpdateTransaction)
			{
				SaveMainTransaction(wwInstance.Transaction.Name, instance, wwInstance);
				// Unlike UpdateParentObject, this path calls Save on the transaction object
				// itself.
				wwInstance.Transaction.Name.Save();
				OutputWindow.WriteLine("Saving Transaction '" + wwInstance.Transaction.Name.Name + "'... succeeded.");
			}
			// [END] main transaction

			SetObjectsCategories(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.Selection), settings);
			SetObjectsCategories(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.View), settings);
			SetObjectsCategories(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.Prompt), settings);
			SetObjectsCategories(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.TabGrid), settings);
			SetObjectsCategories(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.TabTabular), settings);
			SetObjectsCategories(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.LevelController), settings);
			SetObjectsCategories(wwInstance, instanceObjects.GetGroup(PXWorkWithObject.InstanceController), settings);

			// When CheckToGenerate is false, Delete runs, so earlier smart device output is
			// removed rather than left behind; the flow controller below follows the same pattern.
			if (SmartDeviceUpdater.CheckToGenerate(wwInstance))
			{
				SmartDeviceUpdater.Apply(wwInstance);
			}
			else
			{
				SmartDeviceUpdater.Delete(wwInstance);
			}

			if (PXFlowControllerUpdater.CheckToGenerate(wwInstance))
			{
				PXFlowControllerUpdater.Apply(wwInstance);
			}
			else
			{
				PXFlowControllerUpdater.Delete(wwInstance);
			}
		}

		/// <summary>
		/// Sets the WEB_COMP property: always "Yes" for the two section tab kinds, and for a
		/// Selection only when its parent level's Type is exactly "Component", otherwise "No".
		/// Objects of other kinds in the group are left unchanged.
		/// </summary>
		private void SetObjectsType(PXWorkWithInstance wwInstance, InstanceObjectsGroup group, PXWorkWithSettings settings)
		{
			if (group != null)
			{
				foreach (InstanceObject instanceObject in group)
				{
					// .... WEB_COMP
					WebPanel panel = (WebPanel)instanceObject.GeneratedObject;
					if (instanceObject.Object == PXWorkWithObject.Selection)
					{
						SelectionElement element = wwInstance.GetElement<SelectionElement>(instanceObject.Element);
						if (element.Parent.Type == "Component")
						{
							panel.SetPropertyValue("WEB_COMP", "Yes");
						}
						else
						{
							panel.SetPropertyValue("WEB_COMP", "No");
						}
					}
					else if (instanceObject.Object == PXWorkWithObject.TabGrid ||
						instanceObject.Object == PXWorkWithObject.TabTabular)
					{
						panel.SetPropertyValue("WEB_COMP", "Yes");
					}
				}
			}
		}

		/// <summary>
		/// Sets AUTO_REFRESH from the element's automatic refresh style, which takes precedence
		/// over settings.Grid only when it is not "&lt;default&gt;". Only the exact value "GeneXus"
		/// gives VARS_CHANGE; every other value gives NO. Example: element "&lt;default&gt;" with
		/// settings "GeneXus" gives VARS_CHANGE. Comparisons here are case-sensitive, unlike the
		/// ToLower checks elsewhere.
		/// </summary>
		private void SetObjectsAutomaticRefresh(PXWorkWithInstance wwInstance, InstanceObjectsGroup group, PXWorkWithSettings settings)
		{
			if (group != null)
			{
				foreach (InstanceObject instanceObject in group)
				{
					WebPanel panel = (WebPanel)instanceObject.GeneratedObject;
					if (instanceObject.Object == PXWorkWithObject.Selection)
					{
						SelectionElement element = wwInstance.GetElement<SelectionElement>(instanceObject.Element);
						if (element.AutomaticRefreshProgrammingStyle == "<default>")
						{
							if (settings.Grid.AutomaticRefreshProgrammingStyle == "GeneXus")
							{
								panel.SetPropertyValue("AUTO_REFRESH", "VARS_CHANGE");
							}
							else
							{
								panel.SetPropertyValue("AUTO_REFRESH", "NO");
							}
						}
						else if (element.AutomaticRefreshProgrammingStyle == "GeneXus")
						{
							panel.SetPropertyValue("AUTO_REFRESH", "VARS_CHANGE");
						}
						else
						{
							panel.SetPropertyValue("AUTO_REFRESH", "NO");
						}
					}
					else if (instanceObject.Object == PXWorkWithObject.TabGrid)
					{
						SectionElement element = wwInstance.GetElement<SectionElement>(instanceObject.Element);
						if (element.AutomaticRefreshProgrammingStyle == "<default>")
						{
							if (settings.Grid.AutomaticRefreshProgrammingStyle == "GeneXus")
							{
								panel.SetPropertyValue("AUTO_REFRESH", "VARS_CHANGE");
							}
							else
							{
							    panel.SetPropertyValue("AUTO_REFRESH", "NO");
							}
						}
						else if (element.AutomaticRefreshProgrammingStyle == "GeneXus")
						{
							panel.SetPropertyValue("AUTO_REFRESH", "VARS_CHANGE");
						}
						else
						{
							panel.SetPropertyValue("AUTO_REFRESH", "NO");
						}
					}
					else if (instanceObject.Object == PXWorkWithObject.Prompt)
					{
						PromptElement element = wwInstance.GetElement<PromptElement>(instanceObject.Element);
						if (element.AutomaticRefreshProgrammingStyle == "<default>")
						{
							if (settings.Grid.AutomaticRefreshProgrammingStyle == "GeneXus")
							{
								panel.SetPropertyValue("AUTO_REFRESH", "VARS_CHANGE");
							}
							else
							{
							    panel.SetPropertyValue("AUTO_REFRESH", "NO");
							}
						}
						else if (element.AutomaticRefreshProgrammingStyle == "GeneXus")
						{
							panel.SetPropertyValue("AUTO_REFRESH", "VARS_CHANGE");
						}
						else
						{
							panel.SetPropertyValue("AUTO_REFRESH", "NO");
						}
					}
				}
			}
		}

		private void SetObjectsMasterPage(PXWorkWithInstance wwInstance, InstanceObjectsGroup group, PXWorkWithSettings settings)
		{
			if (group != null)
			{
				foreach (InstanceObject instanceObject in group)
				{
					bool isDefault = true;
					WebPanel panel = (WebPanel)instanceObject.GeneratedObject;
					if (instanceObject.Object == PXWorkWithObject.Selection)
					{
						SelectionElement element = wwInstance.GetElement<SelectionElement>(instanceObject.Element);
						if (element.MasterPage != "<default>")
						{
							isDefault = false;
							if (element.MasterPage == "<none>")
							{
								panel.SetPropertyValue("MasterPage", new WebPanelReference());
							}
							else
							{
								WebPanel masterPanel = WebPanel.Get(instanceObject.Model, Global.KBQualifiedName(element.MasterPage));
								if (masterPanel != null)
								{
									panel.SetPropertyValue("MasterPage", new WebPanelReference(masterPanel));
								}
								else
								{
									throw new PatternApplicationException(string.Format("Invalid MasterPage {0}", element.MasterPage));
								}
							}
						}
					}
					else if (instanceObject.Object == PXWorkWithObject.View)
					{
						ViewElement element = wwInstance.GetElement<ViewElement>(instanceObject.Element);
						if (element.MasterPage != "<default>")
						{
							isDefault = false;
							if (element.MasterPage == "<none>")
							{
								panel.SetPropertyValue("MasterPage", new WebPanelReference());
							}
							else
							{
								WebPanel masterPanel = WebPanel.Get(instanceObject.Model, Global.KBQualifiedName(element.MasterPage));
								if (masterPanel != null)
								{
									panel.SetPropertyValue("MasterPage", new WebPanelReference(masterPanel));
								}
								else
								{
									throw new PatternApplicationException(string.Format("Invalid MasterPage {0}", element.MasterPage));
								}
							}
						}
					}
					else if (instanceObject.Object == PXWorkWithObject.Prompt)
					{
						PromptElement element = wwInstance.GetElement<PromptElement>(instanceObject.Element);
						if (element.MasterPage != "<default>")
						{
							isDefault = false;
							if (element.MasterPage == "<none>")
							{
								panel.SetPropertyValue("MasterPage", new WebPanelReference());
							}
							else
							{
								WebPanel masterPanel = WebPanel.Get(instanceObject.Model, Global.KBQualifiedName(element.MasterPage));
								if (masterPanel != null)
								{
									panel.SetPropertyValue("MasterPage", new WebPanelReference(masterPanel));
								}
								else
								{
									throw new PatternApplicationException(string.Format("Invalid MasterPage {0}", element.MasterPage));
								}
							}
						}
					}
					// For a Selection, the master page depends on the parent level's Type.
					// "Popup", "Query" and "Work With" map to settings, while other types, such as
					// "Component", leave defaultPanel null. Controllers also end with null, so in
					// these cases the master page is set to an empty reference.
					if (isDefault == true)
					{
						WebPanel defaultPanel = null;
						if (instanceObject.Object == PXWorkWithObject.Selection)
						{
							SelectionElement element = wwInstance.GetElement<SelectionElement>(instanceObject.Element);
							switch (element.Parent.Type)
							{
								case "Popup":
									defaultPanel = settings.MasterPages.Popup;
									break;
								case "Query":
									defaultPanel = settings.MasterPages.Query;
									break;
								case "Work With":
									defaultPanel = settings.MasterPages.Selection;
									break;
							}
						}
						else if (instanceObject.Object == PXWorkWithObject.View)
						{
							defaultPanel = settings.MasterPages.View;
						}
						else if (instanceObject.Object == PXWorkWithObject.Prompt)
						{
							defaultPanel = settings.MasterPages.Prompt;
						}
						if (defaultPanel != null)
						{
							panel.SetPropertyValue("MasterPage", new WebPanelReference(defaultPanel));
						}
						else
						{
							panel.SetPropertyValue("MasterPage", new WebPanelReference());
						}
					}
				}
			}
		}

		/// <summary>
		/// "&lt;default&gt;" clears the Theme reference; any other value is looked up by name and
		/// stored by its key. Only Selection, View and Prompt objects have branches here, so the
		/// TabGrid and TabTabular groups passed in are left unchanged.
		/// </summary>
		private void SetObjectsTheme(PXWorkWithInstance wwInstance, InstanceObjectsGroup group, PXWorkWithSettings settings)
		{
			if (group != null)
			{
				foreach (InstanceObject instanceObject in group)
				{
					WebPanel panel = (WebPanel)instanceObject.GeneratedObject;
					if (instanceObject.Object == PXWorkWithObject.Selection)
					{
						SelectionElement element = wwInstance.GetElement<SelectionElement>(instanceObject.Element);
						if (element.Theme != "<default>")
						{
							KBObject objectref = Theme.Get(instanceObject.Model, element.Theme);
							panel.SetPropertyValue("Theme", new KBObjectReference(objectref.Key));
						}
						else
						{
							panel.SetPropertyValue("Theme", new KBObjectReference());
						}
					}
					else if (instanceObject.Object == PXWorkWithObject.View)
					{
						ViewElement element = wwInstance.GetElement<ViewElement>(instanceObject.Element);
						if (element.Theme != "<default>")
						{
							KBObject objectref = Theme.Get(instanceObject.Model, element.Theme);
							panel.SetPropertyValue("Theme", new KBObjectReference(objectref.Key));
						}
						else
						{
							panel.SetPropertyValue("Theme", new KBObjectReference());
						}
					}
					else if (instanceObject.Object == PXWorkWithObject.Prompt)
					{
						PromptElement element = wwInstance.GetElement<PromptElement>(instanceObject.Element);
						if (element.Theme != "<default>")
						{
							KBObject objectref = Theme.Get(instanceObject.Model, element.Theme);
							panel.SetPropertyValue("Theme", new KBObjectReference(objectref.Key));
						}
						else
						{
							panel.SetPropertyValue("Theme", new KBObjectReference());
						}
					}
				}
			}
		}

		/// <summary>
		/// Replaces a panel's categories using the first non-null source: the level element's
		/// categories, then the instance's categories, then the names listed in settings. A panel
		/// is changed and saved only when one of these sources exists. InstanceController matches
		/// no branch, so it starts from the instance categories.
		/// </summary>
		private void SetObjectsCategories(PXWorkWithInstance wwInstance, InstanceObjectsGroup group, PXWorkWithSettings settings)
		{
			if (group != null)
			{
				foreach (InstanceObject instanceObject in group)
				{
					WebPanel panel = (WebPanel)instanceObject.GeneratedObject;
					LevelElement levelElement = null;
					if (instanceObject.Object == PXWorkWithObject.Selection)
					{
						SelectionElement element = wwInstance.GetElement<SelectionElement>(instanceObject.Element);
						levelElement = element.Parent;
					}
					else if (instanceObject.Object == PXWorkWithObject.View)
					{
						ViewElement element = wwInstance.GetElement<ViewElement>(instanceObject.Element);
						levelElement = element.Parent;
					}
					else if (instanceObject.Object == PXWorkWithObject.Prompt)
					{
						PromptElement element = wwInstance.GetElement<PromptElement>(instanceObject.Element);
						levelElement = element.Parent;
					}
					else if (instanceObject.Object == PXWorkWithObject.LevelController)
					{
						levelElement = wwInstance.GetElement<LevelElement>(instanceObject.Element);
					}
					else if (instanceObject.Object == PXWorkWithObject.TabTabular)
					{
						SectionElement element = wwInstance.GetElement<SectionElement>(instanceObject.Element);
						// Section tabs reach their level through the enclosing sections and view,
						// because a section is not a direct child of the level.
						SectionsElement sectionsElement = GlobalWW.SectionParentSections(element);
						ViewElement viewElement = sectionsElement.Parent;
						levelElement = viewElement.Parent;
					}
					else if (instanceObject.Object == PXWorkWithObject.TabGrid)
					{
						SectionElement element = wwInstance.GetElement<SectionElement>(instanceObject.Element);
						SectionsElement sectionsElement = GlobalWW.SectionParentSections(element);
						ViewElement viewElement = sectionsElement.Parent;
						levelElement = viewElement.Parent;
					}
					GXCategoriesElement gXCategories = null;
					if (levelElement != null)
					{
						gXCategories = levelElement.Categories;
					}
					if (gXCategories == null && wwInstance.Categories != null)
					{
						gXCategories = wwInstance.Categories;
					}
					if (gXCategories == null && settings.Categories != null)
					{
						gXCategories = new GXCategoriesElement();
						foreach (SettingsGXCategoryElement gXCategorySettings in settings.Categories)
						{
							gXCategories.AddGXCategory(gXCategorySettings.Name);
						}
					}
					if (gXCategories != null)
					{
						// The current categories are copied to an array first, so removing them
						// does not change the collection being enumerated.
						Artech.Udm.Framework.Entity[] categories = panel.Categories.ToArray();
						foreach (Artech.Udm.Framework.Entity category in categories)
						{
							panel.RemoveCategory(category);
						}
						foreach (GXCategoryElement gXCategoryElement in gXCategories.Categories)
						{
							panel.AddCategory(gXCategoryElement.Name);
						}
						panel.Save();
					}
				}
			}
		}

		/// <summary>
		/// Sets IsMain from the Selection or View element, and always true for a Prompt. For every
		/// object in the group, whatever its kind, it also copies Description onto the generated
		/// object.
		/// </summary>
		private void SetObjectsMainProgram(PXWorkWithInstance wwInstance, InstanceObjectsGroup group)
		{
			if (group != null)
			{
				foreach (InstanceObject instanceObject in group)
				{
					if (instanceObject.Object == PXWorkWithObject.Selection)
					{
						SelectionElement element = wwInstance.GetElement<SelectionElement>(instanceObject.Element);
						WebPanel panel = (WebPanel)instanceObject.GeneratedObject;
						panel.SetPropertyValue("IsMain", element.IsMain);
					}
					else if (instanceObject.Object == PXWorkWithObject.View)
					{
						ViewElement element = wwInstance.GetElement<ViewElement>(instanceObject.Element);
						WebPanel panel = (WebPanel)instanceObject.GeneratedObject;
						panel.SetPropertyValue("IsMain", element.IsMain);
					}
					else if (instanceObject.Object == PXWorkWithObject.Prompt)
					{
						WebPanel panel = (WebPanel)instanceObject.GeneratedObject;
						panel.SetPropertyValue("IsMain", true);
					}
					((Entity)instanceObject.GeneratedObject).Description = instanceObject.Description;
				}
			}
		}

		/// <summary>
		/// Sets m_ParentObjectUpdated before anything else, even when the parent is not a
		/// transaction, so AfterSaveObjects then skips its own main transaction update. Only a
		/// Transaction parent is passed to the base call and then updated. The transaction is not
		/// saved here.
		/// </summary>
		public override void UpdateParentObject(KBObject parent, PatternInstance instance)
		{
			m_ParentObjectUpdated = true;

			// [START] BeginSaving
			PXWorkWithInstance wwInstance = null;
			if (instance != null)
			{
				wwInstance = PXWorkWithInstance.Load(instance);
			}
			// [END] BeginSaving

			if (parent is Transaction)
			{
				base.UpdateParentObject(parent, instance);
				SaveMainTransaction((Transaction)parent, instance, wwInstance);
			}
		}

		/// <summary>
		/// Reads the transaction node at "instance/transaction" and needs at least one layout on
		/// any platform, not only Web. With updateTransaction true, it applies the update
		/// restricted to levels with GenerateWeb set; in every other case it clears the
		/// transaction.
		/// </summary>
		private void SaveMainTransaction(Transaction transaction, PatternInstance instance, PXWorkWithInstance wwInstance)
		{
			XmlDocument xml = instance.PatternPart.ToXmlDocument();
			XmlNode xmlTransaction = xml.SelectSingleNode("instance/transaction");
			if (xmlTransaction != null && xmlTransaction.SelectNodes("layouts/layout").Count > 0)
			{
				if (Global.AttributeValue(xmlTransaction, "updateTransaction").ToLower() == "true")
				{
					// Example: with levels A (GenerateWeb true) and B (false), only A is passed to
					// Apply.
					BaseCollection<LevelElement> onlyGenerateLevels = new BaseCollection<LevelElement>();
					foreach (LevelElement levelElement in wwInstance.Levels)
					{
						if (levelElement.GenerateWeb)
						{
							onlyGenerateLevels.Add(levelElement);
						}
					}
					WorkWithTransactionUpdater.Apply(instance, onlyGenerateLevels, xmlTransaction, transaction);
				}
				else
				{
					WorkWithTransactionUpdater.Clear(transaction);
				}
			}
			else
			{
				WorkWithTransactionUpdater.Clear(transaction);
			}
		}
	}
}
