/*
 * The same contract for settings elements: the owning settings, the parent element and a copy.
 */
using Artech.Common;

namespace SyriVia.Patterns.PXFlowController
{
	public interface IPXFlowControllerSettingsElement 
	{
		PXFlowControllerSettings Settings { get; }
		IPXFlowControllerSettingsElement Parent { get; }
		IPXFlowControllerSettingsElement Clone();
		
	}
}
