// Stand-in for the host IDE's API: the dialog that picks attributes or variables. There is no IDE window: it takes its answer
// from the host's command line (a comma list of names).
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Architecture.UI.Framework.Services;
using Artech.Genexus.Common.Objects;

namespace Artech.Genexus.Common.Services
{
	public enum TypedObjectKind { Attribute }

	public partial class AttributeVariableDialogInfo
	{
		public TypedObjectKind Filter { get; set; }
		public bool MultiSelection { get; set; }
	}

	public partial class SelectAttributeVariableService
	{
		/// <summary>The attributes named by the next answer, in its order; null (cancelled) with no answer left.</summary>
		public IList<object> SelectAttributeVariable(AttributeVariableDialogInfo info)
		{
			var answers = UIServices.SelectObjectDialog.Answers;
			if (answers.Count == 0 || UIServices.KB.CurrentModel == null) return null;
			var names = answers.Dequeue().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim());
			if (!info.MultiSelection) names = names.Take(1);
			return names.Select(n => (object)Objects.Attribute.Get(UIServices.KB.CurrentModel, n)).Where(a => a != null).ToList();
		}
	}

	public static partial class GenexusUIServices
	{
		public static SelectAttributeVariableService SelectAttributeVariable { get; } = new SelectAttributeVariableService();
	}
}
