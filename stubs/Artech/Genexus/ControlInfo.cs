// Stand-in for the host IDE's API: the control information a grid column of a web form is written with.
namespace Artech.Genexus.Common.Helpers
{
	public class ControlInfo
	{
	}
}
