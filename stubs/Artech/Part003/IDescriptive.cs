// Stand-in for the host IDE's API: an object the properties window shows, with its type, description and read-only flag.
namespace Artech.Common.Properties
{
	public interface IDescriptive
	{
		string Description { get; }
		string Type { get; }
		bool IsReadOnly { get; }
	}
}
