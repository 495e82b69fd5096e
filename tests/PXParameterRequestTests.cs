using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns.Engine;
using Artech.Patterns.WorkWithDevices.Objects;
using Artech.Patterns.WorkWithDevices.Parts;
using PXToolsHost;
using SyriVia.Patterns.PXParameterRequest;
using SyriVia.Patterns.PXTools.License;
using Xunit;

namespace PXTools.Tests
{
	public class PXParameterRequestTests
	{
		const string Pattern = "PXParameterRequest";
		static string Data(string file) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", Pattern, file);
		static KBModel Load() => Host.Load("Data/PXParameterRequest/KB.xml");
		/// <summary>
		/// Loads the AskDates instance of the given model.
		/// </summary>
		static PXParameterRequestInstance AskDates(KBModel model) => PXParameterRequestInstance.FastLoad(Program.Instance(model, Pattern, "AskDates"));

		[Fact]
		public void ApplyCreatesTheInstanceOnTheTransaction()
		{
			var model = Load();
			Host.Run(model, Program.Apply, Pattern, "Customer");
			var instance = Program.Instance(model, Pattern, "Customer");
			Assert.IsType<Transaction>(instance.Parent);
			Assert.Equal("<instance><level name=\"Customer\"><layouts><layout platform=\"Web\" /></layouts></level></instance>", instance.PatternPart.ToXmlDocument().OuterXml);
		}

		[Fact]
		public void BuildAndDeleteEndInTheLicenceRefusal()
		{
			var model = Load();
			Assert.Throws<PXToolsLicenseException>(() => Host.Run(model, Program.Build, Pattern, "AskDates"));
			// Delete is behind the licence check too.
			Assert.Throws<PXToolsLicenseException>(() => Host.Run(model, Program.Delete, Pattern, "AskDates"));
		}

		/// <summary>What the build does to the level panels after the check (BeforeSaveObjects, AfterSaveObjects), on one panel a level.</summary>
		static WebPanel[] BuildPanels(KBModel model)
		{
			var pr = AskDates(model);
			var objects = new InstanceObjects();
			foreach (var level in pr.PatternInstance.PatternPart.SelectElements("//level"))
			{
				// Each level gets a panel named Pu plus the level's name, saved before the steps
				// run.
				var panel = new WebPanel(model) { Name = "Pu" + level.Attributes["name"] };
				panel.Save();
				objects.Add(new InstanceObject(pr.PatternInstance, PXParameterRequestObject.Level, level) { GeneratedObject = panel });
			}
			var process = new ParameterRequestBuildProcess();
			var group = objects.GetGroup(PXParameterRequestObject.Level);
			var settings = PXParameterRequestSettings.Get(model);
			void Step(string name, params object[] args)
			{
				try { typeof(ParameterRequestBuildProcess).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(process, args); }
				catch (TargetInvocationException ex) { throw ex.InnerException; }
			}
			// Four steps take the settings. SetObjectsMainProgram runs last and without them.
			foreach (var step in new[] { "SetObjectsMasterPage", "SetObjectsTheme", "SetObjectsType", "SetObjectsCategories" }) Step(step, pr, group, settings);
			Step("SetObjectsMainProgram", pr, group);
			return objects.Select(io => (WebPanel)io.GeneratedObject).ToArray();
		}

		/// <summary>
		/// Null when the reference names no object in the model.
		/// </summary>
		static string Reference(WebPanel panel, string property) => panel.GetPropertyValue<KBObjectReference>(property).GetKBObject(panel.Model)?.Name;

		[Fact]
		public void BuildSetsThePanelsMasterPageThemeTypeAndCategories()
		{
			var panels = BuildPanels(Load());
			Assert.Equal("MasterPagePopup", Reference(panels[0], "MasterPage"));
			Assert.Equal("MasterPageList", Reference(panels[1], "MasterPage"));
			Assert.Equal("Carmine", Reference(panels[0], "Theme"));
			Assert.Equal("No", panels[0].GetPropertyValue<string>("WEB_COMP"));
			Assert.True(panels[1].GetPropertyValue<bool>("IsMain"));
			Assert.Equal("Reports", Assert.Single(panels[1].Categories).Name);
		}

		[Fact]
		public void BuildFollowsTheLevelsOwnChoices()
		{
			var model = Load();
			var level = Program.Instance(model, Pattern, "AskDates").PatternPart.RootElement.SelectSingleElement("level[2]");
			level.Attributes["type"] = "Component";
			level.Attributes["masterPage"] = "<none>";
			level.Children.AddNewElement("categories");
			var component = BuildPanels(model)[1];
			Assert.Equal("Yes", component.GetPropertyValue<string>("WEB_COMP"));
			Assert.Null(Reference(component, "MasterPage"));
			Assert.Null(Reference(component, "Theme"));
			Assert.Empty(component.Categories);

			level.Attributes["masterPage"] = "Missing";
			Assert.Contains("Invalid MasterPage Missing", Assert.ThrowsAny<Exception>(() => BuildPanels(model)).Message);
			level.Attributes["masterPage"] = "<none>";
			level.Attributes["theme"] = "Missing";
			Assert.Contains("Invalid Theme Missing", Assert.ThrowsAny<Exception>(() => BuildPanels(model)).Message);
		}

		[Fact]
		public void BuildRendersTheSmartDevicePanelAndDeleteRemovesIt()
		{
			var model = Load();
			var pr = AskDates(model);
			// The settings go into GlobalConfigGeneral before the smart device panel is rendered.
			SyriVia.Patterns.PXTools.Helper.GlobalConfigGeneral.FromXml(pr.Settings.ToXmlDocument());
			var level = pr.Levels.First();
			// Passes the level's own XML node, the first level of the instance document.
			SmartDeviceUpdater.Apply(pr, level, pr.PatternInstance.PatternPart.ToXmlDocument().SelectSingleNode("/instance/level[1]"));
			var panel = model.Objects.GetAll().OfType<SDPanel>().Single();
			Assert.Equal("SDPanelAskDates", panel.Name);
			Assert.Same(pr.PatternInstance, panel.Parent);
			var layout = panel.Parts.OfType<SDPanelPart>().Single().Document;
			Assert.Equal("In", layout.SelectSingleNode("/SDPanel[@name='AskDates']/parameter[@name='DateFrom']/@type").Value);

			// Delete removes the only SD panel.
			SmartDeviceUpdater.Delete(pr, level);
			Assert.Empty(model.Objects.GetAll().OfType<SDPanel>());
		}

		[Fact]
		public void ImportConvertsAnOldInstanceFile()
		{
			var model = Load();
			Host.Run(model, Program.Import, Pattern, Data("AskOld.PXParameterRequest.xml"));
			var doc = Program.Instance(model, Pattern, "PXParameterRequestAskOld").PatternPart.ToXmlDocument();
			Assert.Equal("Attribute:CustomerId", doc.SelectSingleNode("//variable/@basedOn").Value);
			Assert.Equal("Image:ImagesOk", doc.SelectSingleNode("//action/@image").Value);
			// Old description, domain and disabledImage attributes are dropped.
			Assert.Null(doc.SelectSingleNode("//@description|//@domain|//@disabledImage"));
			// The imported prompt still resolves to PuPickCustomer.
			Assert.Contains("opened WebPanel PuPickCustomer", Host.Run(model, Program.Editor, Pattern, "PXParameterRequestAskOld", "level[1]/variables/variable/prompt", "Open Object"));
		}

		[Fact]
		public void UpgradeTurnsAnOldInstanceIntoAWebLayout()
		{
			// GetTempFileName already creates the file, so the copy must overwrite.
			var file = Path.GetTempFileName();
			File.Copy(Data("OldInstance.xml"), file, true);
			var model = Load();
			Host.Run(model, Program.Upgrade, Pattern, "instance", file);
			var level = LoadXml(file).SelectSingleNode("/instance/level");
			Assert.Equal("True", level.Attributes["generateWeb"].Value);
			Assert.NotNull(level.SelectSingleNode("layouts/layout[@platform='Web']/attributes/attribute[@name='CustomerId']"));
			Assert.NotNull(level.SelectSingleNode("layouts/layout[@platform='Web']/grid/attribute[@name='CustomerName']"));
			Assert.Equal("CheckDates", level.SelectSingleNode("calls/call/@subroutine")?.Value);
			// The upgraded document replaces AskDates' part so Show can read its actions.
			Program.Instance(model, Pattern, "AskDates").PatternPart.LoadXml(LoadXml(file));
			Assert.Contains("Action: Report (Call ShowReport)", Host.Run(model, Program.Show, Pattern, "AskDates"));
		}

		[Fact]
		public void UpgradeAddsThePlatformsToOldSettings()
		{
			var file = Path.GetTempFileName();
			File.Copy(Data("OldSettings.xml"), file, true);
			var model = Load();
			Host.Run(model, Program.Upgrade, Pattern, "settings", file);
			Assert.Equal("Large", LoadXml(file).SelectSingleNode("/config/Platforms/Platform[Name='iPad']/Size").InnerText);
			// Checks the model's settings, which list 12 platforms.
			Assert.Equal(12, PXParameterRequestSettings.Get(model).ToXmlDocument().SelectNodes("/config/Platforms/Platform").Count);
		}

		static System.Xml.XmlDocument LoadXml(string file) { var doc = new System.Xml.XmlDocument(); doc.Load(file); return doc; }

		[Fact]
		public void TypeEditorsOfferTheValuesOfTheKBAndTheSettings()
		{
			var model = Load();
			string Values(params string[] args) => Host.Run(model, Program.Types, new[] { Pattern }.Concat(args).ToArray()).Replace("\r", "");
			// Adds a variable reference so the variableReference path exists.
			Host.Run(model, Program.Editor, Pattern, "AskDates", "level[1]/layouts/layout[1]", "add:variableReference");
			Assert.Equal("BigButton\nButton\n", Values("AskDates", "level[1]/actions/action", "buttonClass"));
			Assert.Equal("CustomerId\nDateFrom\nDateTo\n", Values("AskDates", "level[1]/layouts/layout[1]/variableReference", "name"));
			Assert.Equal("Web\nAny Android\n", Values("AskDates", "level[1]/layouts/layout[1]", "platform"));
			Assert.Equal("Attribute\nLabel\n", Values("AskDates", "level[1]/layouts/layout[2]", "themeClass"));
			// Unlike the PXComposer list, responses offer no Prompt.
			Assert.Equal("Link\nCall\nSubroutine\nExternal Link\nEvent\nSubmit\nNone\n", Values("AskDates", "level[1]/confirms/confirm/responses/response", "callType"));
		}

		[Fact]
		public void CustomPropertiesComeFromTheChosenUserControl()
		{
			var model = Load();
			string Properties(string path) => Host.Run(model, Program.Properties, Pattern, "AskDates", "level[1]/" + path);
			Assert.Contains("General\\Grid\\Carousel_Speed\n", Properties("layouts/layout[2]").Replace("\r", ""));
			// The same property on layout 1 is listed as hidden and not applied.
			Assert.Contains("General\\Grid\\Carousel_Speed (hidden) (not applied)", Properties("layouts/layout[1]"));
			Assert.Contains("General\\General\\Rating_Stars\n", Properties("variables/variable[1]/controlInfo").Replace("\r", ""));
			Assert.Contains("General\\Chart_Kind\n", Properties("layouts/layout[2]/attributes/userControl").Replace("\r", ""));
		}

		[Fact]
		public void VariablesAreImportedFromAnObjectAndSorted()
		{
			var model = Load();
			// AskDatesWP is the object whose variables are imported.
			Host.Run(model, Program.Editor, Pattern, "AskDates", "level[1]/variables", "Import Variables", "AskDatesWP");
			var variables = Program.Instance(model, Pattern, "AskDates").PatternPart.RootElement.SelectSingleElement("level[1]/variables");
			// Imported variables keep their data type and length. A variable based on an attribute
			// records that attribute in basedOn.
			Assert.Equal("Date", (string)variables.SelectSingleElement("variable[@name='DateTo'][@length]").Attributes["dataType"]);
			Assert.Equal("Int", (string)variables.SelectSingleElement("variable[@name='Count']").Attributes["dataType"]);
			Assert.Equal("Attribute:CustomerName", variables.ToXml(new System.Xml.XmlDocument()).SelectSingleNode("variable[@name='CustomerName']/@basedOn").Value);
			Host.Run(model, Program.Editor, Pattern, "AskDates", "level[1]/variables", "Sort Variables");
			Assert.Equal(new[] { "Count", "CustomerId", "CustomerName", "DateFrom", "DateTo" }, variables.Children.Select(v => (string)v.Attributes["name"]).Distinct());
		}

		[Fact]
		public void OpenCommandsOpenThePromptObjectAndItsInstance()
		{
			var model = Load();
			Assert.Contains("opened WebPanel PuPickCustomer", Host.Run(model, Program.Editor, Pattern, "AskDates", "level[1]/variables/variable[3]/prompt", "Open Object"));
			Assert.Contains("opened PatternInstance AskDates", Host.Run(model, Program.Editor, Pattern, "AskDates", "level[1]/variables/variable[3]/prompt", "Open Instance"));
		}

		[Fact]
		public void NewReferencesTakeTheElementPickedInTheSelector()
		{
			var model = Load();
			Assert.Contains("<variableReference name=\"DateTo\" />", Host.Run(model, Program.Editor, Pattern, "AskDates", "level[1]/layouts/layout[1]", "add:variableReference", "DateTo"));
			// With nothing picked, the new reference has no name.
			Assert.Contains("<variableReference />", Host.Run(model, Program.Editor, Pattern, "AskDates", "level[1]/layouts/layout[1]", "add:variableReference"));
			Assert.Contains("<actionReference name=\"Report\" />", Host.Run(model, Program.Editor, Pattern, "AskDates", "level[1]/layouts/layout[1]", "add:actionReference", "Report"));
		}

		[Fact]
		public void ShowCaptionsLevelsLayoutsAndActions()
		{
			var output = Host.Run(Load(), Program.Show, Pattern, "AskDates");
			// A level's caption adds each platform it generates for.
			Assert.Contains("  Level (AskDates) (Web) (Smart Device)\n", output.Replace("\r", ""));
			Assert.Contains("  Level (PickCustomer) (Web)\n", output.Replace("\r", ""));
			Assert.Contains("Web Layout [icon]", output);
			Assert.Contains("Action: Report (Call ShowReport)", output);
		}
	}
}
