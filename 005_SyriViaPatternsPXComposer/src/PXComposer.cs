/*
 * Connects the composer pattern to the pattern engine. PXComposerPattern returns a new instance of
 * each build, delete, generator, import, version-adapter, custom-type and editor helper on every
 * call, and finds its own definition through a fixed Guid. PXComposerObject looks up definition
 * objects by the pattern name "PXComposer" and throws PatternDefinitionException when the
 * definition or the object is missing. StandardAction lists the five built-in action names and
 * tests membership.
 */
using System;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Definition;
using SyriVia.Patterns.PXComposer.Editor;
using SyriVia.Patterns.PXComposer.CustomType;
using SyriVia.Patterns.PXComposer.Custom;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXComposer
{
    public class PXComposerPattern : PatternImplementation
    {
        public static Guid Id
        {
            // Builds a new Guid from the same constant on each read, so all reads compare equal.
            get { return new Guid("C122F122-4570-4cb8-9119-90000BBAEF33"); }
        }
        public static PatternDefinition Definition
        {
            // Asks the engine on every access; the result is not cached here.
            get { return PatternEngine.GetPatternDefinition(Id); }
        }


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
            return new ComposerInstanceGenerator();
        }
        public override IPatternImportHelper GetImportHelper()
        {
            return new PXComposerImportHelper();
        }

        public override IPatternVersionAdapter GetInstanceVersionAdapter()
        {
            return new PXComposerInstanceVersionAdapter();
        }
        public override IPatternVersionAdapter GetSettingsVersionAdapter()
        {
            return new PXComposerSettingsVersionAdapter();
        }
        public override IPatternCustomTypeSupport GetCustomTypeSupport()
        {
            return new CustomTypeSupport();
        }
        public override IPatternEditorHelper GetInstanceEditorHelper()
        {
            // Instance and settings editors use the same helper class, each call getting its own
            // instance.
            return new EditorHelper();
        }
        public override IPatternEditorHelper GetSettingsEditorHelper()
        {
            return new EditorHelper();
        }
    }

    public static class PXComposerObject
    {
        public static PatternObject Level
        {
            // Throws instead of returning null when the definition has no Level object.
            get { return GetPatternObject("Level"); }
        }

        private static PatternDefinition PatternDefinition
        {
            get
            {
                // Looked up by the name "PXComposer", unlike Definition above, which uses Id.
                PatternDefinition patternDefinition = PatternEngine.GetPatternDefinition("PXComposer");
                if (patternDefinition == null)
                {
                    throw new PatternDefinitionException(string.Format("Pattern definition '{0}' not found.", "PXComposer"));
                }
                return patternDefinition;
            }
        }

        private static PatternObject GetPatternObject(string id)
        {
            PatternObject patternObject = PatternDefinition.GetPatternObject(id);
            if (patternObject == null)
            {
                throw new PatternDefinitionException(string.Format("Object '{0}' not found in definition of pattern '{1}'", id, "PXComposer"));
            }
            return patternObject;
        }

    }

    public static class StandardAction
    {
        public const string Insert = "Insert";
        public const string Update = "Update";
        public const string Delete = "Delete";
        public const string Display = "Display";
        public const string Export = "Export";

        public static readonly string[] All = new string[] { Insert, Update, Delete, Display, Export };

        public static bool IsStandard(string name)
        {
            // Exact, case-sensitive match: "Insert" is standard, "insert" and null are not.
            return (Array.IndexOf<string>(All, name) != -1);
        }

        public static bool IsStandard(ActionElement action)
        {
            // Only the action's Name is compared.
            return IsStandard(action.Name);
        }
        
    }

}
