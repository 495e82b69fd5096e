/*
 * Validates the product license through the DeployLX library and enforces trial limits on the open
 * knowledge base. Validate asks the library for a license, then CheckStatus waits on floating
 * licenses for delayed validation, whose callbacks set the shared status in GlobalLicense.
 * CheckLicense reads the cached license from GlobalLicense and, for a trial outside a server
 * environment, runs CheckTrialKBInformation, which counts transactions, pattern instances and web
 * panels against fixed limits and throws at the first category over its limit. Action carries out
 * requested operations such as resetting the cache, deactivating or deleting the license file.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using DeployLX.Licensing.v3;

namespace SyriVia.Patterns.PXTools.License
{
	/// <summary>
	/// Summary description for License.
	/// </summary>
	[LicenseProvider(typeof(SecureLicenseManager))]
	public class License
	{
		/// <summary>
		/// Each instance subscribes its handlers to the library's static delayed-validation events;
		/// the handlers write GlobalLicense.LicenseStatus, which CheckStatus polls.
		/// </summary>
		public License()
		{
			SecureLicenseManager.DelayedValidationComplete += new LicenseEventHandler(SecureLicenseManager_DelayedValidationComplete);
			SecureLicenseManager.DelayedValidationFailed += new LicenseEventHandler(SecureLicenseManager_DelayedValidationFailed);
		}

    /// <summary>
    /// Location of the knowledge base last checked by CheckLicense; a different location forces the
    /// trial limits to be counted again with status lines.
    /// </summary>
    static private string m_KBLocation;
    /// <summary>
    /// Chequea información del KB según la licencia:
    ///   Si devuelve exception, está mal la licencia y nadie puede usar PXTools,
    ///   Si ok, puede que Trial sea inválida y usar PXTools activa.
    /// </summary>
    public static void CheckLicense(bool showOutput,
                                   Artech.Architecture.Common.Objects.KBModel model)
    {
      // Si la instalacion es de Gx Server, PXTools no funciona.
      if (Artech.Genexus.Common.Helpers.GxProcess.IsSpecifier)
      {
        // When the process runs as specifier, no license or trial check is made and the call
        // returns normally.
        return;
      }
      // Si hasta aqui no se ha lanzado Excepcion, el Serial es válido.
      try
      {
        // True while no output-showing trial check has completed; it becomes the showStatus
        // argument of CheckTrialKBInformation.
        bool checkingInTrial = !GlobalLicense.TrialChecked;
        // Reading the cached license may validate it for the first time and throw, which the catch
        // below turns into a PXToolsLicenseException.
        SecureLicense l = GlobalLicense.License;
        bool isTrialLicense = l.IsTrial;
        if (isTrialLicense)
        {
          if ( Artech.Core.Connector.EnvironmentType != Artech.Core.EnvironmentType.Server )
          {
            // Si el KB es diferente al anterior, volver a chequear trial.
            if (!checkingInTrial)
            {
              // Example: a check with output on a KB at location A sets TrialChecked; a later call
              // on A counts with status lines off, while a call on location B records B and counts
              // with status lines again.
              if (m_KBLocation != model.KB.Location)
              {
                checkingInTrial = true;
                m_KBLocation = model.KB.Location;
              }
            }
            else
            {
              m_KBLocation = model.KB.Location;
            }
            CheckTrialKBInformation(showOutput, checkingInTrial, model);
            // TrialChecked only turns true after a run that printed output, so runs without output
            // keep later calls in status mode.
            if (showOutput)
              GlobalLicense.TrialChecked=true;
          }
          else
          {
            // A trial license is rejected in a server environment; the message carries the license
            // file location and the license description.
            throw new ApplicationException("Trial License is not valid in GXServer:\r\n" +
              "License File Location: " + l.LicenseFile.DisplayLocation + "\r\n" +
              "License Using:" + l.ToString());
          }
        }
      }
      catch (Exception ex)
      {
        // Any failure clears TrialChecked so the next call shows status lines again, and the
        // original message is kept in the wrapping exception.
        GlobalLicense.TrialChecked=false;
        throw new PXToolsLicenseException("License Error.\r\n" + ex.Message);
      }
    }
		/// <summary>
		/// Reports whether the cached license can be obtained, validating it on first use; any
		/// exception yields false instead of propagating.
		/// </summary>
		public static bool ValidateLicense()
		{
      try
			{
        SecureLicense l = GlobalLicense.License;
			}
			catch (Exception)
			{
			  return false;
			}
      return true;
		}
		public SecureLicense Validate()
		{
			return Validate(LicenseAction.Check);
		}
		public SecureLicense Validate(LicenseAction action)
		{
			SecureLicense license = null;
			try
			{
				// Only GetNewSerialNumber builds request info asking for a new serial; every other
				// action validates with null request info.
				LicenseValidationRequestInfo requestInfo = null;
				if (action == LicenseAction.GetNewSerialNumber)
				{
					requestInfo = new LicenseValidationRequestInfo();
					requestInfo.ShouldGetNewSerialNumber = true;
				}
				license = SecureLicenseManager.Validate(this, null, requestInfo);
				// For floating licenses this may block for several seconds and throws if delayed
				// validation failed or did not finish in time.
				CheckStatus(license);
			}
			catch (LicenseException ex)
			{
				// Library license errors are written to the output window and replaced by a
				// generic ApplicationException; other exception types pass through unchanged.
				Helper.OutputWindow.WriteLine(ex.Message);
				throw new ApplicationException("License Error.");
			}
			// Only non-trial licenses get the expiry warning, taken from the first limit named
			// Time. Example: 10 days and 5 hours remaining gives Days = 10, which shows the
			// message; 11 days does not.
			if (!license.IsTrial)
			{
				foreach (Limit limit in license.Limits)
				{
					if (limit.Name == "Time")
					{
						TimeMonitor timeMonitor = license.GetTimeMonitor();
						TimeSpan ts = timeMonitor.TimeRemaining;
						if (ts.Days <= 10)
						{
							MessageBox.Show("This license will expire in " + ts.Days + " days.");
						}
						break;
					}
				}
			}
			return license;
		}
		/// <summary>
		/// Licenses without a Floating limit are marked Complete at once. Others wait for the
		/// callbacks while the status is Waiting, then throw for Failed or a status still Waiting;
		/// Complete returns normally.
		/// </summary>
		public static void CheckStatus(SecureLicense license)
		{
			// Si no tiene piso flotante - terminó
			if (!HasFloatingLimit(license))
			{
				GlobalLicense.LicenseStatus = CheckLicenseStatus.Complete;
				return;
			}
			else
			{
        // Espera de finalizacion de chequeo de licencia.
        if (GlobalLicense.LicenseStatus == CheckLicenseStatus.Waiting)
				{
					Helper.OutputWindow.WriteLine("Waiting for license status.");
					// Trace: seconds goes 1 to 9 with a one-second sleep after each and the loop
					// breaks on reaching 10, so the wait is at most about nine seconds unless a
					// callback changes the status first.
					int seconds = 0;
					while (GlobalLicense.LicenseStatus == CheckLicenseStatus.Waiting)
					{
						seconds ++;
						if (seconds == 10)
							break;
						Thread.Sleep(1000);
					}
				}
			}
			switch((CheckLicenseStatus)GlobalLicense.LicenseStatus)
			{
				case CheckLicenseStatus.Failed :
          throw new ApplicationException("Error en Licencia. Licencia Fallida.");
				case CheckLicenseStatus.Waiting :
          throw new ApplicationException("Error en Licencia. Tiempo de Espera Agotado.");
			}
		}
		public void Action(LicenseAction action)
		{
			try
			{
				switch (action)
				{
					case LicenseAction.GetNewSerialNumber :
						SecureLicenseManager.ResetCache();
            // Clears the library cache, validates again asking for a new serial, and stores the
            // result as the shared cached license.
            GlobalLicense.License = this.Validate(action);
						break;
					case LicenseAction.ResetCache :
						SecureLicenseManager.ResetCache();
						break;
					case LicenseAction.Deactivate :
            // Deactivation uses the shared cached license, which may trigger its first validation;
            // on success the process ends with exit code 1.
            if (SecureLicenseManager.Deactivate(GlobalLicense.License, this, null, null))
						{
							MessageBox.Show("The software has been deactivated. You may install it on another machine.");
							Environment.Exit(1);
						}
						break;
          case LicenseAction.RemoveFile:
            DialogResult d;
            d = MessageBox.Show("This action will remove the license file. Are you shure?", "Remove License File", MessageBoxButtons.OKCancel);
            // After confirmation the license file is deleted and the process exits with code 1;
            // Cancel leaves everything as it was.
            if (d == DialogResult.OK)
            {
              GlobalLicense.License.LicenseFile.Delete(true, true);
              MessageBox.Show("The software license has been removed.");
              Environment.Exit(1);
            }
            break;
				}
			}
			catch (LicenseException ex)
			{
				Helper.OutputWindow.WriteLine(ex.Message);
				throw new ApplicationException("Error en Licencia.");
			}
		}

		/// <summary>
		/// True when any limit on the license is named Floating, which decides whether CheckStatus
		/// must wait for delayed validation.
		/// </summary>
		private static bool HasFloatingLimit(SecureLicense _license)
		{
			foreach (Limit limit in _license.Limits)
			{
				if (limit.Name == "Floating")
					return true;
			}
			return false;
		}
		/// <summary>
		/// Raised by the library when delayed validation fails; the Failed status it sets makes
		/// CheckStatus throw.
		/// </summary>
		private void SecureLicenseManager_DelayedValidationFailed(object sender, LicenseEventArgs e)
		{
			Helper.OutputWindow.WriteLine("There are too many users attempting to use the same serial number.");
			GlobalLicense.LicenseStatus = CheckLicenseStatus.Failed;
		}
		private void SecureLicenseManager_DelayedValidationComplete(object sender, LicenseEventArgs e)
		{
			GlobalLicense.LicenseStatus = CheckLicenseStatus.Complete;
		}

    /// <summary>
    /// Checks categories in a fixed order (transactions, five pattern types, then web panels) and
    /// stops at the first one over its limit; showOutput enables output lines and showStatus
    /// enables per-category status lines.
    /// </summary>
    private static void CheckTrialKBInformation(bool showOutput, bool showStatus,
                            Artech.Architecture.Common.Objects.KBModel model)
    {
      const int MAX_TRXS = 30;
      const int MAX_WWS = 20;
      const int MAX_PRS = 5;
      const int MAX_COM = 2;
      const int MAX_OAV = 1;
      const int MAX_SYN = 5;
      // Only runs that show output claim a trial id; other runs pass 0, which the count helpers
      // compare with GlobalLicense.CheckingTrialId.
      int checkingTrialId = (showOutput)?GlobalLicense.NewCheckingTrialId():0;
      string tooManyItems = "";
      int maxItemsAllowed = 0;
      // Stays true while each category checked is within its limit; the first one over sets it
      // false, skipping all later checks and leaving tooManyItems and maxItemsAllowed describing
      // that category.
      bool tooManyItemsWereFound = true;
      if (showOutput)
      {
        if (showStatus)
          Helper.OutputWindow.WriteLine("Checking KB Information for PXTools Trial...");
      }
      // Revisa cantidad de Transacciones con PXEvents.
      if (showStatus)
      {
        // Transactions are counted only when both status and output are requested; otherwise the
        // check starts with pattern instances.
        if (showOutput)
        {
          maxItemsAllowed = MAX_TRXS;
          if (!ValidateTransactionsQuantity(maxItemsAllowed, showOutput, checkingTrialId, model))
          {
            tooManyItems = "Transactions applied with PXWorkWith instances";
            tooManyItemsWereFound = false;
          }
        }
      }
      // Revisa cantidad de Workwiths con PXWorkWith.
      if (tooManyItemsWereFound)
      {
        // Each pattern definition is looked up by a fixed identifier and its instances in this
        // model are counted against the matching constant.
        Artech.Packages.Patterns.Definition.PatternDefinition pd = Artech.Packages.Patterns.PatternEngine.GetPatternDefinition(new System.Guid("C122F122-4570-4cb8-9119-90000BBAEF31"));
        maxItemsAllowed = MAX_WWS;
        if (!ValidatePatternInstancesQuantity(pd, maxItemsAllowed, showOutput, showStatus, checkingTrialId, model))
        {
          tooManyItems = "PXWorkWith instances";
          tooManyItemsWereFound = false;
        }
      }
      // Revisa cantidad de Parameter Request Instances - Debe ser maximo 5.
      if (tooManyItemsWereFound)
      {
        Artech.Packages.Patterns.Definition.PatternDefinition pd = Artech.Packages.Patterns.PatternEngine.GetPatternDefinition(new System.Guid("C122F122-4570-4cb8-9119-90000BBAEF32"));
        maxItemsAllowed = MAX_PRS;
        if (!ValidatePatternInstancesQuantity(pd, maxItemsAllowed, showOutput, showStatus, checkingTrialId, model))
        {
          tooManyItems = "PXParameterRequest instances";
          tooManyItemsWereFound = false;
        }
      }
      // Revisa cantidad de Composers: Debe ser maximo 2.
      if (tooManyItemsWereFound)
      {
        Artech.Packages.Patterns.Definition.PatternDefinition pd = Artech.Packages.Patterns.PatternEngine.GetPatternDefinition(new System.Guid("C122F122-4570-4cb8-9119-90000BBAEF33"));
        maxItemsAllowed = MAX_COM;
        if (!ValidatePatternInstancesQuantity(pd, maxItemsAllowed, showOutput, showStatus, checkingTrialId, model))
        {
          tooManyItems = "PXComposer instances";
          tooManyItemsWereFound = false;
        }
      }
      // Revisa cantidad de OAVs.
      if (tooManyItemsWereFound)
      {
        Artech.Packages.Patterns.Definition.PatternDefinition pd = Artech.Packages.Patterns.PatternEngine.GetPatternDefinition(new System.Guid("C122F122-4570-4cb8-9119-90000BBAEF34"));
        maxItemsAllowed = MAX_OAV;
        if (!ValidatePatternInstancesQuantity(pd, maxItemsAllowed, showOutput, showStatus, checkingTrialId, model))
        {
          tooManyItems = "PXOAV instances";
          tooManyItemsWereFound = false;
        }
      }
      // Revisa cantidad de Sync: Debe ser maximo 5.
      if (tooManyItemsWereFound)
      {
        Artech.Packages.Patterns.Definition.PatternDefinition pd = Artech.Packages.Patterns.PatternEngine.GetPatternDefinition(new System.Guid("C122F122-4570-4cb8-9119-90000BBAEF35"));
        maxItemsAllowed = MAX_SYN;
        if (!ValidatePatternInstancesQuantity(pd, maxItemsAllowed, showOutput, showStatus, checkingTrialId, model))
        {
          tooManyItems = "PXSynchronization instances";
          tooManyItemsWereFound = false;
        }
      }
      // Revisa cantidad de WebPanels.
      if (tooManyItemsWereFound)
      {
        maxItemsAllowed = 100;
        if (!ValidateWebPanelsQuantity(maxItemsAllowed, showOutput, showStatus, checkingTrialId, model))
        {
          tooManyItems = "WebPanels";
          tooManyItemsWereFound = false;
        }
      }
      // The id is released before any exception is thrown, so a failing check does not keep
      // holding the slot.
      GlobalLicense.ClearCheckingTrialId(checkingTrialId);
      if (!tooManyItemsWereFound)
      {
        string errMsg = 
          "This KB has reached maximun {0} limit to allow PXTools Trial.\r\n" +
          "Must have lower than \"{1}\" {0} to be considered a small project.\r\n" +
          "Please contact to PXTools web site (www.vendor-site.example) to find a Distributor in your Country.\r\n" +
          "If there are no distributors in your country, please contact sales@vendor-site.example";
        // Example: 21 PXWorkWith instances exceed MAX_WWS = 20, so the message is formatted with
        // that category text and 20.
        throw new Artech.Packages.Patterns.PatternApplicationException(string.Format(errMsg, tooManyItems, maxItemsAllowed));
      }
    }
    /// <summary>
    /// Counts transactions whose events source contains the marker text, stopping once the count
    /// exceeds maxQuantity; the collection is enumerated once for the total and again for the scan.
    /// </summary>
    static bool ValidateTransactionsQuantity(int maxQuantity, bool showOutput, int checkingTrialId, Artech.Architecture.Common.Objects.KBModel model)
    {
      int currentQuantity=0;
      int currentCount=0;
      int currentMaximo=0;
      System.Collections.IEnumerable colTrxs = Artech.Genexus.Common.Objects.Transaction.GetAll(model);
      if (showOutput)
        Helper.OutputWindow.WriteLine("Checking Transactions...");
      foreach (Artech.Genexus.Common.Objects.Transaction trx in colTrxs)
        currentQuantity++;
      foreach (Artech.Genexus.Common.Objects.Transaction trx in colTrxs)
      {
        currentMaximo++;
        try
        {
          if (trx.Events.Content.Content.IndexOf("PEXE")!=-1)
            currentCount++;
        }
        catch (PXToolsLicenseException)
        {
          // A license exception raised while reading the events counts the transaction as a match.
          currentCount++;
        }
        catch (Exception) {} // Ignora todo porque en los locals generados puede dar violacion
        if (showOutput)
          Helper.OutputWindow.WriteLine("Checking Transaction..." + trx.Name + " (" + currentMaximo + " of " + currentQuantity + ")..." + currentCount + " of " + maxQuantity + " allowed.");
        // Example: with maxQuantity 30 the scan stops at the 31st matching transaction and the
        // method returns false.
        if (currentCount > maxQuantity)
        {
          if (showOutput)
            Helper.OutputWindow.WriteLine("Checked Transactions..." + "Reached maximun of " + maxQuantity + " allowed.");
          break;
        }
      }
      if (showOutput)
      {
        if (currentCount <= maxQuantity)
          Helper.OutputWindow.WriteLine("Checked Transactions..." + currentCount + " of " + maxQuantity + " allowed.");
      }
      if (currentCount > maxQuantity)
        return false;
      return true;
    }
    /// <summary>
    /// Counts every web panel in the model; the result line is printed when status is requested, or
    /// when this run still owns the shared trial id and the limit is exceeded.
    /// </summary>
    static bool ValidateWebPanelsQuantity(int maxQuantity, bool showOutput, bool showStatus, int checkingTrialId, Artech.Architecture.Common.Objects.KBModel model)
    {
      int currentQuantity=0;
      System.Collections.IEnumerable colWebPanels = Artech.Genexus.Common.Objects.WebPanel.GetAll(model);
      foreach (Artech.Genexus.Common.Objects.WebPanel webpanel in colWebPanels)
        currentQuantity ++;
      if (showOutput)
      {
        if (showStatus || 
          (GlobalLicense.CheckingTrialId == checkingTrialId && currentQuantity > maxQuantity))
          Helper.OutputWindow.WriteLine("Checked WebPanels..." + currentQuantity + " of " + maxQuantity + " allowed.");
      }
      if (currentQuantity > maxQuantity)
        return false;
      return true;
    }
    /// <summary>
    /// Same rule as ValidateWebPanelsQuantity for the instances of one pattern: false only when the
    /// count is above maxQuantity, so exactly maxQuantity instances still pass.
    /// </summary>
    static bool ValidatePatternInstancesQuantity(Artech.Packages.Patterns.Definition.PatternDefinition pattern, int maxQuantity, bool showOutput, bool showStatus, int checkingTrialId, Artech.Architecture.Common.Objects.KBModel model)
    {
      int currentQuantity = 0;
      System.Collections.IEnumerable colPatterns = Artech.Packages.Patterns.Objects.PatternInstance.GetInstances(model, pattern);
      foreach (Artech.Packages.Patterns.Objects.PatternInstance pi in colPatterns)
        currentQuantity ++;
      if (showOutput)
      {
        if (showStatus ||
          (GlobalLicense.CheckingTrialId==checkingTrialId && currentQuantity > maxQuantity))
          Helper.OutputWindow.WriteLine("Checked " + pattern.Name + " Instances..." + currentQuantity + " of " + maxQuantity + " allowed.");
      }
      if (currentQuantity > maxQuantity)
        return false;
      return true;
    }

	}
}
