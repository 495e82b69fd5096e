using SyriVia.Patterns.PXTools.License;
using Xunit;

namespace PXTools.Tests
{
	public class LicenseTests
	{
		[Fact]
		public void CheckLicenseRefusesWithoutALicence()
		{
			var model = Host.Load("Sample/KB.xml");
			var ex = Assert.Throws<PXToolsLicenseException>(() => License.CheckLicense(true, model));
			Assert.StartsWith("License Error.", ex.Message);
		}
	}
}
