using System;

namespace SyriVia.Patterns.PXTools.Helper
{
	public static class TextFunctions
	{
		/// <summary>
		/// Indent the source with spaces and tabs
		/// </summary>
		/// <param name="source">The source text to indent</param>
		/// <param name="tabs">The ammount of tabs (\t) to indent</param>
		/// <param name="spaces">The ammount of spaces to indent</param>
		/// <returns>The new source identated</returns>
		public static string Indent(string source, int tabs, int spaces)
		{
			String identation = "";
			// Zero or negative counts add nothing.
			for (var j = 1; j <= tabs; j++)
			{
				identation += "\t";
			}
			for (var j = 1; j <= spaces; j++)
			{
				identation += " ";
			}
            return identation + source.Replace("\r\n", "\r\n" + identation);
		}

		public static string Indent(string source)
		{
			return Indent(source, 1, 0);
		}

		/// <summary>
		/// Indent the source with spaces and tabs
		/// </summary>
		/// <param name="source">The source text to indent</param>
		/// <param name="tabs">The ammount of tabs (\t) to indent</param>
		/// <returns>The new source identated</returns>
		public static string Indent(this string source, int tabs)
		{
			return Indent(source, tabs, 0);
		}

	}
}
