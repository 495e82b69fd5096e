namespace SyriVia.Patterns.PXTools.License
{
	/// <summary>
	/// Actions supported by the licensing mechanism
	/// </summary>
	public enum LicenseAction
	{
		Check,
		Deactivate,
    RemoveFile,
    ResetCache,
    GetNewSerialNumber
	}
}
