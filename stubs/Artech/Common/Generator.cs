// Stand-in for the host IDE's template engine: a template "X.dll" is read from the text template "X.dkt" beside it,
// ASP-style (<% code %>, <%= expression %>, <%@ Property Name="P" Type="T" %>), turned into a C# method, compiled once and run.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Artech.Common.Helpers.Templates.Generator
{
	public partial class GeneratorParameters : Dictionary<string, object>
	{
		/// <summary>The values by name, as the template's Property directives read them.</summary>
		public GeneratorParameters Properties => this;
	}

	public static class Generator
	{
		static readonly Dictionary<string, MethodInfo> s_Compiled = new Dictionary<string, MethodInfo>();

		public static string GenerateToString(string templatePath, GeneratorParameters parameters, out List<string> errors)
		{
			errors = new List<string>();
			var method = Compile(Path.ChangeExtension(templatePath, ".dkt"), errors);
			if (method == null) return string.Empty;
			var output = new StringBuilder();
			try { method.Invoke(null, new object[] { output, parameters }); }
			catch (TargetInvocationException ex) { errors.Add(ex.InnerException.Message); }
			return output.ToString();
		}

		static MethodInfo Compile(string file, List<string> errors)
		{
			if (s_Compiled.TryGetValue(file, out var cached)) return cached;
			if (!File.Exists(file)) { errors.Add("Template not found: " + file); return null; }
			var text = File.ReadAllText(file);
			var code = new StringBuilder();
			var usings = new StringBuilder("using System; using System.Collections.Generic; using System.Linq; using System.Text; using System.Xml;\n");
			foreach (Match m in Regex.Matches(text, @"<%@\s*Import\s+Namespace=""([^""]+)""\s*%>")) usings.Append("using " + m.Groups[1].Value + ";\n");
			foreach (Match m in Regex.Matches(text, @"<%@\s*Property\s+Name=""(\w+)""\s+Type=""([^""]+)""\s*%>"))
				code.AppendFormat("{1} {0} = ({1})(parameters.ContainsKey(\"{0}\") ? parameters[\"{0}\"] : default({1}));\n", m.Groups[1].Value, m.Groups[2].Value);
			text = Regex.Replace(text, @"<%@[^%]*%>\r?\n?", "");
			int pos = 0;
			foreach (Match m in Regex.Matches(text, @"<%(=?)(.*?)%>", RegexOptions.Singleline))
			{
				code.AppendFormat("output.Append(@\"{0}\");\n", text.Substring(pos, m.Index - pos).Replace("\"", "\"\""));
				code.Append(m.Groups[1].Value == "=" ? "output.Append(" + m.Groups[2].Value + ");\n" : m.Groups[2].Value + "\n");
				pos = m.Index + m.Length;
			}
			code.AppendFormat("output.Append(@\"{0}\");\n", text.Substring(pos).Replace("\"", "\"\""));
			var source = usings + "public static class DktTemplate { public static void Run(StringBuilder output, Artech.Common.Helpers.Templates.Generator.GeneratorParameters parameters) {\n" + code + "} }";
			var options = new CompilerParameters { GenerateInMemory = true };
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.Location.Length > 0))
				options.ReferencedAssemblies.Add(a.Location);
			using (var provider = new Microsoft.CSharp.CSharpCodeProvider())
			{
				var result = provider.CompileAssemblyFromSource(options, source);
				if (result.Errors.HasErrors)
				{
					foreach (CompilerError e in result.Errors) if (!e.IsWarning) errors.Add(Path.GetFileName(file) + "(" + e.Line + "): " + e.ErrorText);
					return null;
				}
				return s_Compiled[file] = result.CompiledAssembly.GetType("DktTemplate").GetMethod("Run");
			}
		}
	}
}

namespace Artech.Packages.Patterns
{
	public static class DefaultProvider
	{
		public static void PrepareTemplateParameters(Artech.Common.Helpers.Templates.Generator.GeneratorParameters parameters) { }
	}
}
