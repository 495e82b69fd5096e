// Stand-in for the host IDE's API: the IDE's user-interface services. There is no IDE window: an opened object is
// reported, and a dialog that picks something takes its answer from the host's command line.
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Objects;

namespace Artech.Architecture.UI.Framework.Services
{
	public enum OpenDocumentOptions { CurrentVersion }

	public partial class SelectObjectOptions
	{
		public List<KBObjectDescriptor> ObjectTypes { get; } = new List<KBObjectDescriptor>();
		public bool MultipleSelection { get; set; }
	}

	public partial class KBService
	{
		public KBModel CurrentModel { get; set; }
		public KBEnvironment WorkingEnvironment => CurrentModel == null ? null : new KBEnvironment(CurrentModel);
	}

	public partial class ObjectsService
	{
		/// <summary>Objects opened, in order; the host shows them.</summary>
		public List<KBObject> Opened { get; } = new List<KBObject>();
		public void Open(KBObject obj, OpenDocumentOptions options) => Opened.Add(obj);
	}

	public partial class SelectObjectDialogService
	{
		/// <summary>Names the host was given as answers, taken in order.</summary>
		public Queue<string> Answers { get; } = new Queue<string>();

		public KBObject SelectObject(SelectObjectOptions options)
		{
			if (Answers.Count == 0 || UIServices.KB.CurrentModel == null) return null;
			var name = Answers.Dequeue();
			return UIServices.KB.CurrentModel.Objects.GetAll().FirstOrDefault(o =>
				string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase) &&
				(options.ObjectTypes.Count == 0 || options.ObjectTypes.Any(t => t != null && t.Id == o.Type)));
		}
	}

	public static partial class UIServices
	{
		public static KBService KB { get; } = new KBService();
		public static ObjectsService Objects { get; } = new ObjectsService();
		public static SelectObjectDialogService SelectObjectDialog { get; } = new SelectObjectDialogService();
		public static ToolWindowsService ToolWindows { get; } = new ToolWindowsService();
	}
}
