/*
 * Registers the synchronization pattern: a fixed Guid identifies it, the pattern engine supplies
 * its definition by that Guid, and each factory method returns a new helper object.
 */
using System;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Definition;

namespace SyriVia.Patterns.PXSynchronization
{
  public class PXSynchronizationPattern : PatternImplementation
  {

    public static Guid Id
    {
      get
      {
            // A new Guid is built from the same string on each read, so every value compares
            // equal.
            return new Guid("C122F122-4570-4cb8-9119-90000BBAEF35");
  }
}

    public static PatternDefinition Definition
    {
      get
      {
        return Artech.Packages.Patterns.PatternEngine.GetPatternDefinition(Id);
      }
    }

    public override IDefaultInstanceGenerator GetInstanceGenerator()
    {
            return new PXSynchronizationInstanceGenerator();
    }

    public override IPatternBuildProcess GetBuildProcess()
    {
            return new PXSynchronizationBuildProcess();
        }

    public override IPatternVersionAdapter GetInstanceVersionAdapter()
    {
            return new Adapter.InstanceVersionAdapter();
        }

    public override IPatternCustomTypeSupport GetCustomTypeSupport()
    {
            return new CustomType.CustomTypeSupport();
        }

  }

}
