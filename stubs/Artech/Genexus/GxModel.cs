// Stand-in for the host IDE's API: the model of the KB as the generators see it: its generator's target folder beside the
// KB file ("CSharpModel", the .NET generator's), and the model's data stores.
using System.Collections.Generic;
using System.IO;
using Artech.Architecture.Common.Objects;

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
