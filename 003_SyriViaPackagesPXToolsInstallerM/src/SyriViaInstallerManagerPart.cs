/*
 * Defines a KB object part that holds one RTF text string, which is converted to and from bytes
 * when the part is serialized.
 */
using System;
using System.Runtime.InteropServices;
using Artech.Architecture.Common.Objects;
using Artech.Common.Helpers;
using Artech.Common.Properties;
using Artech.Architecture.Common.Descriptors;
using Artech.Udm.Framework;


namespace SyriVia.Packages.PXTools.InstallerManager
{
	[KBObjectPartDescriptor("SyriViaInstallerManager", "SyriVia.Packages.PXTools.InstallerManager.Resources, document")]
	[Guid("C122F122-4570-4cb8-9119-90000BBAEF44")]
	public class SyriViaInstallerManagerPart : KBObjectPart
	{
    /// <summary>
    /// Filled by DeserializeData. Reads go through RtfText so that pending deserialization runs
    /// first.
    /// </summary>
    string _rtfText;

    public SyriViaInstallerManagerPart(KBObject kbObject) : base((typeof(SyriViaInstallerManagerPart)).GUID, kbObject)
		{
		}

		
		public override string Name
		{
			get
			{
				return "SyriViaInstallerManagerPart";
			}
			// The setter ignores assignments, so the name stays fixed.
			set
			{
			}
		}
		
    public string RtfText
    {
      get
      {
        // Loads stored data before the first read. A part with no stored text returns an empty
        // string.
        EnsureDeserialization();
        if (_rtfText == null)
        {
          _rtfText = "";
        }
        return _rtfText;
      }
      set
      {
        _rtfText = value;
        // Marks the part as updated so that the new text counts as a change.
        this.SetModeModified(Entity.Modification.Update);
      }
    }

    protected override byte[] SerializeData()
    {
      // Goes through the getter, so stored data is loaded first and a null text is serialized as
      // an empty string.
      return Artech.Common.Helpers.Convert.ToByteArray(RtfText, this);
    }

    protected override void DeserializeData(Byte[] data)
    {
      _rtfText = Artech.Common.Helpers.Convert.ToString(data, this);
    }
  }
}
