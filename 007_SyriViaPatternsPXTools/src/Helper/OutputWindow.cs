/*
 * Thin static wrappers that forward text to the IDE's common output service, so callers can clear
 * it, write plain, warning or error lines, append text without a line break, and group lines into
 * named sections.
 */
namespace SyriVia.Patterns.PXTools.Helper
{
  public static class OutputWindow
  {
    static public void Clear()
    {
      Artech.Architecture.Common.Services.CommonServices.Output.Clear();
    }
    static public void ErrorLine(string text)
    {
      Artech.Architecture.Common.Services.CommonServices.Output.AddErrorLine(text);
    }
    static public void AddWarningLine(string text)
    {
      Artech.Architecture.Common.Services.CommonServices.Output.AddWarningLine(text);
    }
    static public void WriteLine(string text)
    {
      Artech.Architecture.Common.Services.CommonServices.Output.AddLine(text);
    }
    static public void WriteText(string text)
    {
      Artech.Architecture.Common.Services.CommonServices.Output.AddText(text);
    }
    public static void StartSection(string section)
    {
      Artech.Architecture.Common.Services.CommonServices.Output.StartSection(section);
    }
    /// <summary>
    /// The section name and success flag pass through unchanged; pair each call with a StartSection
    /// of the same name.
    /// </summary>
    public static void EndSection(string section, bool success)
    {
      Artech.Architecture.Common.Services.CommonServices.Output.EndSection(section, success);
    }
  }
}
