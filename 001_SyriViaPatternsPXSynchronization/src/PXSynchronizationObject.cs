/*
 * Gives static, named access to the objects declared in the "PXSynchronization" pattern
 * definition. Every property read looks up the definition through PatternEngine again and then
 * fetches the object by its id, with no caching. A missing definition or object makes the read
 * throw PatternDefinitionException instead of returning null.
 */
using System;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Definition;

namespace SyriVia.Patterns.PXSynchronization
{
    public static class PXSynchronizationObject
    {
        /// <summary>
        /// Each public property passes a fixed id to GetPatternObject, so adding a new pattern
        /// object means adding a property with its id.
        /// </summary>
        public static PatternObject ExportIteration
        {
            get
            {
                return GetPatternObject("ExportIteration");
            }
        }

        public static PatternObject EntitySDT
        {
            get
            {
                return GetPatternObject("EntitySDT");
            }
        }

        public static PatternObject ExportRecord
        {
            get
            {
                return GetPatternObject("ExportRecord");
            }
        }

        public static PatternObject ImportRecords
        {
            get
            {
                return GetPatternObject("ImportRecords");
            }
        }

        public static PatternObject DeleteRecord
        {
            get
            {
                return GetPatternObject("DeleteRecord");
            }
        }

        public static PatternObject AddDeletedRecord
        {
            get
            {
                return GetPatternObject("AddDeletedRecord");
            }
        }

        public static PatternObject ReturnPositionAttribute
        {
            get
            {
                return GetPatternObject("ReturnPositionAttribute");
            }
        }

        /// <summary>
        /// Re-queried on each access. The pattern name is fixed to "PXSynchronization".
        /// </summary>
        private static PatternDefinition PatternDefinition
        {
            get
            {
                PatternDefinition definition = PatternEngine.GetPatternDefinition("PXSynchronization");
                if (definition == null) throw new PatternDefinitionException(string.Format("Pattern definition '{0}' not found.", "PXSynchronization"));
                return definition;
            }
        }

        /// <summary>
        /// Reading the definition happens first, so a missing definition is reported before a
        /// missing object id.
        /// </summary>
        private static PatternObject GetPatternObject(string id)
        {
            PatternObject o = PatternDefinition.GetPatternObject(id);
            if (o == null) throw new PatternDefinitionException(string.Format("Object '{0}' not found in definition of pattern '{1}'", id, "PXSynchronization"));
            return o;
        }
    }
}
