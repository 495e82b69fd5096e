// Stand-in for the host IDE's API: the element tree part of pattern data (an instance's or the settings'), as a base-part view.
using System.Collections.Generic;

namespace Artech.Packages.Patterns.Objects
{
	public partial class PatternBasePart
	{
		readonly PatternInstancePart m_Part;
		PatternBasePart(PatternInstancePart part) { m_Part = part; }
		public static explicit operator PatternBasePart(PatternInstancePart part) => part == null ? null : new PatternBasePart(part);
		public PatternInstanceElement RootElement => m_Part.RootElement;
		public List<PatternInstanceElement> SelectElements(string xpath) => m_Part.SelectElements(xpath);
	}
}
