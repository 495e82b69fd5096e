using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Engine;
using Artech.Packages.Patterns.Objects;
using PXToolsHost;
using SyriVia.Patterns.PXTools.License;
using SyriVia.Patterns.PXWorkWith;
using SyriVia.Patterns.PXWorkWith.Helpers;
using Xunit;

namespace PXTools.Tests
{
	/// <summary>
	/// The build and delete jobs of PXWorkWith. The host's run ends in the licence refusal; behind it the tests call the
	/// hooks' steps and the updaters with the instance model read as the pattern reads it (FastLoad, no check).
	/// </summary>
	public class PXWorkWithBuildTests
	{
		const string Pattern = "PXWorkWith";
		const string Start = "/* Generated code start by PXWorkWith Pattern - Do not change */";

		/// <summary>The Invoice instance the generator makes, with the choices a user sets in the editor.</summary>
		static PatternInstance Invoice(out KBModel model)
		{
			model = Host.Load("Data/PXWorkWith/KB.xml");
			Host.Run(model, Program.Apply, Pattern, "Invoice");
			var instance = Program.Instance(model, Pattern, "Invoice");
			var root = instance.PatternPart.RootElement;
			var trn = root.SelectSingleElement("transaction");
			foreach (var (name, value) in new[] { ("updateTransaction", "True"), ("masterPage", "<none>"), ("updateTransactionForm", "<default>"), ("auditData", "True"), ("attributesPrefix", "Invoice"), ("businessComponent", "True") })
				trn.Attributes[name] = value;
			var recalc = trn.Children.AddNewElement("actions").Children.AddNewElement("action");
			recalc.Attributes["name"] = "Recalc";
			recalc.Attributes["controlType"] = "Event";
			var level = root.SelectSingleElement("level");
			level.Attributes["generateWeb"] = "True";
			level.Attributes["generateSD"] = "True";
			var approve = level.SelectSingleElement("selection").Children.AddNewElement("actions").Children.AddNewElement("action");
			foreach (var (name, value) in new[] { ("name", "Approve"), ("multiRowSelection", "True"), ("saveRows", "Execute on Each Line"), ("callType", "Link"), ("gxObjectReference", "WebPanel:ControllerInvoice") })
				approve.Attributes[name] = value;
			var audit = PatternSettings.Get(model, PatternEngine.GetPatternDefinition(Pattern)).PatternPart.RootElement.SelectSingleElement("Audit").Children.AddNewElement("AuditAttributes").Children.AddNewElement("AuditAttribute");
			foreach (var (name, value) in new[] { ("AttributeSuffix", "UpdatedAt"), ("RuleValue", "ServerNow()"), ("RuleEvent", "BeforeUpdate"), ("Environment", "Business") })
				audit.Attributes[name] = value;
			return instance;
		}

		static void Step(Type type, object target, string name, params object[] args)
		{
			try { type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).Invoke(target, args); }
			catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
		}

		/// <summary>WorkWithTransactionUpdater.Apply's steps, in its order, on the main transaction.</summary>
		static void ApplyToTransaction(PatternInstance instance)
		{
			var ww = PXWorkWithInstance.FastLoad(instance);
			var trn = (Transaction)instance.KBObject;
			var node = instance.PatternPart.ToXmlDocument().SelectSingleNode("instance/transaction");
			var dkt = new DktTransactionParameters(ww, trn, node);
			var settings = ww.Settings;
			GlobalWorkWithConfig.FromXml(settings.ToXmlDocument());
			var t = typeof(WorkWithTransactionUpdater);
			Step(t, null, "UpdateFormProperties", node, trn, ww, settings);
			Step(t, null, "UpdateCategories", node, trn, ww, settings, dkt);
			Step(t, null, "UpdateBusinessComponentProperties", trn);
			Step(t, null, "UpdateFormVariables", node, trn, dkt, settings);
			Step(t, null, "UpdateFormRules", trn, dkt);
			Step(t, null, "UpdateForm", trn, dkt, settings);
			Step(t, null, "UpdateFormEvents", trn, null, dkt, settings);
			Step(t, null, "UpdateAuditRecordStructure", trn, null, dkt, node);
			Step(t, null, "UpdateAuditRecordRules", trn, dkt);
			Step(t, null, "UpdateAuditLogVariables", node, trn, dkt, settings);
			Step(t, null, "UpdateAuditLogRules", trn, dkt);
			Step(t, null, "ClearOldMarkers", trn);
		}

		static int Count(string text, string part) => text.Split(new[] { part }, StringSplitOptions.None).Length - 1;

		[Fact]
		public void BuildAndDeleteEndInTheLicenceRefusal()
		{
			Invoice(out var model);
			Assert.Throws<PXToolsLicenseException>(() => Host.Run(model, Program.Build, Pattern, "Invoice"));
			Assert.Throws<PXToolsLicenseException>(() => Host.Run(model, Program.Delete, Pattern, "Invoice"));
		}

		/// <summary>The instance model the build's steps read, from an instance with combo actions and confirm responses.</summary>
		[Fact]
		public void AnInstanceWithComboActionsAndConfirmResponsesLoads()
		{
			var instance = Invoice(out _);
			var selection = instance.PatternPart.RootElement.SelectSingleElement("level/selection");
			var combo = selection.SelectSingleElement("actions").Children.AddNewElement("comboActions");
			combo.Attributes["name"] = "More";
			combo.Children.AddNewElement("action").Attributes["name"] = "Archive";
			var response = selection.Children.AddNewElement("confirms").Children.AddNewElement("confirm").SelectSingleElement("responses").Children.AddNewElement("response");
			response.Attributes["responseLine"] = "2";
			var loaded = PXWorkWithInstance.FastLoad(instance).Levels[0].Selection;
			Assert.Equal("Archive", Assert.Single(loaded.Actions.FindComboActions("More").Actions).Name);
			Assert.Equal(2, Assert.Single(Assert.Single(loaded.Confirms).Responses.Responses).ResponseLine);
		}

		/// <summary>BeforeSaveObjects and AfterSaveObjects on the panels of the Invoice level: each step as the hook calls it.</summary>
		[Fact]
		public void BuildSetsThePanelsMasterPageThemeTypeRefreshMainProgramAndCategories()
		{
			var instance = Invoice(out var model);
			new WebPanel(model) { Name = "SiteMaster" }.Save();
			new Theme(model) { Name = "Carmine" }.Save();
			new KBCategory(model) { Name = "Sales" }.Save();
			var level = instance.PatternPart.RootElement.SelectSingleElement("level");
			level.Attributes["type"] = "Component";
			level.Children.AddNewElement("categories").Children.AddNewElement("category").Attributes["nameReference"] = "KBCategory:Sales";
			var selection = level.SelectSingleElement("selection");
			selection.Attributes["masterPage"] = "SiteMaster";
			selection.Attributes["theme"] = "Carmine";
			selection.Attributes["automaticRefreshProgrammingStyle"] = "GeneXus";
			level.SelectSingleElement("view").Attributes["masterPage"] = "<none>";
			var objects = new InstanceObjects();
			foreach (var (obj, path) in new[] { (PXWorkWithObject.Selection, "level/selection"), (PXWorkWithObject.View, "level/view"), (PXWorkWithObject.TabGrid, "level/view/sections/section[@type='Grid']") })
				objects.Add(new InstanceObject(instance, obj, instance.PatternPart.SelectSingleElement(path)) { GeneratedObject = new WebPanel(model) { Name = obj.Name }, Description = obj.Name + " panel" });
			var ww = PXWorkWithInstance.FastLoad(instance);
			var settings = ww.Settings;
			var process = new WorkWithBuildProcess();
			foreach (var obj in new[] { PXWorkWithObject.Selection, PXWorkWithObject.View, PXWorkWithObject.TabGrid })
			{
				foreach (var step in new[] { "SetObjectsMasterPage", "SetObjectsTheme", "SetObjectsType", "SetObjectsAutomaticRefresh", "SetObjectsCategories" })
					Step(typeof(WorkWithBuildProcess), process, step, ww, objects.GetGroup(obj), settings);
				Step(typeof(WorkWithBuildProcess), process, "SetObjectsMainProgram", ww, objects.GetGroup(obj));
			}
			var panels = objects.Select(io => (WebPanel)io.GeneratedObject).ToArray();
			string Reference(WebPanel panel, string property) => panel.GetPropertyValue<KBObjectReference>(property)?.GetKBObject(model)?.Name;
			Assert.Equal("SiteMaster", Reference(panels[0], "MasterPage"));
			Assert.Null(Reference(panels[1], "MasterPage"));
			Assert.Equal("Carmine", Reference(panels[0], "Theme"));
			Assert.Equal(new[] { "Yes", "Yes" }, new[] { panels[0], panels[2] }.Select(p => p.GetPropertyValue<string>("WEB_COMP")));
			Assert.Equal("VARS_CHANGE", panels[0].GetPropertyValue<string>("AUTO_REFRESH"));
			Assert.Equal("Selection panel", panels[0].Description);
			Assert.All(panels, p => Assert.Equal("Sales", Assert.Single(p.Categories).Name));

			selection.Attributes["masterPage"] = "Missing";
			var ex = Assert.ThrowsAny<Exception>(() => Step(typeof(WorkWithBuildProcess), process, "SetObjectsMasterPage", PXWorkWithInstance.FastLoad(instance), objects.GetGroup(PXWorkWithObject.Selection), settings));
			Assert.Contains("Invalid MasterPage Missing", ex.Message);
		}

		[Fact]
		public void UpdateTransactionWritesRulesFormEventsAndAuditRulesBetweenTheMarkers()
		{
			var instance = Invoice(out var model);
			var trn = (Transaction)instance.KBObject;
			trn.Rules.Source = "error('No date') if InvoiceDate.IsEmpty();";
			trn.Events.Source = "Event Enter\r\n\tmsg('user code')\r\nEndEvent";
			ApplyToTransaction(instance);
			ApplyToTransaction(instance);
			var rules = trn.Rules.Source;
			Assert.Matches(@"^/\* Generated code start by PXWorkWith Pattern - Do not change \*/\s*\[Web\]\s*\{\s*parm\(in:&Mode, in:InvoiceId", rules);
			Assert.Contains("error('No date')", rules);
			Assert.Matches(@"\[Audit Record\] - Do not change \*/\s*InvoiceUpdatedAt = ServerNow\(\) ON BeforeUpdate ;", rules);
			Assert.Contains("&AuditInvoiceLineQtyOld = old(InvoiceLineQty) on AfterValidate;", rules);
			Assert.Equal(1, Count(rules, Start));
			var events = trn.Events.Source;
			Assert.Contains("Event 'Recalc'", events);
			Assert.Contains("msg('user code')", events);
			Assert.Equal(1, Count(events, "Event 'Recalc'"));
			Assert.Contains("name=\"InvoiceLineQty\"", trn.WebForm.EditableContent);
			Assert.False(trn.WebForm.IsDefault);
			Assert.True(trn.GetPropertyValue<bool>("idISBUSINESSCOMPONENT"));
			Assert.NotNull(trn.Structure.Root.Attributes.FirstOrDefault(a => a.Name == "InvoiceUpdatedAt"));
			Assert.NotNull(trn.Variables.GetVariable("AuditInvoiceLineQtyNew"));

			var tab = instance.PatternPart.RootElement.SelectSingleElement("transaction/layouts/layout").Children.AddNewElement("tabs").Children.AddNewElement("tab");
			foreach (var name in new[] { "InvoiceDate", "InvoiceLineQty" })
				tab.Children.AddNewElement("attribute").Attributes["name"] = name;
			Assert.Contains("contains subLevel attributes", Assert.ThrowsAny<Exception>(() => ApplyToTransaction(instance)).Message);
		}

		[Fact]
		public void CompanionSmartDeviceAndFlowControllerInstancesAreSavedUnderTheWorkWith()
		{
			var instance = Invoice(out var model);
			var ww = PXWorkWithInstance.FastLoad(instance);
			SyriVia.Patterns.PXTools.Helper.GlobalConfigGeneral.FromXml(ww.Settings.ToXmlDocument());
			Assert.True(SmartDeviceUpdater.CheckToGenerate(ww));
			SmartDeviceUpdater.Apply(ww);
			var sd = PatternInstance.GetInstances(model, SyriVia.Patterns.PXTools.Helper.Global.GXType.SDWorkWith).Single();
			Assert.Same(instance.KBObject, sd.Parent);
			Assert.Equal("Work With Invoices", sd.Description);
			Assert.Equal("Invoice", sd.PatternPart.RootElement.SelectSingleElement("level").Attributes["name"]);
			Assert.False((bool)sd.GetPropertyValue("CacheEnabled"));

			Assert.True(PXFlowControllerUpdater.CheckToGenerate(ww));
			PXFlowControllerUpdater.Apply(ww);
			var fc = PatternInstance.GetInstances(model, SyriVia.Patterns.PXTools.Helper.Global.GXType.PXFlowController).Single();
			Assert.EndsWith("Actions", fc.Name);
			Assert.Same(instance, fc.Parent);
			var action = fc.PatternPart.RootElement.SelectSingleElement("level/blocksLevels/blocksLevel/linesBlock/actions/action");
			Assert.Equal("Approve", action.Attributes["name"]);
			Assert.Equal(SyriVia.Patterns.PXTools.Helper.Global.PanelName("", "Invoice", SyriVia.Patterns.PXTools.Helper.Global.ObjType.WorkWithMain) + "Approve", fc.PatternPart.RootElement.SelectSingleElement("level").Attributes["name"]);
		}

		/// <summary>What WorkWithDeleteProcess.UpdateParentObject does behind the check: Clear on the transaction, then the companions' Delete.</summary>
		[Fact]
		public void DeleteClearsWhatApplyWroteAndDeletesTheCompanions()
		{
			var instance = Invoice(out var model);
			var trn = (Transaction)instance.KBObject;
			trn.Events.Source = "Event Enter\r\n\tmsg('user code')\r\nEndEvent";
			ApplyToTransaction(instance);
			var ww = PXWorkWithInstance.FastLoad(instance);
			SmartDeviceUpdater.Apply(ww);
			PXFlowControllerUpdater.Apply(ww);

			WorkWithTransactionUpdater.Clear(trn);
			Assert.DoesNotContain(Start, trn.Rules.Source);
			Assert.DoesNotContain("[Audit Record]", trn.Rules.Source);
			Assert.DoesNotContain(Start, trn.Events.Source);
			Assert.Contains("msg('user code')", trn.Events.Source);
			Assert.True(trn.WebForm.IsDefault);
			Assert.Null(trn.Variables.GetVariable("InvoiceId"));
			SmartDeviceUpdater.Delete(ww);
			PXFlowControllerUpdater.Delete(ww);
			Assert.Empty(PatternInstance.GetInstances(model, SyriVia.Patterns.PXTools.Helper.Global.GXType.SDWorkWith));
			Assert.Empty(PatternInstance.GetInstances(model, SyriVia.Patterns.PXTools.Helper.Global.GXType.PXFlowController));
		}
	}
}
