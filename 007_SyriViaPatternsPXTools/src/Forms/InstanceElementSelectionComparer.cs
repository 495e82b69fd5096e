/*
 * Orders ListView rows by the text of one named attribute of the PatternInstanceElement held in
 * each row's Tag.
 */
using System.Collections;
using System.Windows.Forms;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Properties;

namespace SyriVia.Patterns.PXTools.Forms
{
	internal class InstanceElementSelectionComparer : IComparer
	{
		internal enum Column { Name, Description }
		private string m_Attribute;

		public InstanceElementSelectionComparer(string attribute)
		{
			m_Attribute = attribute;
		}

		#region IComparer Members

		public int Compare(object x, object y)
		{
			PatternInstanceElement ix = (PatternInstanceElement)((ListViewItem)x).Tag;
			PatternInstanceElement iy = (PatternInstanceElement)((ListViewItem)y).Tag;

			// string.Compare is culture-sensitive and ranks a null value before any text; a value
			// that is not a string makes the cast throw.
			return string.Compare((string)((PropertiesObject)ix.Attributes)[m_Attribute], (string)((PropertiesObject)iy.Attributes)[m_Attribute]);
		}

		#endregion IComparer Members
	}
}
