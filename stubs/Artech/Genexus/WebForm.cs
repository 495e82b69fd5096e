// Stand-in for the host IDE's API: builds the HTML of web form controls.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Artech.Genexus.Common.Helpers
{
	public static class WebForm
	{
		static string Props(IDictionary<string, object> properties) =>
			properties == null ? "" : string.Concat(properties.Where(p => p.Value != null).Select(p => " " + p.Key + "=\"" + p.Value + "\""));

		static string Control(string tag, string type, string name, string themeClass, IDictionary<string, object> properties, string extra = "") =>
			"<" + tag + " type=\"" + type + "\" name=\"" + name + "\"" + (string.IsNullOrEmpty(themeClass) ? "" : " class=\"" + themeClass + "\"") + extra + Props(properties) + "/>";

		public static string BeginTable(string name, string themeClass, int? cellSpacing, int? cellPadding) => BeginTable(name, themeClass, cellSpacing, cellPadding, null);
		public static string BeginTable(string name, string themeClass, int? cellSpacing, int? cellPadding, IDictionary<string, object> properties) =>
			"<TABLE" + (string.IsNullOrEmpty(name) ? "" : " id=\"" + name + "\"") + (string.IsNullOrEmpty(themeClass) ? "" : " class=\"" + themeClass + "\"") +
			(cellSpacing.HasValue ? " cellspacing=\"" + cellSpacing + "\"" : "") + (cellPadding.HasValue ? " cellpadding=\"" + cellPadding + "\"" : "") + Props(properties) + ">";
		public static string EndTable() => "</TABLE>";
		public static string TextBlock(string name, string themeClass, string text) => Control("gxTextBlock", "textblock", name, themeClass, null, " caption=\"" + text + "\"");
		public static string Image(string name, string themeClass, string imageName, string clickEvent, string tooltipText) =>
			Control("gxImage", "image", name, themeClass, null, " src=\"" + imageName + "\"" + (clickEvent == null ? "" : " event=\"" + clickEvent + "\"") + " tooltip=\"" + tooltipText + "\"");
		public static string Variable(string name) => Variable(name, null, null, null);
		public static string Variable(string name, string themeClass, string title, IDictionary<string, object> properties) => Control("gxVariable", "variable", "&" + name, themeClass, properties, title == null ? "" : " title=\"" + title + "\"");
		public static string Attribute(string name, string themeClass, string title, IDictionary<string, object> properties) => Control("gxAttribute", "attribute", name, themeClass, properties, title == null ? "" : " title=\"" + title + "\"");
		public static string GridVariable(string name, string themeClass, string title, bool visible, ControlInfo controlInfo, IDictionary<string, object> properties) =>
			Control("gxVariable", "variable", "&" + name, themeClass, properties, " title=\"" + title + "\" visible=\"" + visible + "\"");
		public static string GridAttribute(string name, string themeClass, string title, bool visible, ControlInfo controlInfo, IDictionary<string, object> properties) =>
			Control("gxAttribute", "attribute", name, themeClass, properties, " title=\"" + title + "\" visible=\"" + visible + "\"");
		public static string Button(string name, string themeClass, string caption, string eventName) => Button(name, themeClass, caption, eventName, null);
		public static string Button(string name, string themeClass, string caption, string eventName, IDictionary<string, object> properties) =>
			Control("gxButton", "button", name, themeClass, properties, " caption=\"" + caption + "\" event=\"" + eventName + "\"");
	}
}
