using System;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.UI.Framework.Services;
using Artech.Packages.Patterns.Definition;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Specification;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXTools.Forms
{
	/// <summary>
	/// Names the templates groups of the pattern settings. A new group gets a free name at once;
	/// a rename asks for the new name in this dialog and carries it to the instances whose
	/// "templatesGroup" points at the group.
	/// </summary>
	public class TemplateGroupNameManager : System.Windows.Forms.Form
	{
		private const string k_NewGroupName = "TemplatesGroup";

		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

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
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(12, 15);
			this.lblName.Name = "lblName";
			this.lblName.TabIndex = 0;
			this.lblName.Text = "Name:";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(60, 12);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(240, 20);
			this.txtName.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(144, 44);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(225, 44);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// TemplateGroupNameManager
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(312, 79);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TemplateGroupNameManager";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rename Template Group";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public TemplateGroupNameManager(string groupName)
		{
			InitializeComponent();
			this.txtName.Text = groupName;
		}

		/// <summary>
		/// The name typed in the dialog, without surrounding spaces.
		/// </summary>
		public string GroupName
		{
			get { return this.txtName.Text.Trim(); }
		}

		/// <summary>
		/// Gives a new TemplatesGroup element the first free name of "TemplatesGroup1",
		/// "TemplatesGroup2", ... among the groups beside it.
		/// </summary>
		public static void New(PatternInstanceElement element)
		{
			int counter = 1;
			while (IsNameUsed(k_NewGroupName + counter, element))
			{
				counter++;
			}
			element.Attributes["Name"] = k_NewGroupName + counter;
		}

		/// <summary>
		/// Asks for the new name of the group. An accepted name that is not empty, differs from the
		/// old one and no other group has becomes the group's name, and every instance of the
		/// pattern whose "templatesGroup" is the old name is changed to the new one and saved.
		/// </summary>
		public static void Rename(string groupName, PatternInstanceElement element)
		{
			TemplateGroupNameManager manager = new TemplateGroupNameManager(groupName);
			if (manager.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				return;
			}
			string newName = manager.GroupName;
			if (newName == string.Empty || newName == groupName)
			{
				return;
			}
			if (IsNameUsed(newName, element))
			{
				OutputWindow.ErrorLine(String.Format("Templates Group {0} already exists.", newName));
				return;
			}
			element.Attributes["Name"] = newName;

			PatternDefinition patternDefinition = element.Specification.PatternDefinition;
			KBModel model = UIServices.KB.CurrentModel;
			SpecificationType instanceType = patternDefinition.InstanceSpecification.FindType("Instance");
			List<Global.Trio<string, string, string>> conditions = new List<Global.Trio<string, string, string>>();
			conditions.Add(new Global.Trio<string, string, string>("templatesGroup", "Is Equal", groupName));
			int replaced = Global.ReplaceInstances(PatternInstance.GetInstances(model, patternDefinition), instanceType, conditions, "templatesGroup", newName, model);
			OutputWindow.WriteLine(String.Format("Templates Group {0} renamed to {1}; {2} instance(s) updated.", groupName, newName, replaced));
		}

		/// <summary>
		/// Whether another TemplatesGroup beside the element already has the name.
		/// </summary>
		private static bool IsNameUsed(string name, PatternInstanceElement element)
		{
			foreach (PatternInstanceElement group in element.Parent.Children)
			{
				if (group != element && group.Type == "TemplatesGroup" && (string)group.Attributes["Name"] == name)
				{
					return true;
				}
			}
			return false;
		}
	}
}
