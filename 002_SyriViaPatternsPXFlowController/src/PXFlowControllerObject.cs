/*
 * Resolves pattern objects declared in the "PXFlowController" pattern definition. Each property
 * access looks the definition up again through PatternEngine and then looks the object up by id. A
 * missing definition or a missing object raises PatternDefinitionException instead of returning
 * null.
 */
using System;
using Artech.Patterns.WorkWithDevices.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns.Definition;
using Artech.Packages.Patterns;


namespace SyriVia.Patterns.PXFlowController
{
    /// <summary>
    /// Gives access to the objects defined in the pattern definition.
    /// </summary>
    public static class PXFlowControllerObject
    {
        /// <summary>
        /// Returns the pattern object FlowController defined in the pattern definition file (default content).
        /// </summary>
        public static PatternObject FlowController
        {
            // Recomputed on every access; nothing is cached.
            get { return GetPatternObject("FlowController"); }
        }

        private static PatternDefinition PatternDefinition
        {
            get
            {
                // Throws instead of returning null, so GetPatternObject can call into the
                // definition without a null check.
                PatternDefinition patternDef = PatternEngine.GetPatternDefinition("PXFlowController");
                if (patternDef == null)
                {
                    throw new PatternDefinitionException(string.Format("Pattern definition '{0}' not found.", "PXFlowController"));
                }
                return patternDef;
            }
        }

        private static PatternObject GetPatternObject(string id)
        {
            // An id absent from the definition throws, and the message names both the id and the
            // pattern.
            PatternObject obj = PatternDefinition.GetPatternObject(id);
            if (obj == null)
            {
                throw new PatternDefinitionException(string.Format("Object '{0}' not found in definition of pattern '{1}'", id, "PXFlowController"));
            }
            return obj;
        }
    }
}
