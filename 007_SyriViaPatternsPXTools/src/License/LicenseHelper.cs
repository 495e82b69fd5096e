/*
 * Declares two license enumerations: the state of a license check, and which license operation to
 * perform.
 */
using DeployLX.Licensing.v3;
using System.Windows.Forms;
using Artech.Architecture.Common.Objects;
using Artech.Common.Helpers;
using System.Security;

namespace SyriVia.Patterns.PXTools.License
{
    public enum CheckLicenseStatus
    {
        Waiting, Complete, Failed
    };

    public enum LicenseAction
    {
        Check, Deactivate, RemoveFile, GetNewSerialNumber, ResetCache
        , ClearSerialActivation
    }
}
