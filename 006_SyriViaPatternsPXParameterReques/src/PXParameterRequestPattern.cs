using System;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Definition;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Custom;
using Artech.Common.Diagnostics;
using Artech.Architecture.Common.Packages;
using Artech.Packages.Patterns;
using SyriVia.Patterns.PXParameterRequest.CustomType;
using SyriVia.Patterns.PXTools.Helper;
using SyriVia.Patterns.PXParameterRequest.Editor;

namespace SyriVia.Patterns.PXParameterRequest
{
    /// <summary>
    /// Entry point the pattern engine uses to obtain each service of this pattern.
    /// </summary>
    public class PXParameterRequestPattern : PatternImplementation
    {
        public static Guid Id
        {
            get
            {
                // This identifier ties stored definitions to this pattern; changing it stops
                // existing instances and settings from resolving to it.
                return new Guid("C122F122-4570-4cb8-9119-90000BBAEF32");
            }
        }
        public static PatternDefinition Definition
        {
            get
            {
                // Looks the definition up by Id on every call, with no caching.
                return PatternEngine.GetPatternDefinition(Id);
            }
        }

        public override IPatternBuildProcess GetBuildProcess()
        {
            return new ParameterRequestBuildProcess();
        }

        public override IPatternDeleteProcess GetDeleteProcess()
        {
            return new ParameterRequestDeleteProcess();
        }

        public override IDefaultInstanceGenerator GetInstanceGenerator()
        {
            return new ParameterRequestInstanceGenerator();
        }

        public override IPatternImportHelper GetImportHelper()
        {
            return new PXParameterRequestImportHelper();
        }

        /// <summary>
        /// Instances and settings each get their own version adapter, so migrating one does not
        /// migrate the other.
        /// </summary>
        public override IPatternVersionAdapter GetInstanceVersionAdapter()
        {
            return new SyriVia.Patterns.PXParameterRequest.Custom.PXParameterRequestInstanceVersionAdapter();
        }

        public override IPatternVersionAdapter GetSettingsVersionAdapter()
        {
            return new SyriVia.Patterns.PXParameterRequest.Custom.PXParameterRequestSettingsVersionAdapter();
        }

        public override IPatternCustomTypeSupport GetCustomTypeSupport()
        {
            return new CustomTypeSupport();
        }
        /// <summary>
        /// Instance and settings editors share one helper type, so anything it does applies to
        /// both.
        /// </summary>
        public override IPatternEditorHelper GetInstanceEditorHelper()
        {
            return new SyriVia.Patterns.PXParameterRequest.Editor.EditorHelper();
        }
        public override IPatternEditorHelper GetSettingsEditorHelper()
        {
            return new SyriVia.Patterns.PXParameterRequest.Editor.EditorHelper();
        }
        public override IPatternCustomProperties GetCustomProperties()
        {
            return new CustomProperties();
        }
    }
}
