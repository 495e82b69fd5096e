// Stand-in for the host IDE's API: the build process's hook after resources (settings among them) were imported.
using Artech.Packages.Patterns.Objects;

namespace Artech.Packages.Patterns.Custom
{
	public abstract partial class PatternBuildProcess
	{
		public virtual void AfterImportResources(PatternInstance instance) { }
	}
}
