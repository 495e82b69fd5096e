// Stand-in for the host IDE's API: the variables an object's web form shows.
using System.Collections.Generic;
using System.Linq;
using Artech.Genexus.Common;

namespace Artech.Genexus.Common.Parts
{
	public partial class WebFormPart
	{
		/// <summary>The object's variables whose control ("&amp;Name") stands in the form's text.</summary>
		public IEnumerable<Variable> Variables =>
			(KBObject?.Parts.Get<VariablesPart>()?.Variables ?? new List<Variable>())
				.Where(v => EditableContent.IndexOf("\"&" + v.Name + "\"", System.StringComparison.OrdinalIgnoreCase) >= 0).ToList();
	}
}
