// The host's part: open OBJECT [TEXT...] opens each part of an object in the editor a package registered for the part's
// type, in a window (under Xvfb where there is no display), as the IDE does; TEXT is typed into the editor's text box.
// It prints what the editor shows, what it marks changed and what it gives the properties window.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.UI.Framework.Editors;
using Artech.Common.Properties;

namespace PXToolsHost
{
	public static partial class Program
	{
		public static void Open(KBModel model, string[] args)
		{
			var obj = model.Objects.GetByName(args[0]).FirstOrDefault() ?? throw new ArgumentException("no object " + args[0]);
			if (!obj.Parts.Any(part => Packages.Any(p => p.Editors.ContainsKey(part.Type)))) throw new ArgumentException("no editor for " + obj.GetType().Name + " " + obj.Name);
			foreach (var part in obj.Parts)
			{
				var editorType = Packages.Select(p => p.Editors.TryGetValue(part.Type, out var t) ? t : null).FirstOrDefault(t => t != null);
				if (editorType == null) continue;
				using (var form = new Form { Text = obj.Name + " - " + part.Name, Width = 640, Height = 400 })
				{
					var editor = (BaseEditor)Activator.CreateInstance(editorType);
					editor.Part = part;
					editor.Dock = DockStyle.Fill;
					editor.Changed += (s, e) => Console.WriteLine("changed " + obj.Name);
					editor.SelectionChanged += (s, e) => ShowSelection(editor.Selection);
					form.Controls.Add(editor);
					form.Show();
					Application.DoEvents();
					Console.WriteLine("opened " + obj.GetType().Name + " " + obj.Name + ": " + part.Name + " in " + editorType.Name);
					var box = Controls(editor).OfType<TextBoxBase>().FirstOrDefault(b => !b.ReadOnly);
					foreach (var text in args.Skip(1))
					{
						box.Focus();
						box.SelectedText = text;
						Application.DoEvents();
					}
					foreach (var shown in Controls(editor).OfType<TextBoxBase>()) Console.WriteLine("shows " + shown.Name + ": " + shown.Text);
					form.Close();
				}
			}
		}

		static System.Collections.Generic.IEnumerable<Control> Controls(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));

		static void ShowSelection(ICollection selection)
		{
			foreach (var selected in selection ?? new object[0])
				Console.WriteLine("selection " + (selected as IDescriptive)?.Type + ": " + string.Join(", ", TypeDescriptor.GetProperties(selected).Cast<PropertyDescriptor>()
					.Where(p => p.IsBrowsable).Select(p => p.Name + "=" + p.Converter.ConvertToInvariantString(p.GetValue(selected)))));
		}
	}
}
