/*
 * Connects the PXWorkWith pattern to the pattern engine. The engine asks through factory overrides
 * for build, delete, instance-generation, import, version-adapting, custom-type, editor and
 * custom-property helpers, and each call returns a new object. The class's only own state is a
 * fixed identifier, which Definition uses to look up the registered pattern definition.
 */
using System;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;
using SyriVia.Patterns.PXWorkWith.Adapter;
using SyriVia.Patterns.PXWorkWith.CustomType;
using SyriVia.Patterns.PXWorkWith.Editor;

namespace SyriVia.Patterns.PXWorkWith
{
    public class PXWorkWithPattern : PatternImplementation
    {
        /// <summary>
        /// A new Guid is parsed from the same string on each get, so callers comparing ids get
        /// equal values. Definition passes this id to PatternEngine.GetPatternDefinition.
        /// </summary>
        public static Guid Id { get { return new Guid("C122F122-4570-4cb8-9119-90000BBAEF31"); } }
        public static Artech.Packages.Patterns.Definition.PatternDefinition Definition { get { return PatternEngine.GetPatternDefinition(PXWorkWithPattern.Id); } }

        public override IPatternBuildProcess GetBuildProcess()
        {
            return new WorkWithBuildProcess();
        }

        public override IPatternDeleteProcess GetDeleteProcess()
        {
            return new WorkWithDeleteProcess();
        }

        public override IDefaultInstanceGenerator GetInstanceGenerator()
        {
            return new WorkWithInstanceGenerator();
        }

        public override IPatternImportHelper GetImportHelper()
        {            
            return new PXWorkWithImportHelper();
        }        
        
        public override IPatternVersionAdapter GetInstanceVersionAdapter()
        {
            return new InstanceVersionAdapter();
        }
        public override IPatternVersionAdapter GetSettingsVersionAdapter()
        {
            return new SettingsVersionAdapter();
        }
        public override IPatternCustomTypeSupport GetCustomTypeSupport()
        {
            return new CustomTypeSupport();
        }

        public override IPatternEditorHelper GetInstanceEditorHelper()
        {
            return new EditorHelper();
        }

        /// <summary>
        /// Settings editing reuses the same EditorHelper type as instance editing, though each call
        /// gets its own object.
        /// </summary>
        public override IPatternEditorHelper GetSettingsEditorHelper()
        {
            return new EditorHelper();
        }

        public override IPatternCustomProperties GetCustomProperties()
        {
            // The type is given by its full name, which points to the PXTools helper namespace
            // rather than this pattern's own namespaces.
            return new SyriVia.Patterns.PXTools.Helper.CustomProperties();
        }
    }
}
