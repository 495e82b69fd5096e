// Stand-in for the host IDE's API: attribute titles and formula, a transaction attribute's id and redundancy, a level's parent.
using System.Linq;
using Artech.Architecture.Common.Objects;

namespace Artech.Genexus.Common.Objects
{
	public partial class Attribute
	{
		public static Attribute Get(KBModel model, int id) => model.Objects.GetAll<Attribute>().FirstOrDefault(a => a.Id == id);
		public string Title { get => Text("Title") ?? Description; set => SetPropertyValue("Title", value); }
		public string ColumnTitle => Text("ColumnTitle") ?? Title;
		public string ContextualTitleProperty => Text("ContextualTitle") ?? Title;
		/// <summary>The formula's text; null for a stored attribute.</summary>
		public string Formula => Text("Formula");
		public string GetPropertyValueString(string name) => GetPropertyValue(name)?.ToString() ?? "";
		string Text(string name) => string.IsNullOrEmpty(GetPropertyValue(name)?.ToString()) ? null : GetPropertyValue(name).ToString();
	}

	public partial class TransactionLevel
	{
		public TransactionLevel Parent => ParentLevel;
	}
}

namespace Artech.Genexus.Common.Parts
{
	public partial class TransactionAttribute
	{
		public int Id => Attribute.Id;
		/// <summary>An inferred attribute that is also stored in the level's table.</summary>
		public bool IsRedundant { get; set; }
	}
}
