// Stand-in for the host IDE's API: marks a class whose instances hold references to KB objects.
using System;

namespace Artech.Architecture.BL.Framework
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ReferencedTypeAttribute : Attribute { }
}
