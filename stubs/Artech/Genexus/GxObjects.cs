// Stand-in for the host IDE's API: the object types of the knowledge base (transactions, panels, procedures, ...).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Parts;

namespace Artech.Genexus.Common.Objects
{
	static class GxObjectLookup
	{
		public static T Get<T>(KBModel model, QualifiedName name) where T : KBObject =>
			name == null ? null : model.Objects.GetAll<T>().FirstOrDefault(o => o.QualifiedName.Equals(name) || (string.IsNullOrEmpty(name.ModuleName) && string.Equals(o.Name, name.ObjectName, StringComparison.OrdinalIgnoreCase)));
	}

	[Guid("1db606f2-af09-4cf9-a3b5-b481519d28f6")]
	public partial class Transaction : KBObject
	{
		public Transaction(KBModel model) : base(model)
		{
			Parts.Add(Structure = new StructurePart(this)); Parts.Add(Rules = new RulesPart()); Parts.Add(Events = new EventsPart());
			Parts.Add(Variables = new VariablesPart()); Parts.Add(WebForm = new WebFormPart());
		}
		public StructurePart Structure { get; }
		public RulesPart Rules { get; }
		public EventsPart Events { get; }
		public VariablesPart Variables { get; }
		public WebFormPart WebForm { get; }
		public static Transaction Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<Transaction>(model, name);
		public static IEnumerable<Transaction> GetAll(KBModel model) => model.Objects.GetAll<Transaction>();
		public static Transaction Create(KBModel model) => new Transaction(model);
	}

	[Guid("c9584656-94b6-4ccd-890f-332d11fc2c25")]
	public partial class WebPanel : KBObject
	{
		public WebPanel(KBModel model) : base(model)
		{
			Parts.Add(Rules = new RulesPart()); Parts.Add(Events = new EventsPart()); Parts.Add(Variables = new VariablesPart()); Parts.Add(WebForm = new WebFormPart());
			Parts.Add(Conditions = new ConditionsPart());
			SetPropertyValue("IsMain", false);
		}
		public ConditionsPart Conditions { get; }
		public RulesPart Rules { get; }
		public EventsPart Events { get; }
		public VariablesPart Variables { get; }
		public WebFormPart WebForm { get; }
		public override bool IsComponent => string.Equals(GetPropertyValue<string>("WEB_COMP"), "Yes", StringComparison.OrdinalIgnoreCase) || GetPropertyValue<bool>("WEB_COMP");
		public static WebPanel Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<WebPanel>(model, name);
		public static IEnumerable<WebPanel> GetAll(KBModel model) => model.Objects.GetAll<WebPanel>();
		public static WebPanel Create(KBModel model) => new WebPanel(model);
	}

	[Guid("d5d6bc8c-4c55-4b48-9a16-9ec7bd1bd31b")]
	public partial class WorkPanel : KBObject
	{
		public WorkPanel(KBModel model) : base(model) { Parts.Add(Rules = new RulesPart()); Parts.Add(Events = new EventsPart()); Parts.Add(Variables = new VariablesPart()); }
		public RulesPart Rules { get; }
		public EventsPart Events { get; }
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
		public Report(KBModel model) : base(model) { Parts.Add(Variables = new VariablesPart()); }
		public VariablesPart Variables { get; }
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
		public List<Artech.Common.Properties.Property> Properties { get; } = new List<Artech.Common.Properties.Property>();
		public static Theme Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<Theme>(model, name);
		public static Theme Get(KBModel model, string name) => GxObjectLookup.Get<Theme>(model, new QualifiedName(name));
		public static IEnumerable<Theme> GetAll(KBModel model) => model.Objects.GetAll<Theme>();
	}

	[Guid("9fb193d9-64a4-4d30-b129-ff7c76830f7e")]
	public partial class Image : KBObject
	{
		public Image(KBModel model) : base(model) { }
		public static Image Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<Image>(model, name);
		public static Image Get(KBModel model, string name) => GxObjectLookup.Get<Image>(model, new QualifiedName(name));
	}

	[Guid("c5f0ef88-9ef8-4218-bf76-915024b3c48f")]
	public partial class Table : KBObject
	{
		public Table(KBModel model) : base(model) { TableStructure = new TableStructure(this); }
		public TableStructure TableStructure { get; }
		public static Table Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<Table>(model, name);
		public static Table Get(KBModel model, string name) => GxObjectLookup.Get<Table>(model, new QualifiedName(name));
	}

	[Guid("00972a17-9975-449e-aab1-d26165d51393")]
	public partial class Domain : KBObject
	{
		public Domain(KBModel model) : base(model) { }
		public new eDBType Type { get => GetPropertyValue<eDBType>("Type"); set => SetPropertyValue("Type", value); }
		public bool IsEnumerated => GetPropertyValue<object>("IDEnumDefinedValues") != null;
		public static Domain Get(KBModel model, string name) => string.IsNullOrEmpty(name) ? null : GxObjectLookup.Get<Domain>(model, new QualifiedName(name));
		public static Domain Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<Domain>(model, name);
		public static Domain Create(KBModel model) => new Domain(model);
	}

	[Guid("adbb33c9-0906-4971-833c-998de27e0676")]
	public partial class Attribute : KBObject
	{
		public Attribute(KBModel model) : base(model) { }
		public new eDBType Type { get => GetPropertyValue<eDBType>("Type"); set => SetPropertyValue("Type", value); }
		public Domain DomainBasedOn { get => Domain.Get(Model, GetPropertyValue<string>("Domain")); set => SetPropertyValue("Domain", value?.Name); }
		public Attribute SuperType { get; set; }
		public bool ReadOnly { get; set; }
		public static Attribute Get(KBModel model, string name) => GxObjectLookup.Get<Attribute>(model, new QualifiedName(name));
		public static Attribute Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<Attribute>(model, name);
		public static IEnumerable<Attribute> GetAll(KBModel model) => model.Objects.GetAll<Attribute>();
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
		public static ExternalObject Get(KBModel model, QualifiedName name) => GxObjectLookup.Get<ExternalObject>(model, name);
	}
}
