using System;
using System.IO;
using System.Linq;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.UI.Framework.Services;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns.Engine;
using Artech.Packages.Patterns.Objects;
using PXToolsHost;
using SyriVia.Patterns.PXFlowController;
using SyriVia.Patterns.PXTools.License;
using Xunit;

namespace PXTools.Tests
{
	public class PXFlowControllerTests
	{
		const string Pattern = "PXFlowController";
		const string Action = "level/blocksLevels/blocksLevel/linesBlock/actions/action";

		static KBModel Load() => Host.Load("Data/PXFlowController/KB.xml");

		static string Editor(KBModel model, params string[] args)
		{
			// Clears the opened objects so each call reports only what it opens itself.
			UIServices.Objects.Opened.Clear();
			return Host.Run(model, Program.Editor, new[] { Pattern }.Concat(args).ToArray());
		}

		/// <summary>
		/// Gives the variable names in document order.
		/// </summary>
		static string[] Variables(KBModel model) =>
			Program.Instance(model, Pattern, "Orders").PatternPart.RootElement.SelectElements("level/variables/variable").Select(v => (string)v.Attributes["name"]).ToArray();

		/// <summary>The web panel of a level after BeforeSaveObjects' steps (behind its licence check) set it up.</summary>
		static WebPanel BuiltPanel(KBModel model, string levelPath)
		{
			var instance = Program.Instance(model, Pattern, "Orders");
			var panel = new WebPanel(model);
			var group = new InstanceObjectsGroup(new[] { new InstanceObject(instance, PXFlowControllerObject.FlowController, instance.PatternPart.RootElement.SelectSingleElement(levelPath)) { GeneratedObject = panel } });
			var designer = new PXFlowControllerInstance(instance);
			var settings = PXFlowControllerSettings.Load(model);
			var process = new PXFlowControllerBuildProcess();
			// The private steps are found by name, so a renamed step gives a null method. A step's
			// exception reaches the test wrapped in TargetInvocationException.
			void Step(string name, params object[] args) => typeof(PXFlowControllerBuildProcess).GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(process, args);
			Step("SetObjectsMainProgram", designer, group);
			Step("SetObjectsMasterPage", designer, group, settings);
			Step("SetObjectsTheme", designer, group, settings);
			return panel;
		}

		[Fact]
		public void ApplyMakesALevelNamedAfterTheTransaction()
		{
			var model = Load();
			Host.Run(model, Program.Apply, Pattern, "Customer");
			var instance = Program.Instance(model, Pattern, "Customer");
			Assert.Equal("<instance><level name=\"Customer\" description=\"Customers\"><blocksLevels><blocksLevel /></blocksLevels></level></instance>", instance.PatternPart.ToXmlDocument().OuterXml);
			Assert.Equal("Customer", ((Transaction)instance.KBObject).Name);
		}

		[Fact]
		public void BuildEndsInTheLicenceRefusal()
		{
			Assert.Throws<PXToolsLicenseException>(() => Host.Run(Load(), Program.Build, Pattern, "Orders"));
		}

		[Fact]
		public void BuildMakesTheLevelPanelMainWithItsMasterPageAndTheme()
		{
			var panel = BuiltPanel(Load(), "level");
			Assert.True(panel.GetPropertyValue<bool>("IsMain"));
			Assert.Equal("AppMasterPage", panel.GetPropertyValue<KBObjectReference>("MasterPage").Name);
			Assert.Equal("Carmine", panel.GetPropertyValue<KBObjectReference>("Theme").Name);
		}

		[Fact]
		public void BuildTakesTheDefaultMasterPageFromSettingsAndNoneOrDefaultThemeClearsThem()
		{
			var model = Load();
			// Level 2 leaves its master page to the default from the settings, and its theme comes
			// out empty. Level 3 gets no master page.
			var byDefault = BuiltPanel(model, "level[2]");
			Assert.Equal("SiteMasterPage", byDefault.GetPropertyValue<KBObjectReference>("MasterPage").Name);
			Assert.Equal("", byDefault.GetPropertyValue<KBObjectReference>("Theme").Name);
			Assert.Equal("", BuiltPanel(model, "level[3]").GetPropertyValue<KBObjectReference>("MasterPage").Name);
		}

		[Fact]
		public void UpgradeRenamesSubrutineAndTypesTheObjectReferences()
		{
			var model = Load();
			var file = Path.Combine(Path.GetTempPath(), "PXFlowControllerOld.xml");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data/PXFlowController/OldInstance.xml"), file, true);
			Host.Run(model, Program.Upgrade, Pattern, "instance", file);
			var doc = new XmlDocument();
			doc.Load(file);
			// Upgraded references are the object type's GUID, a dash and the name.
			var webPanel = typeof(WebPanel).GUID + "-HomePanel";
			Assert.Equal(webPanel, doc.SelectSingleNode("//action[@name='GoHome']/@gxObject").Value);
			Assert.Equal(webPanel, doc.SelectSingleNode("//action[@name='Ext']/@externalObject").Value);
			Assert.Equal("Subroutine", doc.SelectSingleNode("//action[@name='Sub']/@callType").Value);
			Assert.Equal("DoIt", doc.SelectSingleNode("//action[@name='Sub']/@subroutine").Value);
			Assert.Equal("Subroutine", doc.SelectSingleNode("//code/@type").Value);
			Assert.Equal(typeof(Procedure).GUID + "-Archive", doc.SelectSingleNode("//action[@name='Run']/@gxObject").Value);
			// The upgraded document goes into a new instance, so Open Object shows that the
			// reference resolves.
			var upgraded = new PatternInstance(model, PXFlowControllerPattern.Definition) { Name = "Upgraded" };
			upgraded.PatternPart.LoadXml(doc);
			model.Objects.Add(upgraded);
			Assert.Contains("opened WebPanel HomePanel", Editor(model, "Upgraded", Action, "Open Object"));
		}

		[Fact]
		public void TypeEditorsListTheKBsSDTsMasterPagesThemesGroupsAndSubroutines()
		{
			var model = Load();
			string[] Values(params string[] args) => Host.Run(model, Program.Types, new[] { Pattern }.Concat(args).ToArray()).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
			Assert.Equal(new[] { "CustomerData" }, Values("Orders", "level/variables/variable", "SDT"));
			Assert.Equal(new[] { "<default>", "<none>", "AppMasterPage", "SiteMasterPage" }, Values("Orders", "level", "masterPage"));
			Assert.Equal(new[] { "<default>", "Carmine" }, Values("Orders", "level", "theme"));
			// The path . selects the instance's root element.
			Assert.Equal(new[] { "<default>", "Sales" }, Values("Orders", ".", "templatesGroup"));
			Assert.Equal(new[] { "Retry" }, Values("Orders", Action, "subroutine"));
		}

		[Fact]
		public void SortVariablesOrdersThemByNameIgnoringCase()
		{
			var model = Load();
			Editor(model, "Orders", "level/variables", "Sort Variables");
			// Ordinal order would put Zulu before bravo.
			Assert.Equal(new[] { "Alpha", "bravo", "Zulu" }, Variables(model));
		}

		[Fact]
		public void ImportVariablesCopiesTheWorkPanelsVariablesButTheStandardOnes()
		{
			var model = Load();
			Editor(model, "Orders", "level/variables", "Import Variables", "Picker");
			// Only count is appended after the existing variables. The work panel's standard
			// variables are left out.
			Assert.Equal(new[] { "Zulu", "bravo", "Alpha", "count" }, Variables(model));
			var count = Program.Instance(model, Pattern, "Orders").PatternPart.RootElement.SelectSingleElement("level/variables/variable[4]");
			Assert.Equal("Numeric", count.Attributes["dataType"]);
			Assert.Equal("4", count.Attributes["length"]);
		}

		[Fact]
		public void OpenObjectOpensTheActionsObject()
		{
			Assert.Contains("opened WebPanel HomePanel", Editor(Load(), "Orders", Action, "Open Object"));
		}

		[Fact]
		public void OpenInstanceOpensTheInstanceThatGeneratedTheActionsObject()
		{
			var model = Load();
			// The first action's object was not generated by an instance, so the command is
			// hidden.
			Assert.Contains("Open Instance...: Hidden", Editor(model, "Orders", Action, "Open Instance"));
			Assert.Contains("opened PatternInstance Payment", Editor(model, "Orders", Action + "[2]", "Open Instance"));
		}

		[Fact]
		public void TemplateGroupsGetAFreeNameAndAreFoundAndRenamedInTheInstancesUsingThem()
		{
			var model = Load();
			// Each new group gets a free numbered name, so the second add does not reuse
			// TemplatesGroup1.
			Assert.Contains("<Name>TemplatesGroup1</Name>", Editor(model, "settings", "Templates", "add:TemplatesGroup"));
			Assert.Contains("<Name>TemplatesGroup2</Name>", Editor(model, "settings", "Templates", "add:TemplatesGroup"));
			// Of the two instances only Orders uses the group Sales.
			Assert.Contains("\nOrders (1)\n1 instance(s) found.", Editor(model, "settings", "Templates/TemplatesGroup", "Template Group References").Replace("\r", ""));
			// Renaming also rewrites the templatesGroup attribute of the instances that use the
			// group.
			Assert.Contains("<Name>Shop</Name>", Editor(model, "settings", "Templates/TemplatesGroup", "Rename Template Group", "Shop"));
			Assert.Equal("Shop", Program.Instance(model, Pattern, "Orders").PatternPart.RootElement.Attributes["templatesGroup"]);
		}
	}
}
