// Stand-in for the host IDE's API: a part's text as the bytes it is stored in. Kept internal (visible to the package
// that calls it), so that "Convert" stays System.Convert in the files that use both namespaces.
using System.Runtime.CompilerServices;
using System.Text;
using Artech.Architecture.Common.Objects;

[assembly: InternalsVisibleTo("SyriVia.Packages.PXTools.InstallerManager")]

namespace Artech.Common.Helpers
{
	internal static class Convert
	{
		public static byte[] ToByteArray(string text, KBObjectPart part) => Encoding.UTF8.GetBytes(text ?? "");
		public static string ToString(byte[] data, KBObjectPart part) => data == null ? null : Encoding.UTF8.GetString(data);
	}
}
