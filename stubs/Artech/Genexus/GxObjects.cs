// Stand-in for the host IDE's API: the object types of the knowledge base (transactions, panels, procedures, ...), with the
// attributes' titles, formula, class and subtype group, a table's subordinated tables and transactions, and a theme's
// properties and classes. A web panel and a transaction are generated (GenerateObject) unless their KB says otherwise.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Parts;

namespace Artech.Genexus.Common
{
	/// <summary>What kind of attribute it is: a plain one, or an item or attribute of a collection.</summary>
	public enum AttributeClass { Normal, CollectionItem, CollectionAttribute }
}

namespace Artech.Genexus.Common.Objects
{
	static class GxObjectLookup
	{
		public static T Get<T>(KBModel model, QualifiedName name) where T : KBObject =>
			name == null ? null : model.Objects.GetAll<T>().FirstOrDefault(name.Names);
	}

	[Guid("1db606f2-af09-4cf9-a3b5-b481519d28f6")]
	public partial class Transaction : KBObject
	{
		public Transaction(KBModel model) : base(model)
		{
			Parts.Add(Structure = new StructurePart(this)); Parts.Add(Rules = new RulesPart()); Parts.Add(Events = new EventsPart());
			Parts.Add(Variables = new VariablesPart()); Parts.Add(WebForm = new WebFormPart());
			SetPropertyValue("GenerateObject", true);
		}
		public StructurePart Structure { get; }
		public RulesPart Rules { get; }
		public EventsPart Events { get; }
		public VariablesPart Variables { get; }
		public WebFormPart WebForm { get; }
		public static Transaction Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<Transaction>(model, name);
		public static IEnumerable<Transaction> GetAll(KBModel model) => model.Objects.GetAll<Transaction>();
	}

	[Guid("c9584656-94b6-4ccd-890f-332d11fc2c25")]
	public partial class WebPanel : KBObject
	{
		public WebPanel(KBModel model) : base(model)
		{
			Parts.Add(Rules = new RulesPart()); Parts.Add(Events = new EventsPart()); Parts.Add(Variables = new VariablesPart()); Parts.Add(WebForm = new WebFormPart());
			Parts.Add(Conditions = new ConditionsPart());
			SetPropertyValue("IsMain", false);
			SetPropertyValue("GenerateObject", true);
		}
		public ConditionsPart Conditions { get; }
		public RulesPart Rules { get; }
		public EventsPart Events { get; }
		public VariablesPart Variables { get; }
		public WebFormPart WebForm { get; }
		public override bool IsComponent => string.Equals(GetPropertyValue<string>("WEB_COMP"), "Yes", StringComparison.OrdinalIgnoreCase) || GetPropertyValue<bool>("WEB_COMP");
		public static WebPanel Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<WebPanel>(model, name);
		public static IEnumerable<WebPanel> GetAll(KBModel model) => model.Objects.GetAll<WebPanel>();
	}

	public partial class WebPanelReference : KBObjectReference
	{
		public WebPanelReference() { }
		public WebPanelReference(WebPanel panel) : base(panel) { }
	}

	[Guid("d5d6bc8c-4c55-4b48-9a16-9ec7bd1bd31b")]
	public partial class WorkPanel : KBObject
	{
		public WorkPanel(KBModel model) : base(model) { Parts.Add(new RulesPart()); Parts.Add(new EventsPart()); Parts.Add(Variables = new VariablesPart()); }
		public VariablesPart Variables { get; }
		public static WorkPanel Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<WorkPanel>(model, name);
	}

	[Guid("84a12160-f59b-4ad7-a683-ea4481ac23e9")]
	public partial class Procedure : KBObject
	{
		public Procedure(KBModel model) : base(model) { Parts.Add(ProcedurePart = new ProcedurePart()); Parts.Add(Rules = new RulesPart()); Parts.Add(Variables = new VariablesPart()); }
		public ProcedurePart ProcedurePart { get; }
		public RulesPart Rules { get; }
		public VariablesPart Variables { get; }
		public static Procedure Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<Procedure>(model, name);
		public static IEnumerable<Procedure> GetAll(KBModel model) => model.Objects.GetAll<Procedure>();
		public static Procedure Create(KBModel model) => new Procedure(model);
	}

	[Guid("c88fffcd-b6f8-0000-8fec-00b5497e2117")]
	public partial class Report : KBObject
	{
		public Report(KBModel model) : base(model) { Parts.Add(new VariablesPart()); }
		public static Report Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<Report>(model, name);
	}

	[Guid("2a9e9aba-d2de-4801-ae7f-5e3819222daf")]
	public partial class DataProvider : KBObject
	{
		public DataProvider(KBModel model) : base(model) { }
		public static DataProvider Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<DataProvider>(model, name);
	}

	[Guid("2ee5e2d6-5ae2-4c5b-9a2f-0c6e5d1d8a51")]
	public partial class DataSelector : KBObject
	{
		public DataSelector(KBModel model) : base(model) { }
		public static DataSelector Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<DataSelector>(model, name);
	}

	[Guid("c163e562-42c6-4158-ad83-5b21a14cf30e")]
	public partial class DataView : KBObject
	{
		public DataView(KBModel model) : base(model) { }
		public static DataView Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<DataView>(model, name);
	}

	[Guid("4c28a0a9-3fa7-4b4c-a4b3-0f3b7c3d3e4f")]
	public partial class Diagram : KBObject
	{
		public Diagram(KBModel model) : base(model) { }
		public static Diagram Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<Diagram>(model, name);
	}

	[Guid("c804fdbe-7c4e-4d9b-8e2c-5a1d6a4a5a8e")]
	public partial class Theme : KBObject
	{
		public Theme(KBModel model) : base(model) { }
		/// <summary>The theme's properties (ThemeType among them) as name and value.</summary>
		public IEnumerable<Artech.Common.Properties.Property> Properties =>
			PropertyNames.Select(n => new Artech.Common.Properties.Property { Name = n, Value = GetPropertyValue(n) }).ToList();
		/// <summary>Each class of the theme with its base class ("" for none), from its "Classes" property: "Name:BaseClass" entries separated by ';' (a class without a base class is written alone).</summary>
		public IDictionary<string, string> Classes =>
			(GetPropertyValue<string>("Classes") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(c => c.Split(':')).ToDictionary(c => c[0].Trim(), c => c.Length > 1 ? c[1].Trim() : "");
		public static Theme Get(KBModel model, string name) => GxObjectLookup.Get<Theme>(model, new QualifiedName(name));
		public static IEnumerable<Theme> GetAll(KBModel model) => model.Objects.GetAll<Theme>();
	}

	[Guid("9fb193d9-64a4-4d30-b129-ff7c76830f7e")]
	public partial class Image : KBObject
	{
		public Image(KBModel model) : base(model) { }
		public static Image Get(KBModel model, string name) => GxObjectLookup.Get<Image>(model, new QualifiedName(name));
	}

	[Guid("c5f0ef88-9ef8-4218-bf76-915024b3c48f")]
	public partial class Table : KBObject
	{
		public Table(KBModel model) : base(model) { TableStructure = new TableStructure(); }
		public TableStructure TableStructure { get; }
		public static Table Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<Table>(model, name);
		public static Table Get(KBModel model, string name) => GxObjectLookup.Get<Table>(model, new QualifiedName(name));

		/// <summary>The other tables that hold all of this table's key among their attributes.</summary>
		public IList<TableRelation> SubordinatedTables
		{
			get
			{
				var key = TableStructure.PrimaryKey.Select(a => a.Attribute).ToList();
				if (key.Count == 0) return new TableRelation[0];
				return Model.Objects.GetAll<Table>()
					.Where(t => t != this && key.All(k => KeyMatch.Holds(t.TableStructure.Attributes.Select(a => a.Attribute), k)))
					.Select(t => new TableRelation(t)).ToList();
			}
		}

		/// <summary>The transactions with a level whose table is this one.</summary>
		public List<Transaction> AssociatedTransactions =>
			Model.Objects.GetAll<Transaction>().Where(t => t.Structure.Root != null && t.Structure.Root.WithSubLevels().Any(l => l.AssociatedTable == this)).ToList();
	}

	[Guid("00972a17-9975-449e-aab1-d26165d51393")]
	public partial class Domain : KBObject
	{
		public Domain(KBModel model) : base(model) { }
		public new eDBType Type { get => GetPropertyValue<eDBType>("Type"); set => SetPropertyValue("Type", value); }
		public bool IsEnumerated => GetPropertyValue<object>("IDEnumDefinedValues") != null;
		public static Domain Get(KBModel model, string name) => string.IsNullOrEmpty(name) ? null : GxObjectLookup.Get<Domain>(model, new QualifiedName(name));
		public static Domain Create(KBModel model) => new Domain(model);
	}

	[Guid("adbb33c9-0906-4971-833c-998de27e0676")]
	public partial class Attribute : KBObject
	{
		public Attribute(KBModel model) : base(model) { }
		public new eDBType Type { get => GetPropertyValue<eDBType>("Type"); set => SetPropertyValue("Type", value); }
		public Domain DomainBasedOn { get => Domain.Get(Model, GetPropertyValue<string>("Domain")); set => SetPropertyValue("Domain", value?.Name); }
		public Attribute SuperType { get; set; }
		/// <summary>The subtype group the attribute is declared in, as a subtype of its SuperType.</summary>
		public Group SubtypeGroup { get; set; }
		/// <summary>The class as the KB stores it (its name, or the value set).</summary>
		public AttributeClass Class { get => GetPropertyValue<AttributeClass>("Class"); set => SetPropertyValue("Class", value); }
		public string Title { get => Text("Title") ?? Description; set => SetPropertyValue("Title", value); }
		public string ColumnTitle => Text("ColumnTitle") ?? Title;
		public string ContextualTitleProperty => Text("ContextualTitle") ?? Title;
		/// <summary>The formula's text; null for a stored attribute.</summary>
		public string Formula => Text("Formula");
		public string GetPropertyValueString(string name) => GetPropertyValue(name)?.ToString() ?? "";
		string Text(string name) => string.IsNullOrEmpty(GetPropertyValue(name)?.ToString()) ? null : GetPropertyValue(name).ToString();
		public static Attribute Get(KBModel model, string name) => GxObjectLookup.Get<Attribute>(model, new QualifiedName(name));
		public static Attribute Get(KBModel model, int id) => model.Objects.GetAll<Attribute>().FirstOrDefault(a => a.Id == id);
	}

	[Guid("447527b5-9210-4523-898b-5dccb17be60a")]
	public partial class SDT : KBObject
	{
		public SDT(KBModel model) : base(model) { Parts.Add(SDTStructure = new Artech.Genexus.Common.Parts.SDT.SDTStructurePart()); }
		public Artech.Genexus.Common.Parts.SDT.SDTStructurePart SDTStructure { get; }
		public static SDT Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<SDT>(model, name);
		public static SDT Get(KBModel model, int id) => model.Objects.GetAll<SDT>().FirstOrDefault(o => o.Id == id);
		public static IEnumerable<SDT> GetAll(KBModel model) => model.Objects.GetAll<SDT>();
		public static SDT Create(KBModel model) => new SDT(model);
	}

	[Guid("9a5d9f2e-2f47-4d3e-9df8-2d3a0b8e1c11")]
	public partial class ExternalObject : KBObject
	{
		public ExternalObject(KBModel model) : base(model) { }
	}

	/// <summary>A group of subtypes.</summary>
	[Guid("7d1bf1e7-6b1b-4b1c-8f0b-5f3b1c8a9e21")]
	public partial class Group : KBObject
	{
		public Group(KBModel model) : base(model) { }
	}

	/// <summary>The Language object of the knowledge base.</summary>
	[Guid("3d1f3c6e-5b9e-4f0e-9a2c-6f2f7a1b8c41")]
	public partial class Language : KBObject
	{
		public Language(KBModel model) : base(model) { }
	}
}
