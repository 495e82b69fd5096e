// Stand-in for the host IDE's API: the named values handed to a template.
namespace Artech.Common.Helpers.Templates.Generator
{
	public partial class GeneratorParameters
	{
		/// <summary>The values by name, as the template's Property directives read them.</summary>
		public GeneratorParameters Properties => this;
	}
}
