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
using SyriVia.Patterns.PXSynchronization;
using SyriVia.Patterns.PXSynchronization.Helpers;
using SyriVia.Patterns.PXTools.Helper;
using SyriVia.Patterns.PXTools.License;
using Xunit;

namespace PXTools.Tests
{
	public class PXSynchronizationTests
	{
		const string Pattern = "PXSynchronization";

		static KBModel Applied()
		{
			var model = Host.Load("Data/PXSynchronization/KB.xml");
			foreach (var transaction in new[] { "Customer", "Note", "Region", "Country" }) Host.Run(model, Program.Apply, Pattern, transaction);
			return model;
		}

		static XmlDocument Instance(KBModel model, string name) => Program.Instance(model, Pattern, name).PatternPart.ToXmlDocument();

		[Fact]
		public void ApplyMakesTheDefaultInstanceOfATransaction()
		{
			var doc = Instance(Applied(), "Customer");
			var root = doc.DocumentElement;
			Assert.Equal("Main", root.GetAttribute("hierarchy"));
			Assert.Equal("Customer", root.GetAttribute("attributesPrefix"));
			Assert.Equal("CustomerName", root.SelectSingleNode("recordDescription/@value").Value);
			Assert.Equal(new[] { "Attribute:CustomerName", "Attribute:CountryId", "Attribute:BillingCountryId" }, root.SelectNodes("attributes/attribute/@nameReference").Cast<XmlNode>().Select(n => n.Value));
			Assert.Equal("Attribute:CustomerId", root.SelectSingleNode("tableKeys/entityKeys/attribute/@nameReference").Value);
			Assert.NotNull(root.SelectSingleNode("subordinatedEntities/entity[@tableReference='Table:CustomerAddress']/keys/attribute[@nameReference='Attribute:AddressId']"));
			// A foreign key through a subtype group is an entity of its own, though it points to the same table.
			Assert.Equal(new[] { "Attribute:CountryId", "Attribute:BillingCountryId" }, root.SelectNodes("foreignEntities/entity[@tableReference='Table:Country']/keys").Cast<XmlNode>().Select(k => string.Join(",", k.SelectNodes("attribute/@nameReference").Cast<XmlNode>().Select(n => n.Value))));
			Assert.NotNull(root.SelectSingleNode("export/iterationProcedures/iterationProcedure"));
		}

		[Fact]
		public void ApplyRulesForHierarchyGlobalKeysAndOtherObjects()
		{
			var model = Applied();
			var note = Instance(model, "Note").DocumentElement;
			Assert.Equal("Subordinated", note.GetAttribute("hierarchy"));
			Assert.Equal("Attribute:CustomerId", note.SelectSingleNode("tableKeys/parentKeys/attribute/@nameReference").Value);
			Assert.Equal("Attribute:NoteId", note.SelectSingleNode("tableKeys/entityKeys/attribute/@nameReference").Value);
			Assert.Null(note.SelectSingleNode("foreignEntities/entity"));
			Assert.Equal("False", note.SelectSingleNode("export/iterationProcedures/iterationProcedure/@dateRangeFilter").Value);
			var region = Instance(model, "Region").DocumentElement;
			Assert.Equal("Attribute:CountryId", region.SelectSingleNode("tableKeys/globalKeys/attribute/@nameReference").Value);
			Assert.Null(region.SelectSingleNode("tableKeys/parentKeys"));
			var country = Instance(model, "Country").DocumentElement;
			Assert.Equal("Main", country.GetAttribute("hierarchy"));
			Assert.Equal("Attribute:CountryId", country.SelectSingleNode("tableKeys/globalKeys/attribute/@nameReference").Value);
			var ex = Assert.Throws<PatternException>(() => Host.Run(model, Program.Apply, Pattern, "Home"));
			Assert.Equal(SyriVia.Patterns.PXSynchronization.Resources.Messages.ParentMustBeTransaction, ex.Message);
		}

		[Fact]
		public void BuildEndsInTheLicenceRefusal()
		{
			var model = Applied();
			Assert.Throws<PXToolsLicenseException>(() => Host.Run(model, Program.Build, Pattern, "Customer"));
		}

		[Fact]
		public void BuildMakesTheParentTransactionABusinessComponentWithTheGeneratedRules()
		{
			var model = Applied();
			var instance = Program.Instance(model, Pattern, "Customer");
			var transaction = (Transaction)instance.KBObject;
			SynchronizationTransactionUpdater.Apply(instance, new PXSynchronizationInstance(instance), transaction);
			SynchronizationTransactionUpdater.Apply(instance, new PXSynchronizationInstance(instance), transaction);
			Assert.True(transaction.GetPropertyValue<bool>("idISBUSINESSCOMPONENT"));
			var rules = transaction.Rules.Source;
			Assert.StartsWith("error('Name is required') if CustomerName.IsEmpty();", rules);
			Assert.Single(rules.Split(new[] { "Generated code start by PXSynchronization" }, StringSplitOptions.None).Skip(1));
			Assert.Contains("[Web]", rules);
			Assert.Contains("&SynchronizationRecordDescription = CustomerName.ToString();", rules);
			Assert.Contains("CustomerUpdDT = ServerNow() on BeforeInsert, BeforeUpdate;", rules);
			Assert.Contains("CustomerUpdNode = &SynchronizationRemoteNodeId if not &SynchronizationRemoteNodeId.IsEmpty() on BeforeInsert, BeforeUpdate;", rules);
			Assert.Contains("CustomerUpdNode = GetNodeId() if &SynchronizationRemoteNodeId.IsEmpty() on BeforeInsert, BeforeUpdate;", rules);
			Assert.Equal("MaxStr", transaction.Variables.GetVariable("SynchronizationRecordDescription").DomainBasedOn.Name);
			Assert.Equal("SynchronizationNodeId", transaction.Variables.GetVariable("SynchronizationRemoteNodeId").AttributeBasedOn.Name);
			// No record description and neither updated-by column: the template writes no rule.
			var note = Program.Instance(model, Pattern, "Note");
			var bare = new PXSynchronizationInstance(note) { SupportUpdatedDateTime = "False", SupportUpdatedNodeId = "False" };
			bare.RecordDescription.Value = "";
			SynchronizationTransactionUpdater.Apply(note, bare, (Transaction)note.KBObject);
			Assert.True(note.KBObject.GetPropertyValue<bool>("idISBUSINESSCOMPONENT"));
		}

		[Fact]
		public void BuildNamesTheGeneratedObjectsFromTheSettingsPrefixes()
		{
			var model = Applied();
			PXSynchronizationSettings.Load(model);
			var definition = PXSynchronizationPattern.Definition;
			var names = definition.Objects.Select(o => Global.PanelName("", "Customer", GlobalSZ.ObjectType(new InstanceObject(null, o, null))));
			Assert.Equal(new[] { "ExpCustomerIteration", "SynchronizationCustomerSDT", "ExpCustomerRecord", "ImpCustomerRecords", "DelCustomerRecord", "AddCustomerDeletedRecord", "ReturnCustomerPositionAttribute" }, names);
		}

		[Fact]
		public void BuildTurnsCommitOnExitOffForTheImportProcedures()
		{
			var model = Applied();
			var instance = Program.Instance(model, Pattern, "Customer");
			var objects = new InstanceObjects();
			foreach (var o in instance.Definition.Objects)
				objects.Add(new InstanceObject(instance, o, instance.PatternPart.RootElement) { GeneratedObject = o.ObjectType == "SDT" ? (KBObject)new SDT(model) : new Procedure(model) });
			new PXSynchronizationBuildProcess().BeforeSaveObjects(instance, objects);
			Assert.Equal(new[] { "ImportRecords", "DeleteRecord", "AddDeletedRecord" }, objects.Where(io => io.GeneratedObject.GetPropertyValue<string>("CommitOnExit") == "No").Select(io => io.Object.Name));
		}

		[Fact]
		public void UpgradeCarriesTheOldCodeIntoItsDataAndRenamesSubrutine()
		{
			var file = Path.Combine(Path.GetTempPath(), "PXSynchronizationOldInstance.xml");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data/PXSynchronization/OldInstance.xml"), file, true);
			var model = Host.Load("Data/PXSynchronization/KB.xml");
			Assert.StartsWith("upgraded", Host.Run(model, Program.Upgrade, Pattern, "instance", file));
			var upgraded = new PatternInstance(model, PXSynchronizationPattern.Definition);
			upgraded.PatternPart.LoadXml(new XmlDocument { InnerXml = File.ReadAllText(file) });
			var code = new PXSynchronizationInstance(upgraded).Export.IterationProcedures[0].Codes[0];
			Assert.Equal("Subroutine", code.Type);
			Assert.Equal("&Count = 0", code.Data);
		}
	}
}
