// Stand-in for the host IDE's API: the host's own Work With pattern for smart devices. Its definition
// (Definitions/WorkWithDevices.xml) is registered by the host like any pattern's; an instance holds the levels a device shows.
using Artech.Packages.Patterns.Custom;

namespace Artech.Patterns.WorkWithDevices
{
	public class WorkWithDevicesPattern : PatternImplementation
	{
	}
}
