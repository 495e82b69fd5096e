/*
 * Common contract for each pattern instance element: it reports its parent element and owning
 * instance, and can produce a copy of itself.
 */
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	public interface IPXParameterRequestInstanceElement
	{
		IPXParameterRequestInstanceElement Parent { get; }
		PXParameterRequestInstance Instance { get; }

		IPXParameterRequestInstanceElement Clone();
	}
}
