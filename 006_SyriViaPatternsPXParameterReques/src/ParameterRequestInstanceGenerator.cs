using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Custom;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXParameterRequest 
{
    /// <summary>
    /// Default instance generator for the pattern; it wraps the instance, runs the generation steps
    /// and writes the result back.
    /// </summary>
    class ParameterRequestInstanceGenerator : DefaultInstanceGenerator
    {

        #region InstanceGenerator implementations.
        /// <summary>
        /// SaveTo must run after Generate, otherwise changes made to the wrapper never reach the
        /// pattern instance.
        /// </summary>
        public override void Generate(KBObject baseObject, PatternInstance instance)
        {
            PXParameterRequestInstance attInstance = new PXParameterRequestInstance(instance);
            Generate(attInstance);
            attInstance.SaveTo(instance);
        }

        #endregion

        private void Generate(PXParameterRequestInstance instance)
        {
            AddFirstLevel(instance);
        }

        /// <summary>
        /// Adds the first level, named as the instance, with its Web layout.
        /// </summary>
        private void AddFirstLevel(PXParameterRequestInstance instance)
        {
            LevelElement level = instance.AddLevel();
            level.Name = instance.Name;
            level.Layouts.AddLayout().Platform = "Web";
        }
    }
}
