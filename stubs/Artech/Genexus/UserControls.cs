// Stand-in for the host IDE's API: the user controls installed in the IDE, loaded by the host from the KB file.
using System.Collections.Generic;
using Artech.Common.Properties;

namespace Artech.Genexus.Common.Services
{
	public partial class ControlDefinition
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public string ControlType { get; set; }
		public string Version { get; set; } = "1.0";
		public List<string> Platforms { get; } = new List<string>();
		public bool IncludeInControlInfo { get; set; }
		public PropDefinitionCollection Properties { get; } = new PropDefinitionCollection();
		public object GetPropertiesDefinition() => Properties;
	}

	public partial class UserControlsManager
	{
		public List<ControlDefinition> ControlDefinitionCollection { get; } = new List<ControlDefinition>();
	}

	public static partial class GenexusBLServices
	{
		public static UserControlsManager UserControlsManager { get; } = new UserControlsManager();
	}
}
