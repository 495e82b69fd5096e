using System;
using System.IO;
using System.Linq;
using System.Xml;
using Artech.Genexus.Common.Objects;
using PXToolsHost;
using Xunit;

namespace PXTools.Tests
{
	public partial class PXWorkWithTests
	{
		/// <summary>
		/// Each call loads a fresh model, so tests never share an applied instance.
		/// </summary>
		static XmlDocument Apply(string transaction)
		{
			var model = Host.Load("Data/PXWorkWith/KB.xml");
			Host.Run(model, Program.Apply, "PXWorkWith", transaction);
			return Program.Instance(model, "PXWorkWith", transaction).PatternPart.ToXmlDocument();
		}

		[Fact]
		public void ApplyCreatesTheWorkWithOfATransactionWithTwoLevels()
		{
			var doc = Apply("Invoice");
			Assert.NotNull(doc.SelectSingleNode("/instance/transaction[@nameReference='Transaction:Invoice']/parameters/parameter[@name='InvoiceId']"));
			var level = doc.SelectSingleNode("/instance/level[@name='Invoice']");
			Assert.Equal("Work With Invoices", level.SelectSingleNode("selection/@description").Value);
			Assert.NotNull(level.SelectSingleNode("selection/orders/order/orderAttribute[@nameReference='Attribute:InvoiceDate']"));
			// The date filter uses ">=", while the CustomerName filter in the editor tests uses
			// "like".
			Assert.Equal("InvoiceDate >= &InvoiceDate when not &InvoiceDate.IsEmpty()", level.SelectSingleNode("selection/filter/conditions/condition/@value").Value);
			Assert.NotNull(level.SelectSingleNode("view/sections/section[@code='General'][@type='Tabular']/actions/action[@name='Update']"));
			Assert.NotNull(level.SelectSingleNode("view/sections/section[@code='InvoiceLine'][@type='Grid']//attribute[@nameReference='Attribute:InvoiceLineQty']"));
			Assert.NotNull(level.SelectSingleNode("prompt/inOutParameters/inOutParameter[@name='InvoiceId'][@type='Out']"));
		}

		[Fact]
		public void ApplyAddsATabForEachSubordinatedTransaction()
		{
			var doc = Apply("Customer");
			var tab = doc.SelectSingleNode("/instance/level[@name='Customer']/view/sections/section[@code='Invoice'][@type='Grid']");
			Assert.NotNull(tab);
			Assert.Equal("Transaction:Invoice", tab.SelectSingleNode("transaction/@nameReference").Value);
			Assert.Null(tab.SelectSingleNode(".//attribute[@nameReference='Attribute:CustomerId']"));
		}

		[Fact]
		public void ImportConvertsAnOldInstanceFileAndDropsTheOldController()
		{
			var model = Host.Load("Data/PXWorkWith/KB.xml");
			var output = Host.Run(model, Program.Import, "PXWorkWith", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data/PXWorkWith/OldInvoice.PXWorkWith.xml"));
			Assert.Contains("imported Invoice on Invoice", output);
			// The import removes the old controller web panel from the model.
			Assert.DoesNotContain(WebPanel.GetAll(model), w => w.Name == "ControllerInvoice");
			var doc = Program.Instance(model, "PXWorkWith", "Invoice").PatternPart.ToXmlDocument();
			// Imported references are kept in "name" with a type prefix, while Apply writes
			// "nameReference".
			Assert.Equal("Transaction:Invoice", doc.SelectSingleNode("/instance/transaction/@name").Value);
			Assert.Null(doc.SelectSingleNode("/instance/transaction/@masterPage"));
			Assert.Equal("Attribute:InvoiceDate", doc.SelectSingleNode("//order/orderAttribute/@name").Value);
			// Descriptions from the old file are not carried over to the attributes.
			Assert.Null(doc.SelectSingleNode("//attribute[@name='Attribute:InvoiceDate']/@description"));
		}

		[Fact]
		public void ImportNamesAStandaloneInstanceAfterItsFileChosenByFullPath()
		{
			var model = Host.Load("Data/PXWorkWith/KB.xml");
			var output = Host.Run(model, Program.Import, "PXWorkWith", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data/PXWorkWith/Orders.PXWorkWith.xml"));
			// The newline right after the name shows that nothing follows it, unlike the " on
			// Invoice" of a transaction instance. The name puts the pattern name before the file's
			// first segment, so "Orders.PXWorkWith.xml" gives "PXWorkWithOrders".
			Assert.Contains("imported PXWorkWithOrders" + Environment.NewLine, output);
		}

		[Fact]
		public void ImportConvertsAK2BWorkWithFile()
		{
			var model = Host.Load("Data/PXWorkWith/KB.xml");
			var output = Host.Run(model, Program.Import, "PXWorkWith", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data/PXWorkWith/Invoice.K2BWorkWith"));
			Assert.Contains("Importing K2B WorkWith Instance...", output);
			var doc = Program.Instance(model, "PXWorkWith", "Invoice").PatternPart.ToXmlDocument();
			Assert.Equal("Do not update", doc.SelectSingleNode("/instance/@updateTransaction").Value);
			Assert.Equal("10", doc.SelectSingleNode("//selection/@showPagingStatus").Value);
			Assert.Equal("Go to Transaction with Display Mode", doc.SelectSingleNode("//selection/modes/@displayBehaviour").Value);
			Assert.Equal(2, doc.SelectNodes("//selection/grid/columnAttributes/attribute").Count);
			Assert.Equal("&Status = 'A'", doc.SelectSingleNode("//selection/filter//variable[@name='Status']/@isValid").Value);
			Assert.Equal("Self", doc.SelectSingleNode("//selection/actions/action[@name='Approve']/@target").Value);
		}
	}
}
