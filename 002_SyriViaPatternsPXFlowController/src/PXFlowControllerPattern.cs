/*
 * Entry point of the pattern: each Get method returns a new object of the class that does that
 * job, namely the generator, build process, version adapter, custom type support and editor
 * helpers. Definition looks up the registered pattern definition by Id.
 */
using System;

using Artech.Common;
using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Definition;
using Artech.Packages.Patterns.Custom;

using SyriVia.Patterns.PXFlowController;
using SyriVia.Patterns.PXFlowController.Editor;
using SyriVia.Patterns.PXFlowController.Custom;
using SyriVia.Patterns.PXFlowController.CustomType;


namespace SyriVia.Patterns.PXFlowController
{
	public class PXFlowControllerPattern : PatternImplementation
	{

		public static Guid Id
		{
			// A new Guid is built from the same fixed text on each read, so every read compares
			// equal.
			get { return new Guid("C122F122-4570-4cb8-9119-90000BBAEF36"); }
		}
		
		public static PatternDefinition Definition
		{
			get { return PatternEngine.GetPatternDefinition(Id); }
		}
		
		public override IDefaultInstanceGenerator GetInstanceGenerator()
		{
			return new PXFlowControllerInstanceGenerator();
		}

		public override IPatternBuildProcess GetBuildProcess()
		{
			return new PXFlowControllerBuildProcess();
		}
		
		public override IPatternVersionAdapter GetInstanceVersionAdapter()
		{
			return new PXFlowControllerInstanceVersionAdapter();
		}
		
		public override IPatternCustomTypeSupport GetCustomTypeSupport()
		{
			return new CustomType.CustomTypeSupport();
		}
		
		public override IPatternEditorHelper GetInstanceEditorHelper()
		{
			return new EditorHelper();
		}
		
		public override IPatternEditorHelper GetSettingsEditorHelper()
		{
			// Settings and instances share the same helper class, so its type checks apply on both
			// sides; TemplatesGroup, for instance, is a settings element.
			return new EditorHelper();
		}		
	}
}
