/*
 * Declares an exception type for license errors in this package, built on ApplicationException,
 * with the usual message, inner-exception and serialization constructors.
 */
using System;
using System.Runtime.Serialization;

namespace SyriVia.Patterns.PXTools.License
{
	public class PXToolsLicenseException : ApplicationException
	{
		#region Constructors

		public PXToolsLicenseException() :
			base()
		{
		}

		public PXToolsLicenseException(string message) :
			base(message)
		{
		}

		/// <summary>
		/// Keeps the original cause as InnerException, so callers can wrap a lower-level failure
		/// without losing it.
		/// </summary>
		public PXToolsLicenseException(string message, Exception inner) :
			base(message, inner)
		{
		}

		protected PXToolsLicenseException(SerializationInfo info, StreamingContext context) :
			base()
		{
		}
		#endregion
	}
}
