/*
 * Parallel contracts letting instance and settings elements reach their owning root and parent
 * element, and clone themselves.
 */
namespace SyriVia.Patterns.PXParameterRequest
{
	public interface IPXParameterRequestInstanceElement
	{
		PXParameterRequestInstance Instance{ get; }
		IPXParameterRequestInstanceElement Parent{ get; }
		IPXParameterRequestInstanceElement Clone();
	}
	
	public interface IPXParameterRequestSettingsElement
	{
		PXParameterRequestSettings Settings{ get; }
		IPXParameterRequestSettingsElement Parent{ get; }
		IPXParameterRequestSettingsElement Clone();
	}
}
