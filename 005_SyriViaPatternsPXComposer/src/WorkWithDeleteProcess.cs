namespace SyriVia.Patterns.PXComposer
{
    /// <summary>
    /// Relies entirely on the base delete process; adds no behaviour of its own.
    /// </summary>
    class WorkWithDeleteProcess : Artech.Packages.Patterns.Custom.PatternDeleteProcess
    {
    }
}
