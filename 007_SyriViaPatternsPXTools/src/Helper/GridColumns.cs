using Artech.Common.Properties;

namespace SyriVia.Patterns.PXTools.Helper
{
  // Propiedades - Resolvers para que no aparezcan/desaparezcan los controles
  //               que no se usan de los Grids...
	internal class GridApplyResolver : IApplyResolver
	{
    /// <summary>
    /// The control description this resolver matches against; set once and never changed.
    /// </summary>
    private string m_ControlDescription;
    public GridApplyResolver(string userControlDescription)
    {
      m_ControlDescription = userControlDescription;
    }
		/// <summary>
		/// Applies only when the bag's "customRender" value equals the description exactly, case
		/// included. A missing value never matches a non-null description.
		/// </summary>
		public bool IsApplicable(IPropertyBag properties)
		{
			if (properties.GetPropertyValue<string>("customRender") == m_ControlDescription)
				return true;
			return false;
		}
		/// <summary>
		/// Returns null, so no property is declared as a dependency for this rule.
		/// </summary>
		public string[] GetDependencies()
		{
			return null;
		}
	}
  /// <summary>
  /// Shows a property only for grid controls whose "controlType" equals the given description.
  /// </summary>
  internal class ControlInfoVisibleResolver : IVisibleResolver
  {
    private string m_ControlDescription;
    public ControlInfoVisibleResolver(string userControlDescription)
    {
      m_ControlDescription = userControlDescription;
    }
    public bool IsVisible(IPropertyBag properties)
    {
      if (properties.GetPropertyValue<string>("controlType") == m_ControlDescription)
        return true;
      return false;
    }
    /// <summary>
    /// Names "controlType" as the dependency, so visibility is checked again when that property
    /// changes.
    /// </summary>
    public string[] GetDependencies()
    {
      return new string[]{"controlType"};
    }
  }
  /// <summary>
  /// Same test as ControlInfoVisibleResolver, but it decides whether the property applies rather
  /// than whether it is shown.
  /// </summary>
  internal class ControlInfoApplyResolver : IApplyResolver
  {
    private string m_ControlDescription;
    public ControlInfoApplyResolver(string userControlDescription)
    {
      m_ControlDescription = userControlDescription;
    }
    public bool IsApplicable(IPropertyBag properties)
    {
      if (properties.GetPropertyValue<string>("controlType") == m_ControlDescription)
        return true;
      return false;
    }
    public string[] GetDependencies()
    {
      return null;
    }
  }
  /// <summary>
  /// Shows a property only when the bag's "userControl" value equals the given description.
  /// </summary>
  internal class UserControlVisibleResolver : IVisibleResolver
  {
    private string m_ControlDescription;
    public UserControlVisibleResolver(string userControlDescription)
    {
      m_ControlDescription = userControlDescription;
    }
    public bool IsVisible(IPropertyBag properties)
    {
      if (properties.GetPropertyValue<string>("userControl") == m_ControlDescription)
        return true;
      return false;
    }
    /// <summary>
    /// Names "userControl" as the dependency, so visibility is checked again when that property
    /// changes.
    /// </summary>
    public string[] GetDependencies()
    {
      return new string[]{"userControl"};
    }
  }
  internal class UserControlApplyResolver : IApplyResolver
  {
    private string m_ControlDescription;
    public UserControlApplyResolver(string userControlDescription)
    {
      m_ControlDescription = userControlDescription;
    }
    public bool IsApplicable(IPropertyBag properties)
    {
      if (properties.GetPropertyValue<string>("userControl") == m_ControlDescription)
        return true;
      return false;
    }
    public string[] GetDependencies()
    {
      return null;
    }
  }
}
