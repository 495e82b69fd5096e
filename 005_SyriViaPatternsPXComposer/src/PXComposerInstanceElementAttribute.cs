using System;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// Marks a class as the typed element of a PXComposer instance element: the element type, and
	/// where the resources of its schema are found (resource compiler, schema path and resources).
	/// Nothing reads them back, so the attribute keeps none of them.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class PXComposerInstanceElementAttribute : Attribute
	{
		public PXComposerInstanceElementAttribute(string elementType, Type resourcesCompiler, string schemaPath, Type resources)
		{
		}
	}
}
