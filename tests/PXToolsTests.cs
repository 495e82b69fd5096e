using System;
using System.Linq;
using System.Reflection;
using System.Xml;
using Artech.Genexus.Common.Objects;
using PXToolsHost;
using SyriVia.Patterns.PXTools.Helper;
using SyriVia.Patterns.PXWorkWith;
using SyriVia.Patterns.PXWorkWith.Helpers;
using Xunit;

namespace PXTools.Tests
{
	/// <summary>The shared library 007 as the patterns use it, on the Work With instance of Invoice.</summary>
	public class PXToolsTests
	{
		static PXWorkWithInstance Invoice()
		{
			var model = Host.Load("Data/PXWorkWith/KB.xml");
			Host.Run(model, Program.Apply, "PXWorkWith", "Invoice");
			var ww = PXWorkWithInstance.FastLoad(Program.Instance(model, "PXWorkWith", "Invoice"));
			GlobalConfigGeneral.FromXml(ww.Settings.ToXmlDocument());
			return ww;
		}

		static XmlNode Xml(string xml) { var doc = new XmlDocument(); doc.LoadXml(xml); return doc.DocumentElement; }

		/// <summary>The transaction update's variables step: a grid prompt with conditional calls has one button a call.</summary>
		[Fact]
		public void UpdateTransactionDefinesTheButtonOfEachConditionalCallOfAGridPrompt()
		{
			var ww = Invoice();
			var trn = (Transaction)ww.PatternInstace.KBObject;
			var node = ww.PatternInstace.PatternPart.ToXmlDocument().SelectSingleNode("instance/transaction");
			var layout = node.SelectSingleNode("layouts/layout[@platform='Web']");
			layout.AppendChild(node.OwnerDocument.ImportNode(Xml("<grid><columnAttributes><attribute name='InvoiceLineQty'><prompt callType='Rule on Control'><conditionalCalls>"
				+ "<conditionalCall gxObject='PromptA' /><conditionalCall gxObject='PromptB' /></conditionalCalls></prompt></attribute></columnAttributes></grid>"), true));
			var dkt = new DktTransactionParameters(ww, trn, node);
			try { typeof(WorkWithTransactionUpdater).GetMethod("UpdateFormVariables", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { node, trn, dkt, ww.Settings }); }
			catch (TargetInvocationException ex) { throw ex.InnerException; }
			Assert.Equal(new[] { "bInvoiceLineQty1", "bInvoiceLineQty2" }, trn.Variables.Variables.Select(v => v.Name).Where(n => n.StartsWith("bInvoiceLineQty")));
		}

		/// <summary>A multi-row action whose link comes from a conditional call is turned into a link to its flow controller.</summary>
		[Fact]
		public void AMultiRowActionWithoutCallTypeBecomesALinkToItsFlowController()
		{
			var ww = Invoice();
			var selection = Xml("<level generateWeb='True'><selection><actions><action name='Approve' multiRowSelection='True' saveRows='Execute on Each Line'>"
				+ "<actionConditionalCalls><actionConditionalCall callType='Link' /></actionConditionalCalls></action></actions></selection></level>").FirstChild;
			Assert.True(XmlFix.ActionsMultirowToFlowController(selection, "Invoice", ww.Model));
			var action = selection.SelectSingleNode("actions/action");
			Assert.Equal("Link", action.Attributes["callType"].Value);
			Assert.Equal("Self", action.Attributes["target"].Value);
		}

		/// <summary>A multi-row event run on each line of a force-loaded grid, with no selectRows value, opens no If and so closes none.</summary>
		[Fact]
		public void AMultiRowEventOnEachLineWithoutSelectRowsClosesNoIf()
		{
			var node = Xml("<action name='Approve' multiRowSelection='True' saveRows='Execute on Each Line' />");
			var code = ActionEvent.CreateAction(node, null, "Grid", Invoice().Model, Global.Platform.Web).MultiRowEvent("&A = 1", true);
			Assert.Contains("For &GridRow in &GridRows", code);
			Assert.DoesNotContain("EndIf", code);
		}

		/// <summary>An input skipped by the form state (a date-time) takes no place among the saved values.</summary>
		[Fact]
		public void FormStateRestoresEachInputFromThePlaceItWasSavedAt()
		{
			var ww = Invoice();
			var node = Xml("<selection><variable name='Since' dataType='DateTime' /><variable name='Name' dataType='Character' /></selection>");
			var restore = new FormState(node, node.SelectNodes("variable"), new ParameterList(node), false, ww.Model).RestoreCode();
			Assert.Contains("&Name.FromString(&FormState.InputValues.Item(1).Value)", restore);
		}

		/// <summary>Updating an event again replaces its generated block and keeps the user's code.</summary>
		[Fact]
		public void UpdatingAnEventTwiceKeepsOneGeneratedBlock()
		{
			string Lines(params string[] lines) => string.Join(Environment.NewLine, lines);
			var parser = new BasicParser(Lines("Event Start", "\tmsg('user code')", "EndEvent"));
			var parameters = new UpdateObjectParameters("/* start */", "/* end */", UpdateObject.CodePosition.AtTheEnd);
			UpdateObject.UpdateEventCode(parser, new[] { "Start" }, "&A = 1", parameters);
			UpdateObject.UpdateEventCode(parser, new[] { "Start" }, "&A = 2", parameters);
			Assert.Equal(Lines("Event Start", "\tmsg('user code')", "\t/* start */", "\t&A = 2", "\t/* end */", "EndEvent"), parser.Text);
		}
	}
}
