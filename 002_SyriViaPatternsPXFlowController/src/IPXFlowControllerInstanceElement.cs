/*
 * Contract for instance elements: the owning instance, the parent element and a typed copy.
 */
using Artech.Common;

namespace SyriVia.Patterns.PXFlowController
{
	public interface IPXFlowControllerInstanceElement 
	{
		PXFlowControllerInstance Instance { get; }
		IPXFlowControllerInstanceElement Parent { get; }
		IPXFlowControllerInstanceElement Clone();
		
	}
}
