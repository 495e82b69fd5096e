// Stand-in for the host IDE's API: marks how a property shows in the host's property views.
using System;

namespace Artech.Common.Properties
{
	[AttributeUsage(AttributeTargets.Property)]
	public partial class ViewAttribute : Attribute
	{
		public bool Visible { get; set; } = true;
	}
}
