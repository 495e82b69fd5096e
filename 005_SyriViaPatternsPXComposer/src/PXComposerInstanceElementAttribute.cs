using System;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// Marks a class as the typed element of a PXComposer instance element: the element type, and
	/// where the resources of its schema are found (resource compiler, schema path and resources).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class PXComposerInstanceElementAttribute : Attribute
	{
		public PXComposerInstanceElementAttribute(string elementType, Type resourcesCompiler, string schemaPath, Type resources)
		{
			ElementType = elementType;
			ResourcesCompiler = resourcesCompiler;
			SchemaPath = schemaPath;
			Resources = resources;
		}

		public string ElementType { get; private set; }
		public Type ResourcesCompiler { get; private set; }
		public string SchemaPath { get; private set; }
		public Type Resources { get; private set; }
	}
}
