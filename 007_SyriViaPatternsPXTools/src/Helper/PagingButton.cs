/*
 * Describes the grid paging buttons (First, Previous, Next, Last, Rows, Page) whose captions and
 * images come from the paging-button nodes of the general configuration. Factory methods read
 * those nodes and build a button with a control name, an event name and the names of the
 * current-page and page-count variables, optionally prefixed with the grid name. A button then
 * supplies the code that changes the current page, the condition under which it is enabled, and
 * its HTML image.
 */
using System;
using System.Collections;
using System.Xml;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXTools.Helper
{
	// ------------------------------------------------------------
	// Class: PagingButton
	// ------------------------------------------------------------
	public class PagingButton
	{
		// Constructors
		public PagingButton(string name, string caption, string image, string disabledImage, string pagingProgrammingStyle, string gridName, string usePagingButtons, bool includeGridNameInControlVariables)
		{
			
			m_InternalName = name;
			// Example: name "Next", grid "Grid1", include true gives "imgGrid1Next". The event is
			// "imgGrid1Next.Click" when usePagingButtons is "Template Elements", otherwise
			// "Grid1.OnNextPage".
			m_Name = "img" + (includeGridNameInControlVariables ? gridName : "") + name;
			if (usePagingButtons=="Template Elements")
			{
				m_EventName = m_Name + ".Click";
			}
			else
			{
				m_EventName = gridName + ".On" + m_InternalName + "Page";
			}
			m_Caption = caption;
			m_Image = image;
			m_DisabledImage = disabledImage;
			m_PagingProgrammingStyle = pagingProgrammingStyle;
			m_GridName = gridName;

			// Without the prefix the field defaults "CurrentPage" and "GridPages" stay, so two
			// grids on one form would share them.
			if (includeGridNameInControlVariables)
			{
				m_CurrentPageVariableName = gridName + "CurrentPage";
				m_GridPagesVariableName = gridName + "GridPages";
			}
		}

		/// <summary>
		/// Returns only the four scrolling buttons, in configuration order; a missing Caption,
		/// Image or DisabledImage element becomes "".
		/// </summary>
		public static ArrayList ScrollButtons(string pagingProgrammingStyle, string gridName, string usePagingButtons, bool includeGridNameInControlVariables)
		{
			ArrayList result = new ArrayList();
			string name;
			string caption, image;
			string disabledImage;
			foreach (XmlNode node in GlobalConfigGeneral.Config.PagingButtons())
			{
				name = node.Name;
				if (name=="First" || name=="Previous" || name=="Next" || name=="Last")
				{
					caption = (node.SelectSingleNode("Caption")!=null ? node.SelectSingleNode("Caption").InnerText : "");
					image = (node.SelectSingleNode("Image")!=null ? node.SelectSingleNode("Image").InnerText : "");
					disabledImage = (node.SelectSingleNode("DisabledImage")!=null ? node.SelectSingleNode("DisabledImage").InnerText : "");
					result.Add(new PagingButton(name, caption, image, disabledImage, pagingProgrammingStyle, gridName, usePagingButtons, includeGridNameInControlVariables));
				}
			}
			return result;
		}

		public static PagingButton FirstButton(string pagingProgrammingStyle, string gridName, string usePagingButtons, bool includeGridNameInControlVariables)
		{
			return UniqueButton("First", pagingProgrammingStyle, gridName, usePagingButtons, includeGridNameInControlVariables);
		}

		public static PagingButton PreviousButton(string pagingProgrammingStyle, string gridName, string usePagingButtons, bool includeGridNameInControlVariables)
		{
			return UniqueButton("Previous", pagingProgrammingStyle, gridName, usePagingButtons, includeGridNameInControlVariables);
		}

		public static PagingButton NextButton(string pagingProgrammingStyle, string gridName, string usePagingButtons, bool includeGridNameInControlVariables)
		{
			return UniqueButton("Next", pagingProgrammingStyle, gridName, usePagingButtons, includeGridNameInControlVariables);
		}

		public static PagingButton LastButton(string pagingProgrammingStyle, string gridName, string usePagingButtons, bool includeGridNameInControlVariables)
		{
			return UniqueButton("Last", pagingProgrammingStyle, gridName, usePagingButtons, includeGridNameInControlVariables);
		}

		public static PagingButton RowsButton(string pagingProgrammingStyle, string gridName, string usePagingButtons, bool includeGridNameInControlVariables)
		{
			return UniqueButton("Rows", pagingProgrammingStyle, gridName, usePagingButtons, includeGridNameInControlVariables);
		}

		public static PagingButton PageButton(string pagingProgrammingStyle, string gridName, string usePagingButtons, bool includeGridNameInControlVariables)
		{
			return UniqueButton("Page", pagingProgrammingStyle, gridName, usePagingButtons, includeGridNameInControlVariables);
		}

		/// <summary>
		/// Stops at the first configuration node whose element name equals uniqueName.
		/// </summary>
		private static PagingButton UniqueButton(string uniqueName, string pagingProgrammingStyle, string gridName, string usePagingButtons, bool includeGridNameInControlVariables)
		{
			string name = "", caption="", image="", disabledImage="";
			foreach (XmlNode node in GlobalConfigGeneral.Config.PagingButtons())
			{
				name = node.Name;
				if (name==uniqueName)
				{
					caption = (node.SelectSingleNode("Caption")!=null ? node.SelectSingleNode("Caption").InnerText : "");
					image = (node.SelectSingleNode("Image")!=null ? node.SelectSingleNode("Image").InnerText : "");
					disabledImage = (node.SelectSingleNode("DisabledImage")!=null ? node.SelectSingleNode("DisabledImage").InnerText : "");
					break;
				}
			}
			return new PagingButton(name, caption, image, disabledImage, pagingProgrammingStyle, gridName, usePagingButtons, includeGridNameInControlVariables);
		}

		// Accessors
		public string Name {
			get {
				return m_Name;
			}
		}

		public string EventName {
			get {
				return m_EventName;
			}
		}

		public string Caption {
			get {
				return m_Caption;
			}
		}

		public string Image {
			get {
				return m_Image;
			}
		}

		public string DisabledImage {
			get {
				return m_DisabledImage;
			}
		}

		/// <summary>
		/// Example: "imgGrid1Next" gives "imgGrid1NextPage()".
		/// </summary>
		public string PagingMethod {
			get {
				return m_Name+"Page()";
			}
		}

		/// <summary>
		/// Rows and Page buttons have no condition and throw here.
		/// </summary>
		public PagingButtonCondition EnabledCondition {
			get {
				switch (m_InternalName)
				{
					case "First": case "Previous":
						return PagingButtonCondition.NotAtStart;
					case "Next": case "Last":
						return PagingButtonCondition.NotAtEnd;
					default:
						throw new System.ApplicationException("Unexpected paging action: "+m_InternalName);
				}
			}
		}

		/// <summary>
		/// Builds the statements run on a click. Example for Next on "Grid1": "If
		/// &amp;Grid1CurrentPage &lt; &amp;Grid1GridPages", then increment, then "EndIf"; the
		/// "GeneXus" style also calls Grid1.NextPage() inside the If. Previous only decrements
		/// above page 1. First sets 1 and Last sets the page count, with no guard. Rows and Page
		/// throw.
		/// </summary>
		public string CurrentPageChange()
		{
			string res = "";
			switch (m_InternalName)
			{
				case "First":
					res = res + "&" + m_CurrentPageVariableName + " = 1";
					if (m_PagingProgrammingStyle == "GeneXus")
					{
						res = res + "\r\n" + m_GridName + ".FirstPage()";
					}
					break;
				case "Previous":
					res = res + "If &" + m_CurrentPageVariableName + " > 1\r\n\t&" + m_CurrentPageVariableName + " -= 1\r\n";
					if (m_PagingProgrammingStyle == "GeneXus")
					{
						res = res + "   " + m_GridName + ".PreviousPage()\r\n";
					}
					res = res + "EndIf";
					break;
				case "Next":
					res = res + "If &" + m_CurrentPageVariableName + " < &" + m_GridPagesVariableName + "\r\n\t&" + m_CurrentPageVariableName + " += 1\r\n";
					if (m_PagingProgrammingStyle == "GeneXus")
					{
						res = res + "   " + m_GridName + ".NextPage()\r\n";
					}
					res = res + "EndIf";
					break;
				case "Last":
					res = res + "&" + m_CurrentPageVariableName + " = &" + m_GridPagesVariableName + "";
					if (m_PagingProgrammingStyle == "GeneXus")
					{
						res = res + "\r\n" + m_GridName + ".LastPage()";
					}
					break;
				default:
					throw new System.ApplicationException("Unexpected paging action: "+m_InternalName);
			}
			return res;
		}

		public string ToHtmlImage()
		{
			// The control name, the PagingButtons theme, the caption and the enabled image go to
			// PXTForm.Image; a line break is appended.
			return PXTForm.Image(m_Name, GlobalConfigGeneral.Config.Theme("PagingButtons"), m_Caption, m_Image) + "\r\n";
		}

		/// <summary>
		/// NotAtStart is used for First and Previous, NotAtEnd for Next and Last; None is never
		/// returned by EnabledCondition.
		/// </summary>
		public enum PagingButtonCondition
		{
			None,
			NotAtStart,
			NotAtEnd
		}
		// Instance variables
		private String m_Name;
		private String m_EventName;
		/// <summary>
		/// The configuration element name, which the switch statements test; m_Name is the prefixed
		/// control name.
		/// </summary>
		private String m_InternalName;
		private String m_Caption;
		private String m_Image;
		private String m_DisabledImage;
		private String m_PagingProgrammingStyle;
		private String m_GridName;
		private String m_CurrentPageVariableName = "CurrentPage";
		private String m_GridPagesVariableName = "GridPages";
	} // End class PagingButton
}
