/*
 * Holds process-wide license state in static fields shared with the License class: the cached
 * SecureLicense, the status set by delayed-validation callbacks, whether a trial check has run,
 * and an id marking which trial check currently owns the output.
 */
using System;
using System.ComponentModel;

using DeployLX.Licensing.v3;

namespace SyriVia.Patterns.PXTools.License
{
	/// <summary>
	/// Summary description for License.
	/// </summary>
	[LicenseProvider(typeof(SecureLicenseManager))]
	public class GlobalLicense
	{
    static private CheckLicenseStatus m_LicenseStatus=CheckLicenseStatus.Waiting;
    static private SecureLicense _license;
		public GlobalLicense()
		{
		}
		public static SecureLicense License
		{
			get 
      { 
        // Validated lazily on first read through a new License instance; if validation throws, the
        // cache stays null and the next read tries again.
        if (_license == null)
        {
          License l = new License();
          _license = l.Validate();
        }
			  return _license; 
      }
			set { _license = value; }
		}
    #region NewCheckingTrialId
    static private System.Random m_CheckingTrialRandom = new System.Random();
    static private int m_CheckingTrialId = 0;
    /// <summary>
    /// Only a caller arriving while the slot is zero claims it; later ids are returned but not
    /// stored, and ClearCheckingTrialId frees the slot only for the id holding it.
    /// </summary>
    public static int NewCheckingTrialId()
    {
      int newCheckingTrialId = m_CheckingTrialRandom.Next();
      if (m_CheckingTrialId == 0)
        m_CheckingTrialId = newCheckingTrialId;
      return newCheckingTrialId;
    }
    public static void ClearCheckingTrialId(int checkingTrialId)
    {
      if (m_CheckingTrialId == checkingTrialId)
        m_CheckingTrialId = 0;

    }
    #endregion
    static private bool m_TrialChecked = false;
    public static bool TrialChecked
    {
      get { return GlobalLicense.m_TrialChecked; }
      set { GlobalLicense.m_TrialChecked = value; }
    }
    public static CheckLicenseStatus LicenseStatus
    {
      get { return GlobalLicense.m_LicenseStatus; }
      set { GlobalLicense.m_LicenseStatus = value; }
    }
    public static int CheckingTrialId
    {
      get
      {
        return GlobalLicense.m_CheckingTrialId;
      }
      set
      {
        GlobalLicense.m_CheckingTrialId = value;
      }
    }
  }
}
