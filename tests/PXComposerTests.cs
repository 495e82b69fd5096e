using System;
using System.IO;
using System.Linq;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Engine;
using Artech.Packages.Patterns.Objects;
using PXToolsHost;
using SyriVia.Patterns.PXComposer;
using SyriVia.Patterns.PXTools.Helper;
using SyriVia.Patterns.PXTools.License;
using Xunit;

namespace PXTools.Tests
{
	public class PXComposerTests
	{
		const string Pattern = "PXComposer";

		static KBModel Load() => Host.Load("Data/PXComposer/KB.xml");

		static string Data(string file) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data/PXComposer", file);

		static string Copy(string file, string sdtId = "")
		{
			var copy = Path.GetTempFileName();
			File.WriteAllText(copy, File.ReadAllText(Data(file)).Replace("SDTID", sdtId));
			return copy;
		}

		static XmlDocument Xml(string file) => new XmlDocument { InnerXml = File.ReadAllText(file) };

		/// <summary>The build hooks that follow the licence check, on one web panel a level, as the host's build joins them.</summary>
		static WebPanel[] BuildBehindTheCheck(KBModel model)
		{
			var instance = Program.Instance(model, Pattern, "Home");
			var process = PatternEngine.GetImplementation(instance.Definition).GetBuildProcess();
			GlobalConfigGeneral.FromXml(PXComposerSettings.Get(model).ToXmlDocument());
			var objects = new InstanceObjects();
			foreach (var element in instance.PatternPart.SelectElements("level"))
			{
				var io = new InstanceObject(instance, PXComposerObject.Level, element);
				process.BeforeGenerateObject(instance, io);
				io.GeneratedObject = WebPanel.GetAll(model).FirstOrDefault(w => w.Name == io.Name) ?? new WebPanel(model) { Name = io.Name };
				io.GeneratedObject.Description = io.Description;
				objects.Add(io);
			}
			process.BeforeSaveObjects(instance, objects);
			foreach (var io in objects) io.GeneratedObject.Save();
			process.AfterSaveObjects(instance, objects);
			return objects.Select(io => (WebPanel)io.GeneratedObject).ToArray();
		}

		static string MasterPage(WebPanel panel) => panel.GetPropertyValue<WebPanelReference>("MasterPage")?.GetKBObject(panel.Model)?.Name;

		[Fact]
		public void ApplyMakesTheInstanceOfAWebPanel()
		{
			var model = Load();
			Host.Run(model, Program.Apply, Pattern, "Start");
			var instance = Program.Instance(model, Pattern, "Start");
			Assert.Equal("Start", instance.KBObject.Name);
			Assert.Equal("<instance><level><form /></level></instance>", instance.PatternPart.ToXmlDocument().DocumentElement.OuterXml);
			Assert.Equal("Attribute\nBigButton\nButton\nTable\nTextBlock\nViewTable\n", Host.Run(model, Program.Types, Pattern, "Start", "level", "themeClass").Replace("\r", ""));
		}

		[Fact]
		public void BuildEndsInTheLicenceRefusal()
		{
			var model = Load();
			Assert.Throws<PXToolsLicenseException>(() => Host.Run(model, Program.Build, Pattern, "Home"));
		}

		[Fact]
		public void BuildMakesOneWebPanelALevel()
		{
			var panels = BuildBehindTheCheck(Load());
			Assert.Equal(new[] { "WPDashboard", "PPDetail", "WCChart" }, panels.Select(p => p.Name));
			Assert.Equal("Sales dashboard", panels[0].Description);
			Assert.Equal(new[] { "MPWeb", "MPPopup", null }, panels.Select(MasterPage));
			Assert.Equal("Modern", panels[0].GetPropertyValue<KBObjectReference>("Theme").GetKBObject(panels[0].Model).Name);
			Assert.Equal(new[] { "No", "No", "Yes" }, panels.Select(p => p.GetPropertyValue<string>("WEB_COMP")));
			Assert.Equal(new[] { true, true, false }, panels.Select(p => p.GetPropertyValue<bool>("IsMain")));
			Assert.Equal(new[] { "Reports", "Reports", "Charts" }, panels.Select(p => string.Join(",", p.Categories.Select(c => c.Name))));
		}

		[Fact]
		public void BuildRulesForMasterPagesAndCategories()
		{
			var model = Load();
			var root = Program.Instance(model, Pattern, "Home").PatternPart.RootElement;
			root.SelectSingleElement("level[1]").Attributes["masterPage"] = "MPPopup";
			root.Children.AddNewElement("categories").Children.AddNewElement("category").Attributes["nameReference"] = "KBCategory:Main";
			var panels = BuildBehindTheCheck(model);
			Assert.Equal(new[] { "MPPopup", "MPPopup", null }, panels.Select(MasterPage));
			Assert.Equal(new[] { "Main", "Main", "Charts" }, panels.Select(p => string.Join(",", p.Categories.Select(c => c.Name))));
			root.SelectSingleElement("level[1]").Attributes["theme"] = "Nope";
			Assert.Equal("Invalid Theme Nope", Assert.Throws<PatternApplicationException>(() => BuildBehindTheCheck(model)).Message);
			root.SelectSingleElement("level[2]").Attributes["masterPage"] = "Nope";
			var ex = Assert.Throws<PatternApplicationException>(() => BuildBehindTheCheck(model));
			Assert.Equal("Invalid MasterPage Nope", ex.Message);
		}

		[Fact]
		public void ImportMakesAStandaloneInstanceFromAnOldFile()
		{
			var model = Load();
			Host.Run(model, Program.Import, Pattern, Data("Sales.PXComposer"));
			var instance = Program.Instance(model, Pattern, "PXComposerSales");
			Assert.Null(instance.KBObject);
			var level = instance.PatternPart.ToXmlDocument().SelectSingleNode("/instance/level");
			Assert.Equal("HMPWeb", level.SelectSingleNode("@masterPage").Value);
			Assert.Equal("WebPanel:Home", level.SelectSingleNode("form/component/@gxObject").Value);
			Assert.Null(level.SelectSingleNode("@description|@theme|.//@domain|.//@image"));
		}

		[Fact]
		public void UpgradeConvertsAnOldInstance()
		{
			var model = Load();
			var file = Copy("OldInstance.xml", SDT.GetAll(model).Single().Id.ToString());
			var output = Host.Run(model, Program.Upgrade, Pattern, "instance", file);
			var level = Xml(file).SelectSingleNode("/instance/level");
			Assert.Equal("Subroutine", level.SelectSingleNode("codes/code[@name='DoIt']/@type").Value);
			Assert.Equal("&A = 1", level.SelectSingleNode("codes/code[@type='Start']").InnerText);
			Assert.Equal("DoIt", level.SelectSingleNode("actions/action[@name='Run'][@callType='Subroutine']/@subroutine").Value);
			Assert.Equal(WebPanel.GetAll(model).First().Type + "-Start", level.SelectSingleNode("actions/action[@name='Go']/@gxObject").Value);
			Assert.Equal(WebPanel.GetAll(model).First().Type + "-Home", level.SelectSingleNode("actions/action[@name='Ext']/@externalObject").Value);
			Assert.Equal(WebPanel.GetAll(model).First().Type + "-Home", level.SelectSingleNode("form/embedded/@gxObject").Value);
			Assert.Contains("<columns maximized=\"True\" height=\"100%\">", output);
			Assert.Contains("<variable name=\"Data\" SDT=\"Order\" />", output);
		}

		[Fact]
		public void UpgradeConvertsOldSettingsPagingButtons()
		{
			var file = Copy("OldSettings.xml");
			Host.Run(Load(), Program.Upgrade, Pattern, "settings", file);
			var buttons = Xml(file).SelectSingleNode("/config/PagingButtons");
			Assert.Equal("|<", buttons.SelectSingleNode("First/Caption").InnerText);
			Assert.Equal("PXToolsGridRows", buttons.SelectSingleNode("Rows/Image").InnerText);
			Assert.Equal("Goto Page", buttons.SelectSingleNode("Page/Caption").InnerText);
		}

		[Fact]
		public void TypeEditorsOfferTheValuesOfTheKBAndTheSettings()
		{
			var model = Load();
			string[] Values(string path, string attribute, string instance = "Home") =>
				Host.Run(model, Program.Types, Pattern, instance, path, attribute).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
			const string action = "level[1]/actions/action";
			Host.Run(model, Program.Editor, Pattern, "Home", "level[1]/form", "add:rectangle");
			Assert.Equal(new[] { "<default>", "<none>", "MPPopup", "MPWeb" }, Values("MasterPages", "Popup", "settings"));
			Assert.Equal(new[] { "DoIt" }, Values(action, "subroutine"));
			Assert.Equal(new[] { "Start", "Refresh", "Load", "Subroutine" }, Values("level[1]/codes/code", "type"));
			Assert.Equal(new[] { "<default>", "Table", "Group", "gxui.Panel" }, Values("level[1]/form/rectangle", "controlType"));
			Assert.Equal(new[] { "Link", "Call", "Subroutine", "Prompt", "External Link", "Event", "Submit", "None" }, Values(action, "callType"));
			Assert.Equal(new[] { "Text", "Image", "Event" }, Values(action, "controlType"));
			Assert.Equal(new[] { "(none)", "Cancel", "Enter", "Refresh" }, Values(action, "definedImages"));
			Assert.Equal(new[] { "BigButton", "Button" }, Values(action, "buttonClass"));
			Assert.Equal(new[] { "BigButton", "Button" }, Values("ThemeClasses", "Button", "settings"));
			Assert.Equal(new[] { "Table", "ViewTable" }, Values("level[1]/form/rectangle", "themeClass"));
			Assert.Equal(new[] { "TextBlock" }, Values("level[1]/form/rectangle", "labelThemeClass"));
		}

		[Fact]
		public void ShowCaptionsTheActionsAndTheirCalls()
		{
			var output = Host.Run(Load(), Program.Show, Pattern, "Home");
			Assert.Contains("Action: Insert (Link WPDashboard)", output);
			Assert.Contains("Call: [&X = 1] (Link Home)", output);
			Assert.Contains("Response: [Yes] (Link Start)", output);
		}
	}
}
