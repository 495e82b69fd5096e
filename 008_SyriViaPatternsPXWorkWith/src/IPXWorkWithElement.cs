/*
 * Contracts for settings and instance elements that expose their owner and parent and can be
 * cloned.
 */
namespace SyriVia.Patterns.PXWorkWith
{
	public interface IPXWorkWithSettingsElement
	{
		PXWorkWithSettings Settings { get; }
		IPXWorkWithSettingsElement Parent { get; }

		IPXWorkWithSettingsElement Clone();
	}

	public interface IPXWorkWithInstanceElement
	{
		PXWorkWithInstance Instance { get; }
		IPXWorkWithInstanceElement Parent { get; }
		
		IPXWorkWithInstanceElement Clone();
	}
}
