using System;
using System.IO;
using System.Linq;
using System.Xml;
using Artech.Architecture.Common.Objects;
using PXToolsHost;
using Xunit;

namespace PXTools.Tests
{
	/// <summary>The jobs of PXWorkWith's version adapters, editor helper, editor commands and custom type editors.</summary>
	public partial class PXWorkWithTests
	{
		static KBModel ApplyInvoice()
		{
			var model = Host.Load("Data/PXWorkWith/KB.xml");
			Host.Run(model, Program.Apply, "PXWorkWith", "Invoice");
			return model;
		}

		static XmlDocument InvoiceXml(KBModel model) => Program.Instance(model, "PXWorkWith", "Invoice").PatternPart.ToXmlDocument();

		/// <summary>A copy of a data file, as the upgrade writes the file it converts.</summary>
		static string CopyOf(string file)
		{
			// The upgrade rewrites the file it converts, so each test works on its own copy in the
			// temp folder. The "N" guid (32 hex digits, no hyphens) keeps copies apart, and the
			// data file's name follows it, as in "<guid>.Invoice.PXWorkWith.xml".
			var copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + file);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data/PXWorkWith", file), copy);
			return copy;
		}

		/// <summary>
		/// Splitting on both '\r' and '\n' and dropping empty entries turns "A\r\nB\r\n" into {
		/// "A", "B" }, whatever line ending the output uses.
		/// </summary>
		static string[] Lines(string output) => output.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

		[Fact]
		public void UpgradeConvertsAnOldInstanceAndOldSettings()
		{
			var model = Host.Load("Data/PXWorkWith/KB.xml");
			var instanceFile = CopyOf("Invoice.PXWorkWith.xml");
			Assert.Contains("upgraded", Host.Run(model, Program.Upgrade, "PXWorkWith", "instance", instanceFile));
			var doc = new XmlDocument();
			// The upgrade writes to disk, so the result is read back from the file and not from
			// the command output.
			doc.Load(instanceFile);
			var level = (XmlElement)doc.SelectSingleNode("/instance/level");
			Assert.Equal("True", level.GetAttribute("generateWeb"));
			Assert.Equal("False", level.GetAttribute("generateSD"));
			Assert.Equal("Subroutine", doc.SelectSingleNode("//action[@name='Recalc']/@callType").Value);
			Assert.Equal(new[] { "General", "Lines" }, level.SelectNodes("view/sections/section/@name").Cast<XmlNode>().Select(n => n.Value));
			Assert.NotNull(level.SelectSingleNode("selection/layouts/layout[@platform='Web']/attributes/attribute[@name='InvoiceDate']"));
			// A second upgrade of the converted file must find nothing left to do.
			Assert.StartsWith("unchanged", Host.Run(model, Program.Upgrade, "PXWorkWith", "instance", instanceFile));

			var settingsFile = CopyOf("PXWorkWithSettings.xml");
			Host.Run(model, Program.Upgrade, "PXWorkWith", "settings", settingsFile);
			doc.Load(settingsFile);
			Assert.Equal("First", doc.SelectSingleNode("/config/PagingButtons/First/Caption").InnerText);
			Assert.Equal("PXToolsGridRows", doc.SelectSingleNode("/config/PagingButtons/Rows/Image").InnerText);
			Assert.Equal(12, doc.SelectNodes("/config/Platforms/Platform").Count);
			Assert.Equal("iOS", doc.SelectSingleNode("/config/Platforms/Platform[Name='iPad']/OS").InnerText);
		}

		[Fact]
		public void ShowGivesTheEditorCaptionsAndNewReferencesArePicked()
		{
			var model = ApplyInvoice();
			var shown = Host.Run(model, Program.Show, "PXWorkWith", "Invoice");
			Assert.Contains("Level (Invoice) (Web)", shown);
			Assert.Contains("Web Layout [icon]", shown);
			Assert.Contains("modes (Insert, Update, Delete, Display, Export, Chart)", shown);
			Assert.Contains("Action: Update ()", shown);

			var picked = Host.Run(model, Program.Editor, "PXWorkWith", "Invoice", "level/view/sections/section/actions", "add:actionReference", "Delete");
			Assert.Contains("<actionReference name=\"Delete\" />", picked);
		}

		[Fact]
		public void EditorCommandsAddFilterAttributesAndSwitchThePlatform()
		{
			var model = ApplyInvoice();
			Host.Run(model, Program.Editor, "PXWorkWith", "Invoice", "level/selection/layouts/layout/filter/attributes", "Select Attributes", "CustomerName", "yes");
			var selection = InvoiceXml(model).SelectSingleNode("/instance/level/selection");
			Assert.NotNull(selection.SelectSingleNode("layouts/layout/filter/attributes/attribute[@name='Attribute:CustomerName'][@allValue='True']"));
			// The "&" is part of the condition text. XPath string literals take it as it is, with
			// no XML escaping.
			Assert.NotNull(selection.SelectSingleNode("filter/conditions/condition[@value='CustomerName like &CustomerName when not &CustomerName.IsEmpty()']"));
			// The variables element is added first so Import Variables has a node to act on.
			Host.Run(model, Program.Editor, "PXWorkWith", "Invoice", "level/selection", "add:variables");
			Assert.Contains("Import Variables...: Enabled", Host.Run(model, Program.Editor, "PXWorkWith", "Invoice", "level/selection/variables", "Import Variables"));

			// "." addresses the instance root, where the platform command applies.
			Host.Run(model, Program.Editor, "PXWorkWith", "Invoice", ".", "Convert to Smart Devices Platform");
			var doc = InvoiceXml(model);
			Assert.Equal("True", doc.SelectSingleNode("/instance/level/@generateSD").Value);
			Assert.Equal("False", doc.SelectSingleNode("/instance/level/@generateWeb").Value);
			Assert.All(doc.SelectNodes("//layout/@platform").Cast<XmlNode>(), p => Assert.Equal("Smart Device", p.Value));
		}

		[Fact]
		public void CustomTypeEditorsOfferTheValuesOfTheirElement()
		{
			var model = ApplyInvoice();
			// The tabs/tab/sectionReference chain is built so the editor has a sectionReference to
			// query. The expected names match the section codes General and InvoiceLine that Apply
			// creates.
			Program.Instance(model, "PXWorkWith", "Invoice").PatternPart.RootElement.SelectSingleElement("level/view/layouts/layout").Children.AddNewElement("tabs").Children.AddNewElement("tab").Children.AddNewElement("sectionReference");
			Assert.Equal(new[] { "General", "InvoiceLine" }, Lines(Host.Run(model, Program.Types, "PXWorkWith", "Invoice", "level/view/layouts/layout/tabs/tab/sectionReference", "name")));
			Assert.Equal(new[] { "Web" }, Lines(Host.Run(model, Program.Types, "PXWorkWith", "Invoice", "level/selection/layouts/layout", "platform")));
			var variable = Program.Instance(model, "PXWorkWith", "Invoice").PatternPart.RootElement.SelectSingleElement("level/selection").Children.AddNewElement("variables").Children.AddNewElement("variable");
			variable.Attributes["name"] = "Lines";
			// The variable is flagged as a collection so it shows up among the "collection"
			// values.
			variable.Attributes["collection"] = true;
			Assert.Equal(new[] { "Lines" }, Lines(Host.Run(model, Program.Types, "PXWorkWith", "Invoice", "level/selection", "collection")));

			// Upgraded 10.x settings leave out the OS and Size of the iPad and Smart Device platforms: they are "All".
			Host.Run(model, Program.Upgrade, "PXWorkWith", "settings", CopyOf("OldPlatformsSettings.xml"));
			Program.Instance(model, "PXWorkWith", "Invoice").PatternPart.RootElement.SelectSingleElement("level/selection/layouts").Children.AddNewElement("layout").Attributes["platform"] = "iPad";
			// XPath positions start at 1, so layout[2] is the iPad layout just added after the Web
			// one.
			Assert.Equal(new[] { "Attribute", "ReadonlyAttribute" }, Lines(Host.Run(model, Program.Types, "PXWorkWith", "Invoice", "level/selection/layouts/layout[2]", "attributeThemeClass")));
		}
	}
}
