// Stand-in for the DeployLX licensing library: it has no licence to give and always refuses.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DeployLX.Licensing.v3
{
	public delegate void LicenseEventHandler(object sender, LicenseEventArgs e);

	public class LicenseEventArgs : EventArgs { }

	public class LicenseValidationRequestInfo
	{
		public bool ShouldGetNewSerialNumber { get; set; }
	}

	public class Limit
	{
		public string Name { get; set; }
	}

	public class TimeMonitor
	{
		public TimeSpan TimeRemaining { get; set; }
	}

	public class LicenseFile
	{
		public string DisplayLocation { get; set; }
		public void Delete(bool deleteFile, bool force) { }
	}

	/// <summary>A licence the library grants: only the library makes one, and this stand-in never does.</summary>
	public sealed class SecureLicense
	{
		internal SecureLicense() { }
		public bool IsTrial { get; }
		public List<Limit> Limits { get; } = new List<Limit>();
		public LicenseFile LicenseFile { get; } = new LicenseFile();
		public TimeMonitor GetTimeMonitor() { return new TimeMonitor(); }
	}

	/// <summary>Refuses every validation: no licence exists for this stand-in.</summary>
	public class SecureLicenseManager : LicenseProvider
	{
		public static event LicenseEventHandler DelayedValidationComplete;
		public static event LicenseEventHandler DelayedValidationFailed;

		public static SecureLicense Validate(object instance, Type type, LicenseValidationRequestInfo info)
		{
			throw new LicenseException(instance?.GetType(), instance, "No valid license was found.");
		}

		public static void ResetCache() { }

		public static bool Deactivate(SecureLicense license, object instance, object a, object b) { return false; }

		public override System.ComponentModel.License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			throw new LicenseException(type, instance, "No valid license was found.");
		}
	}
}
