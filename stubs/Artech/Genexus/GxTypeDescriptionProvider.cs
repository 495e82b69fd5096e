// Stand-in for the host IDE's API: the type description provider the property grid uses for elements; it describes them by reflection.
using System;
using System.ComponentModel;

namespace Artech.Genexus.Common
{
	public class GxTypeDescriptionProvider : TypeDescriptionProvider
	{
		public GxTypeDescriptionProvider() : base(TypeDescriptor.GetProvider(typeof(object))) { }
	}
}
