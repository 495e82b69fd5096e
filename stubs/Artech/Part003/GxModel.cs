// Stand-in for the host IDE's API: the working environment of the KB (one model, design and target alike), its
// generator's target folder beside the KB file ("CSharpModel", the .NET generator's), and the model's data stores.
using System.Collections.Generic;
using System.IO;
using Artech.Architecture.Common.Objects;

namespace Artech.Architecture.Common.Objects
{
	public partial class KBEnvironment
	{
		public KBEnvironment(KBModel model) { DesignModel = TargetModel = model; }
		public KBModel DesignModel { get; }
		public KBModel TargetModel { get; }
		/// <summary>The environment is named after the KB file.</summary>
		public string Name => string.IsNullOrEmpty(TargetModel.KB.Location) ? TargetModel.KB.Name : Path.GetFileNameWithoutExtension(TargetModel.KB.Location);
	}
}

namespace Artech.Architecture.UI.Framework.Services
{
	public partial class KBService
	{
		public KBEnvironment WorkingEnvironment => CurrentModel == null ? null : new KBEnvironment(CurrentModel);
	}
}

namespace Artech.Genexus.Common
{
	/// <summary>A data store of the model, one KB object each.</summary>
	public partial class GxDataStore : KBObject
	{
		public GxDataStore(KBModel model) : base(model) { }
	}

	public partial class GxModel
	{
		public GxModel(KBModel model) { Model = model; }
		public KBModel Model { get; }
		public string TargetFullPath => Path.Combine(string.IsNullOrEmpty(Model.KB.Location) ? Directory.GetCurrentDirectory() : Path.GetDirectoryName(Model.KB.Location), "CSharpModel");
		public IEnumerable<GxDataStore> DataStores => Model.Objects.GetAll<GxDataStore>();
	}

	public partial class GxEnvironment
	{
		public GxEnvironment(KBModel model) { Model = model; }
		public KBModel Model { get; }
	}
}
