using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.UI.Framework.Services;
using Artech.Packages.Patterns.Definition;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Specification;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Packages.PXTools.PXInstanceFindAndReplace.Helpers
{
    /// <summary>
    /// The instance find window, as the editor commands use it.
    /// </summary>
    public interface IFRToolWindow
    {
        /// <summary>
        /// Searches the instances of the pattern for elements of the named specification type
        /// whose properties equal the given values, and shows the instances found.
        /// </summary>
        void Find(PatternDefinition patternDefinition, string specificationTypeName, IEnumerable<Global.Pair<string, string>> propertyValues);
    }

    /// <summary>
    /// Tool window of the instance find, created by the IDE through its Guid
    /// (Global.GXType.PXInstanceFindAndReplace). It runs Global.FindInstances on the current
    /// model and lists each instance found, with the number of matching elements, in the output
    /// window.
    /// </summary>
    [Guid("C122F122-4570-4cb8-9119-90000BBAEF45")]
    public class FRToolWindow : IFRToolWindow
    {
        private const string k_Section = "Find in Instances";

        public void Find(PatternDefinition patternDefinition, string specificationTypeName, IEnumerable<Global.Pair<string, string>> propertyValues)
        {
            KBModel model = UIServices.KB.CurrentModel;
            SpecificationType specificationType = patternDefinition.InstanceSpecification.FindType(specificationTypeName);

            OutputWindow.StartSection(k_Section);
            // The conditions are listed first, so the results read as the answer to them.
            foreach (Global.Pair<string, string> propertyValue in propertyValues)
            {
                OutputWindow.WriteLine(String.Format("{0} {1}: {2} = {3}", patternDefinition.Name, specificationTypeName, propertyValue.First, propertyValue.Second));
            }
            int instancesFound = 0;
            foreach (Global.Pair<PatternInstance, int> result in Global.FindInstances(patternDefinition, specificationType, propertyValues, model))
            {
                OutputWindow.WriteLine(String.Format("{0} ({1})", result.First.Name, result.Second));
                instancesFound++;
            }
            OutputWindow.WriteLine(String.Format("{0} instance(s) found.", instancesFound));
            OutputWindow.EndSection(k_Section, true);
        }
    }
}
