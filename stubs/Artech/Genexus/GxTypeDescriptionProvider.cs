// Stand-in for the host IDE's API: the type description provider the property grid uses for elements; it describes them by reflection. It stands in the namespace Genexus, where the parts name it.
using System;
using System.ComponentModel;

namespace Genexus
{
	public class GxTypeDescriptionProvider : TypeDescriptionProvider
	{
		public GxTypeDescriptionProvider() : base(TypeDescriptor.GetProvider(typeof(object))) { }
	}
}
