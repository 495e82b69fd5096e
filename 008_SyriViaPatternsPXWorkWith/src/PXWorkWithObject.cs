/*
 * Exposes each object defined by the "PXWorkWith" pattern definition as a static property, looked
 * up by a fixed identifier. Every property access goes back to the pattern engine: first the
 * definition is fetched, then the object inside it. If either is not found, a
 * PatternDefinitionException naming the missing item is thrown.
 */
using System;
using Artech.Architecture.Common.Objects;
using Artech.Common.Helpers.Templates.Generator;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework;
using Artech.Common.Diagnostics;
using Artech.Architecture.Common.Services;
using CommonHelper = Artech.Common.Helpers;
using Artech.Common;
using Artech.Packages.Patterns.Definition;
using Artech.Architecture.BL.Framework.Services;

using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith
{
  public static class PXWorkWithObject
  {
    /// <summary>
    /// Each getter repeats the full lookup on every access, so callers receive the object the
    /// engine holds at that moment.
    /// </summary>
    public static PatternObject SelectionSDT { get { return GetPatternObject("SelectionSDT"); } }
    public static PatternObject PromptSDT { get { return GetPatternObject("PromptSDT"); } }
    public static PatternObject TabGridSDT { get { return GetPatternObject("TabGridSDT"); } }
    public static PatternObject Selection { get { return GetPatternObject("Selection"); } }
    public static PatternObject View { get { return GetPatternObject("View"); } }
    public static PatternObject TabTabular { get { return GetPatternObject("TabTabular"); } }
    public static PatternObject TabGrid { get { return GetPatternObject("TabGrid"); } }
    public static PatternObject Prompt { get { return GetPatternObject("Prompt"); } }
    public static PatternObject LevelController { get { return GetPatternObject("LevelController"); } }
    public static PatternObject InstanceController { get { return GetPatternObject("InstanceController"); } }
    public static PatternObject SelectionExportExcel { get { return GetPatternObject("SelectionExportExcel"); } }
    public static PatternObject TabGridExportExcel { get { return GetPatternObject("TabGridExportExcel"); } }
    public static PatternObject PromptExportExcel { get { return GetPatternObject("PromptExportExcel"); } }
    public static PatternObject SelectionChart { get { return GetPatternObject("SelectionChart"); } }
    public static PatternObject TabGridChart { get { return GetPatternObject("TabGridChart"); } }
    public static PatternObject PromptChart { get { return GetPatternObject("PromptChart"); } }
    public static PatternObject SelectionUpdateGridRowsProcedure { get { return GetPatternObject("SelectionUpdateGridRowsProcedure"); } }
    public static PatternObject TabGridUpdateGridRowsProcedure { get { return GetPatternObject("TabGridUpdateGridRowsProcedure"); } }
    public static PatternObject PromptUpdateGridRowsProcedure { get { return GetPatternObject("PromptUpdateGridRowsProcedure"); } }

    #region private

    /// <summary>
    /// Fetched anew on each use. A missing definition raises an exception rather than returning
    /// null, so GetPatternObject can call into it without a null check.
    /// </summary>
    private static PatternDefinition PatternDefinition
    {
      get
      {
        PatternDefinition definition = PatternEngine.GetPatternDefinition("PXWorkWith");
        if (definition == null)
        {
          throw new PatternDefinitionException(string.Format("Pattern definition '{0}' not found.", "PXWorkWith"));
        }
        return definition;
      }
    }

    /// <summary>
    /// The id must match an object identifier in the definition exactly as written; for example,
    /// "SelectionSDT" must be present, or the exception message names both the id and the pattern.
    /// </summary>
    private static PatternObject GetPatternObject(string id)
    {
      PatternObject obj = PatternDefinition.GetPatternObject(id);
      if (obj == null)
      {
        throw new PatternDefinitionException(string.Format("Object '{0}' not found in definition of pattern '{1}'", id, "PXWorkWith"));
      }
      return obj;
    }
    #endregion
  }
}
