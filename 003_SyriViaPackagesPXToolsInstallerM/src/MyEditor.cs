/*
 * Shows the part's RTF text in a RichTextBox and writes every edit back to the part, marking the
 * document as changed. It publishes the current text selection as a SelectionProxy so that the
 * font, colors and alignment of the selected text can be edited through it. The controls are built
 * in InitializeComponent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.UI.Framework.Editors;
using Artech.Common.Properties;

namespace SyriVia.Packages.PXTools.InstallerManager
{
	public class MyEditor : BaseEditor
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RichTextBox textBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox PXToolsVersionBox;

		public MyEditor()
		{
			InitializeComponent();
		}

		#region Editor implementation

		public SyriViaInstallerManagerPart SyriViaInstallerManagerPart
		{
			// Null when the part is not a SyriViaInstallerManagerPart, and RtfText would then
			// throw.
			get { return this.Part as SyriViaInstallerManagerPart; }
		}

		public string RtfText
		{
			get { return this.SyriViaInstallerManagerPart.RtfText; }
			set { this.SyriViaInstallerManagerPart.RtfText = value; }
		}

		/// <summary>
		/// The text is loaded before the handlers are attached, so setting Rtf here does not raise
		/// TextChanged or mark the document as changed.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.Initialize();
			textBox.Rtf = this.RtfText;
			AttachToEvents();
		}

		private void AttachToEvents()
		{
			this.textBox.TextChanged += new EventHandler(textBox_TextChanged);
			this.textBox.SelectionChanged += new EventHandler(textBox_SelectionChanged);
		}

		/// <summary>
		/// Each change copies the whole RTF content back to the part, not just the edited portion.
		/// </summary>
		private void textBox_TextChanged(object sender, EventArgs e)
		{
			this.RtfText = textBox.Rtf;
			this.DocumentChanged(null);
		}

		private void textBox_SelectionChanged(object sender, EventArgs e)
		{
			// The selection is always a list holding a single proxy for the text box.
			List<object> ctrlSel = new List<object>(1);
			ctrlSel.Add(new SelectionProxy(this.textBox));
			this.SetSelection(ctrlSel, null);
		}


		/// <summary>
		/// This is left empty, so the view is not refreshed from the part after it loads.
		/// </summary>
		public override void UpdateView()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.textBox = new System.Windows.Forms.RichTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.PXToolsVersionBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox.EnableAutoDragDrop = true;
			this.textBox.Location = new System.Drawing.Point(0, 0);
			this.textBox.Name = "textBox";
			this.textBox.ShowSelectionMargin = true;
			this.textBox.Size = new System.Drawing.Size(397, 265);
			this.textBox.TabIndex = 0;
			this.textBox.Text = "";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(39, 68);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "PXTools Version:";
			// 
			// PXToolsVersionBox
			// 
			this.PXToolsVersionBox.Location = new System.Drawing.Point(151, 68);
			this.PXToolsVersionBox.Name = "PXToolsVersionBox";
			this.PXToolsVersionBox.ReadOnly = true;
			this.PXToolsVersionBox.Size = new System.Drawing.Size(100, 20);
			this.PXToolsVersionBox.TabIndex = 2;
			// 
			// MyEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.PXToolsVersionBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox);
			this.Name = "MyEditor";
			this.Size = new System.Drawing.Size(397, 265);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Holds no values of its own. Each property reads or writes the text box's current
		/// selection at the moment it is accessed, not the selection that existed when the proxy
		/// was created.
		/// </summary>
		public class SelectionProxy : IDescriptive
		{
			private RichTextBox container;

			public SelectionProxy(RichTextBox container)
			{
				this.container = container;
			}
			public Font SelectionFont
			{
				get { return container.SelectionFont; }
				set { container.SelectionFont = value; }
			}
			public Color SelectionColor
			{
				get { return container.SelectionColor; }
				set { container.SelectionColor = value; }
			}
			public Color SelectionBackColor
			{
				get { return container.SelectionBackColor; }
				set { container.SelectionBackColor = value; }
			}
			public HorizontalAlignment SelectionAlignment
			{
				get { return container.SelectionAlignment; }
				set { container.SelectionAlignment = value; }
			}

			#region IDescriptive Members

			/// <summary>
			/// Browsable(false) hides this property and Type from property grids, leaving the four
			/// selection properties visible.
			/// </summary>
			[Browsable(false)]
			public string Description
			{
				get { return string.Empty; }
			}

			[Browsable(false)]
			public string Type
			{
				get { return "Selected text"; }
			}

			bool IDescriptive.IsReadOnly
			{
				get { return false; }
			}

			#endregion
		}


		#endregion

	}
}
