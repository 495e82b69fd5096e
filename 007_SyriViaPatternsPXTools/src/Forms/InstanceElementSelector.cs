/*
 * Shows a modal list of pattern instance elements picked from a root element by an XML path, and
 * returns the one the user chooses. SelectOne creates the form, fills the list through
 * PopulateList and opens it as a dialog. A double-click on a row closes it with OK, and
 * PopulateResult then reads the chosen element back from the selected row's Tag. Each row shows
 * two attributes of its element, named by the caller, and clicking a column header re-sorts the
 * rows by the matching attribute. Any other way of closing the dialog yields null.
 */
using System.Collections;
using System.Collections.Generic;
using Artech.Common.Properties;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXTools.Forms
{
	public class InstanceElementSelector : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView lstElements;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ColumnHeader lstvColumnName;
		private System.Windows.Forms.ColumnHeader lstvColumnDescription;
		/// <summary>
		/// These are set only by the constructor, and both PopulateList and the column sorters read
		/// them, so they stay fixed while the form is open.
		/// </summary>
		private PatternInstanceElement m_RootElement;
		private string m_XmlPath;
		private string m_AttributeName;
		private string m_AttributeDescription;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lstElements = new System.Windows.Forms.ListView();
			this.lstvColumnName = new System.Windows.Forms.ColumnHeader();
			this.lstvColumnDescription = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lstElements
			// 
			this.lstElements.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstElements.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.lstvColumnName,
																						  this.lstvColumnDescription});
			this.lstElements.FullRowSelect = true;
			this.lstElements.GridLines = true;
			this.lstElements.HideSelection = false;
			this.lstElements.Location = new System.Drawing.Point(12, 12);
			this.lstElements.MultiSelect = false;
			this.lstElements.Name = "lstElements";
			this.lstElements.Size = new System.Drawing.Size(368, 304);
			this.lstElements.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lstElements.TabIndex = 0;
			this.lstElements.UseCompatibleStateImageBehavior = false;
			this.lstElements.View = System.Windows.Forms.View.Details;
			// 
			// lstvColumnName
			// 
			this.lstvColumnName.Text = "Name";
			this.lstvColumnName.Width = 148;
			// 
			// lstvColumnDescription
			// 
			this.lstvColumnDescription.Width = 216;
			// 
			// InstanceElementSelector
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(392, 328);
			this.Controls.Add(this.lstElements);
			this.Name = "InstanceElementSelector";
			this.Text = "InstanceElementSelector";
			this.ResumeLayout(false);

		}
		#endregion

		public InstanceElementSelector(PatternInstanceElement rootElement, string xmlPath, string attributeName, string attributeDescription)
		{
			m_RootElement = rootElement;
			m_XmlPath = xmlPath;
			m_AttributeName = attributeName;
			m_AttributeDescription = attributeDescription;

			// The handlers are attached after InitializeComponent because lstElements does not
			// exist until that call creates it.
			InitializeComponent();
			this.lstElements.DoubleClick += new System.EventHandler(this.lstElements_DoubleClick);
			this.lstElements.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lstElements_ColumnClick);
		}
		public static PatternInstanceElement SelectOne(PatternInstanceElement rootElement, string xmlPath, string attributeName, string attributeDescription)
		{
			InstanceElementSelector ies = new InstanceElementSelector(rootElement, xmlPath, attributeName, attributeDescription);
			ies.PopulateList();

			if (ies.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				return ies.PopulateResult();
			}
			return null;
		}

		private void lstElements_DoubleClick(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		private void PopulateList()
		{
			this.lstElements.Items.Clear();
			IEnumerable<PatternInstanceElement> eleElements = m_RootElement.SelectElements(m_XmlPath);
			System.Windows.Forms.ListViewItem lviCurrent;
			// Each element becomes one row, with the name attribute as its text, the description
			// attribute as its single sub-item, and the element itself in Tag so it can be
			// returned without a lookup.
			foreach (PatternInstanceElement eleCurrent in eleElements)
			{
				lviCurrent = new System.Windows.Forms.ListViewItem();
				lviCurrent.Text = (string)eleCurrent.Attributes[m_AttributeName];
				lviCurrent.SubItems.Add((string)eleCurrent.Attributes[m_AttributeDescription]);
				lviCurrent.Tag = eleCurrent;
				this.lstElements.Items.Add(lviCurrent);
			}
		}

		private PatternInstanceElement PopulateResult()
		{
			// MultiSelect is off, so at most one row is selected; if none is, null is returned.
			if (this.lstElements.SelectedItems.Count > 0)
			{
				return (PatternInstanceElement)this.lstElements.SelectedItems[0].Tag;
			}
			return null;
		}

		private void lstElements_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			switch (e.Column)
			{
				case (int)InstanceElementSelectionComparer.Column.Name:
					this.lstElements.ListViewItemSorter = new InstanceElementSelectionComparer(m_AttributeName);
					break;
				case (int)InstanceElementSelectionComparer.Column.Description:
					this.lstElements.ListViewItemSorter = new InstanceElementSelectionComparer(m_AttributeDescription);
					break;
			}
			// Sort runs on every header click, even for a column matching neither case, and then
			// uses whatever sorter is already set.
			this.lstElements.Sort();
		}
	}
}
