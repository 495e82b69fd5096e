// Stand-in for the host IDE's API: the source parts of an object (rules, events, procedure source, web form) and its documentation part.
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Architecture.Common.Objects;

namespace Artech.Genexus.Common.Parts
{
	public abstract partial class SourcePart : KBObjectPart
	{
		public string Source { get; set; } = "";
		public SourceContent Content => new SourceContent { Content = Source };
	}

	public partial class SourceContent { public string Content { get; set; } }

	[System.Runtime.InteropServices.Guid("a4a0a1f0-0ab7-4a4d-9b21-9a4f2a0c5e10")]
	public partial class ConditionsPart : SourcePart { }

	[System.Runtime.InteropServices.Guid("9b0a32a3-de6d-4be1-a4dd-1b85d3741534")]
	public partial class RulesPart : SourcePart { }

	[System.Runtime.InteropServices.Guid("c44bd5ff-f918-415b-98e6-aca44fed84fa")]
	public partial class EventsPart : SourcePart { }

	[System.Runtime.InteropServices.Guid("528d1c06-a9c2-420d-bd35-21dca83f12ff")]
	public partial class ProcedurePart : SourcePart { }

	/// <summary>The web form, kept as its HTML-like text.</summary>
	[System.Runtime.InteropServices.Guid("d24a58ad-57ba-41b7-9e6e-eaca3543c778")]
	public partial class WebFormPart : KBObjectPart
	{
		public string EditableContent { get; set; } = "";

		/// <summary>Whether the form is still the default one the transaction was given.</summary>
		public bool IsDefault { get; set; }

		/// <summary>Makes the edited content the stored form; the stand-in keeps both in one place, so it only marks the form as edited.</summary>
		public void EditableToStored() { IsDefault = false; }

		/// <summary>The object's variables whose control ("&amp;Name") stands in the form's text.</summary>
		public IEnumerable<Variable> Variables =>
			(KBObject?.Parts.Get<VariablesPart>()?.Variables ?? new List<Variable>())
				.Where(v => EditableContent.IndexOf("\"&" + v.Name + "\"", StringComparison.OrdinalIgnoreCase) >= 0).ToList();
	}

	/// <summary>The documentation part an object type may be composed with.</summary>
	public partial class DocumentationPart : KBObjectPart
	{
		public DocumentationPart(KBObject obj) : base(obj) { }
	}
}
