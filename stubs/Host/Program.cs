// The host's part: a console program that plays the IDE. It loads the knowledge base, initializes the packages,
// registers the patterns and carries out one thing a user does with them, prints the result and saves the KB.
//   mono PXToolsHost.exe KB.xml VERB ARGS
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.UI.Framework.Packages;
using Artech.Architecture.UI.Framework.Services;
using Artech.Common.Collections;
using Artech.Common.Framework.Commands;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Definition;
using Artech.Packages.Patterns.Engine;
using Artech.Packages.Patterns.Objects;

namespace PXToolsHost
{
	public static partial class Program
	{
		public static List<AbstractPackageUI> Packages { get; } = new List<AbstractPackageUI>();

		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: PXToolsHost.exe KB.xml VERB ARGS (verbs: " + string.Join(", ", Verbs.Keys) + ")");
				return 2;
			}
			try
			{
				Start();
				var model = KBFile.Load(args[0]);
				UIServices.KB.CurrentModel = model;
				if (!Verbs.TryGetValue(args[1], out var verb)) throw new ArgumentException("unknown verb " + args[1]);
				verb(model, args.Skip(2).ToArray());
				KBFile.Save(model, args[0]);
				return 0;
			}
			catch (Exception ex)
			{
				while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
				Console.WriteLine(ex.GetType().Name + ": " + ex.Message);
				return 1;
			}
		}

		static bool s_Started;

		/// <summary>Loads the plug-ins beside the host: packages are initialized, pattern definitions registered.</summary>
		public static void Start()
		{
			if (s_Started) return;
			s_Started = true;
			var dir = AppDomain.CurrentDomain.BaseDirectory;
			foreach (var file in Directory.GetFiles(dir, "SyriVia.*.dll")) Assembly.LoadFrom(file);
			foreach (var file in Directory.Exists(Path.Combine(dir, "Definitions")) ? Directory.GetFiles(Path.Combine(dir, "Definitions"), "*.xml", SearchOption.AllDirectories) : new string[0])
				if (Path.GetFileName(Path.GetDirectoryName(file)) != "Templates") PatternEngine.Register(file);
			foreach (var type in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name.StartsWith("SyriVia.")).SelectMany(a => a.GetTypes()))
				if (typeof(AbstractPackageUI).IsAssignableFrom(type) && !type.IsAbstract)
				{
					var package = (AbstractPackageUI)Activator.CreateInstance(type);
					package.Initialize(null);
					Packages.Add(package);
				}
		}

		public static readonly Dictionary<string, Action<KBModel, string[]>> Verbs = new Dictionary<string, Action<KBModel, string[]>>
		{
			["packages"] = ListPackages,
			["command"] = RunCommand,
			["apply"] = Apply,
			["build"] = Build,
			["delete"] = Delete,
			["upgrade"] = Upgrade,
			["import"] = Import,
			["editor"] = Editor,
			["types"] = Types,
			["show"] = Show,
			["properties"] = Properties,
			["open"] = Open,
		};

		static void ListPackages(KBModel model, string[] args)
		{
			foreach (var package in Packages)
			{
				Console.WriteLine(package.Name);
				foreach (var key in package.CommandTargets.SelectMany(t => t.Keys)) Console.WriteLine("  " + key.Name);
			}
		}

		/// <summary>command PACKAGE COMMAND: runs a menu command as the IDE does.</summary>
		public static void RunCommand(KBModel model, string[] args)
		{
			var package = Packages.FirstOrDefault(p => p.Name == args[0]) ?? throw new ArgumentException("no package " + args[0]);
			var target = package.CommandTargets.FirstOrDefault(t => t.Keys.Any(k => k.Name == args[1])) ?? throw new ArgumentException("no command " + args[1]);
			target.Exec(target.Keys.First(k => k.Name == args[1]), new CommandData());
		}

		static PatternDefinition Pattern(string name) => PatternEngine.GetPatternDefinition(name) ?? throw new ArgumentException("no pattern " + name);

		public static PatternInstance Instance(KBModel model, string pattern, string name) =>
			PatternInstance.Get(model, Pattern(pattern).Id, name) ?? throw new ArgumentException("no instance " + name);

		/// <summary>apply PATTERN OBJECT: the instance generator makes the default instance for an object.</summary>
		public static void Apply(KBModel model, string[] args)
		{
			var def = Pattern(args[0]);
			var baseObject = model.Objects.GetAll().OrderBy(o => o is Artech.Genexus.Common.Objects.Table ? 1 : 0).FirstOrDefault(o => !(o is PatternBaseData) && string.Equals(o.Name, args[1], StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("no object " + args[1]);
			var instance = new PatternInstance(model, def) { Name = baseObject.Name, Description = baseObject.Description, Parent = baseObject };
			ApplyPatternContext.Current = new ApplyPatternContext();
			try { PatternEngine.GetImplementation(def).GetInstanceGenerator().Generate(baseObject, instance); }
			finally { ApplyPatternContext.Current = null; }
			model.Objects.Add(instance);
			Console.WriteLine(instance.PatternPart.ToXmlDocument().OuterXml);
		}

		/// <summary>build PATTERN INSTANCE: the build process hooks in the host's order, and the objects they name.</summary>
		public static void Build(KBModel model, string[] args)
		{
			ApplyPatternContext.Current = new ApplyPatternContext();
			try { BuildInstance(Instance(model, args[0], args[1])); }
			finally { ApplyPatternContext.Current = null; }
		}

		static void BuildInstance(PatternInstance instance)
		{
			var model = instance.Model;
			var process = PatternEngine.GetImplementation(instance.Definition).GetBuildProcess();
			process.BeforeStartBuild(instance);
			var parent = instance.KBObject;
			process.UpdateParentObject(parent, instance);
			parent?.Save();
			var buildObjects = new BaseCollection<PatternObject>();
			buildObjects.AddRange(instance.Definition.Objects);
			process.BeforeGenerateObjects(instance, buildObjects);
			var instanceObjects = new InstanceObjects();
			foreach (var obj in buildObjects)
				foreach (var element in string.IsNullOrEmpty(obj.Element) ? new List<PatternInstanceElement> { instance.PatternPart.RootElement } : instance.PatternPart.SelectElements(obj.Element))
				{
					var io = new InstanceObject(instance, obj, element) { Name = obj.Name + instance.Name };
					process.BeforeGenerateObject(instance, io);
					if (!io.Generate) continue;
					var generated = model.Objects.GetAll().FirstOrDefault(o => o.GetType().Name == obj.ObjectType && o.Name == io.Name)
						?? KBObject.Create(model, model.GetType().Assembly.GetTypes().First(t => t.Name == obj.ObjectType && typeof(KBObject).IsAssignableFrom(t)).GUID);
					generated.Name = io.Name;
					generated.Description = io.Description ?? io.Name;
					generated.Parent = instance;
					io.GeneratedObject = generated;
					instanceObjects.Add(io);
				}
			process.BeforeSaveObjects(instance, instanceObjects);
			instance.GeneratedObjects.Clear();
			foreach (var io in instanceObjects)
			{
				io.GeneratedObject.Save();
				instance.GeneratedObjects.Add(io.GeneratedObject);
				Console.WriteLine("generated " + io.GeneratedObject.GetType().Name + " " + io.GeneratedObject.Name + ": " + io.GeneratedObject.Description);
			}
			process.AfterSaveObjects(instance, instanceObjects);
		}

		/// <summary>delete PATTERN INSTANCE: the delete process, then the instance and what it generated.</summary>
		public static void Delete(KBModel model, string[] args)
		{
			var instance = Instance(model, args[0], args[1]);
			PatternEngine.GetImplementation(instance.Definition).GetDeleteProcess()?.UpdateParentObject(instance.KBObject, instance);
			instance.KBObject?.Save();
			foreach (var obj in model.Objects.GetAll().Where(o => o.Parent == instance)) obj.Delete();
			instance.Delete();
			Console.WriteLine("deleted " + instance.Name);
		}

		/// <summary>upgrade PATTERN instance|settings FILE: the version adapter converts an older file (its root's version attribute).</summary>
		public static void Upgrade(KBModel model, string[] args)
		{
			var def = Pattern(args[0]);
			var implementation = PatternEngine.GetImplementation(def);
			var doc = new XmlDocument();
			doc.Load(args[2]);
			var root = doc.DocumentElement;
			var from = new Version(root.HasAttribute("version") ? root.GetAttribute("version") : "0.0");
			bool settings = args[1] == "settings";
			var adapter = settings ? implementation.GetSettingsVersionAdapter() : implementation.GetInstanceVersionAdapter();
			PatternBaseData data = settings ? (PatternBaseData)PatternSettings.Get(model, def) : new PatternInstance(model, def) { Name = Path.GetFileNameWithoutExtension(args[2]) };
			bool changed = adapter.ConvertBeforeRead(data, doc, from, def.Version);
			data.PatternPart.LoadXml(doc);
			if (data is PatternInstance instance) changed |= adapter.ConvertAfterRead(instance, doc, from, def.Version);
			doc.DocumentElement.SetAttribute("version", def.Version.ToString());
			doc.Save(args[2]);
			Console.WriteLine((changed ? "upgraded" : "unchanged") + " " + args[2]);
			Console.WriteLine(doc.OuterXml);
			if (data is PatternInstance read) Console.WriteLine("read " + read.PatternPart.ToXmlDocument().OuterXml);
		}

		/// <summary>import PATTERN FILE: the import helper turns an old instance file into an instance of the KB.</summary>
		public static void Import(KBModel model, string[] args)
		{
			var def = Pattern(args[0]);
			var helper = PatternEngine.GetImplementation(def).GetImportHelper();
			var file = new OldInstanceFile(args[1]);
			var parentKey = helper.GetParentObject(model, file);
			helper.IsStandaloneInstance(model, file, out var name);
			helper.ConvertDocument(file);
			var parent = parentKey == null ? null : model.Objects.Get(parentKey.Type, parentKey.Name);
			var instance = new PatternInstance(model, def) { Name = name?.ObjectName ?? parent?.Name ?? Path.GetFileNameWithoutExtension(args[1]), Parent = parent };
			instance.PatternPart.LoadXml(file.Document);
			model.Objects.Add(instance);
			foreach (var key in helper.GetObsoleteObjects(instance, file))
			{
				var obsolete = model.Objects.Get(key.Type, key.Name);
				Console.WriteLine("obsolete " + key);
				obsolete?.Delete();
			}
			helper.AfterImportResources(instance);
			(PatternEngine.GetImplementation(def).GetBuildProcess() as PatternBuildProcess)?.AfterImportResources(instance);
			Console.WriteLine("imported " + instance.Name + (parent != null ? " on " + parent.Name : ""));
			Console.WriteLine(instance.PatternPart.ToXmlDocument().OuterXml);
		}

		static PatternBaseData Data(KBModel model, string pattern, string instance) =>
			instance == "settings" ? (PatternBaseData)PatternSettings.Get(model, Pattern(pattern)) : Instance(model, pattern, instance);

		static IPatternEditorHelper EditorHelper(PatternBaseData data)
		{
			var implementation = PatternEngine.GetImplementation(data.Definition);
			var helper = data is PatternSettings ? implementation.GetSettingsEditorHelper() : implementation.GetInstanceEditorHelper();
			if (helper != null) data.PatternPart.ElementInitializer = helper.InitializeElement;
			return helper;
		}

		/// <summary>
		/// editor PATTERN INSTANCE|settings ELEMENT-PATH COMMAND [ANSWER...]: runs an editor command on an element;
		/// COMMAND "add:TYPE" adds a child element, as the editor does. Answers go to the dialogs the command opens.
		/// </summary>
		public static void Editor(KBModel model, string[] args)
		{
			var data = Data(model, args[0], args[1]);
			var helper = EditorHelper(data);
			var element = data.PatternPart.RootElement.SelectSingleElement(args[2]) ?? throw new ArgumentException("no element " + args[2]);
			UIServices.SelectObjectDialog.Answers.Clear();
			foreach (var answer in args.Skip(4)) UIServices.SelectObjectDialog.Answers.Enqueue(answer);
			// A form opens only on a display (under Xvfb): there the user answers it, or cancels it with no answer left.
			if (Environment.GetEnvironmentVariable("DISPLAY") != null) ModalFormAnswers.AnswerFrom(UIServices.SelectObjectDialog.Answers);
			if (args[3].StartsWith("add:"))
			{
				var added = element.Children.AddNewElement(args[3].Substring(4));
				Console.WriteLine(added.ToXml(new XmlDocument()).OuterXml);
				return;
			}
			var commands = helper?.GetCommands(element) ?? new IPatternEditorCommand[0];
			var command = commands.FirstOrDefault(c => c.Text.TrimEnd('.') == args[3].TrimEnd('.')) ?? throw new ArgumentException("no command " + args[3] + " on " + args[2] + " (" + string.Join(", ", commands.Select(c => c.Text)) + ")");
			var status = new CommandStatus();
			var commandData = new CommandData(element);
			command.Query(commandData, status);
			Console.WriteLine(command.Text + ": " + status.State);
			if (status.State == CommandState.Enabled) command.Exec(commandData);
			foreach (var opened in UIServices.Objects.Opened) Console.WriteLine("opened " + opened.GetType().Name + " " + opened.Name);
			Console.WriteLine(element.ToXml(new XmlDocument()).OuterXml);
		}

		/// <summary>The types the host itself edits (text, numbers, yes/no, object references); any other type an attribute names is the pattern's custom type.</summary>
		static readonly HashSet<string> HostTypes = new HashSet<string> { "", "string", "String", "System.String", "bool", "Boolean", "int", "Int32", "KBObject", "KBObjectReference", "Artech.Architecture.Common.Objects.KBObjectReference" };

		/// <summary>
		/// types PATTERN INSTANCE|settings ELEMENT-PATH ATTRIBUTE: as the property grid does, the type the definition gives the
		/// attribute and the values the pattern's custom type editor for that type offers.
		/// </summary>
		public static void Types(KBModel model, string[] args)
		{
			var data = Data(model, args[0], args[1]);
			var element = data.PatternPart.RootElement.SelectSingleElement(args[2]) ?? throw new ArgumentException("no element " + args[2]);
			var attribute = element.ElementType.FindAttribute(args[3]);
			if (HostTypes.Contains(attribute.Type))
			{
				Console.WriteLine(attribute.Name + " has no custom type (" + (attribute.Type.Length > 0 ? attribute.Type : "no type") + ")");
				return;
			}
			var editor = PatternEngine.GetImplementation(data.Definition).GetCustomTypeSupport().GetTypeEditor(attribute.Type);
			var values = new List<object>();
			editor.GetComboValues(element, attribute, values);
			foreach (var value in values) Console.WriteLine(value);
		}

		/// <summary>show PATTERN INSTANCE|settings: the element tree with the captions the editor helper gives.</summary>
		public static void Show(KBModel model, string[] args)
		{
			var data = Data(model, args[0], args[1]);
			var helper = EditorHelper(data);
			Console.WriteLine(data.PatternPart.ToXmlDocument().OuterXml);
			ShowElement(helper, data.PatternPart.RootElement, 0);
		}

		/// <summary>properties PATTERN INSTANCE|settings PATH: the custom properties the pattern adds to an element, with whether each shows and applies.</summary>
		public static void Properties(KBModel model, string[] args)
		{
			var data = Data(model, args[0], args[1]);
			var element = data.PatternPart.RootElement.SelectSingleElement(args[2]) ?? throw new ArgumentException("no element " + args[2]);
			var properties = new PatternElementCustomProperties();
			PatternEngine.GetImplementation(data.Definition).GetCustomProperties().GetElementProperties(data, element.ElementType, properties);
			foreach (var property in properties.Properties)
			{
				var visible = property.Resolvers.All.OfType<Artech.Common.Properties.IVisibleResolver>().All(r => r.IsVisible(element.Attributes));
				var applies = property.Resolvers.All.OfType<Artech.Common.Properties.IApplyResolver>().All(r => r.IsApplicable(element.Attributes));
				Console.WriteLine(property.Category + "\\" + property.Name + (visible ? "" : " (hidden)") + (applies ? "" : " (not applied)"));
			}
		}

		static void ShowElement(IPatternEditorHelper helper, PatternInstanceElement element, int depth)
		{
			string caption = element.Name;
			System.Drawing.Icon icon = null;
			bool custom = helper != null && helper.CustomShowElement(element, ref caption, ref icon);
			Console.WriteLine(new string(' ', depth * 2) + caption + (custom && icon != null ? " [icon]" : ""));
			foreach (var child in element.Children) ShowElement(helper, child, depth + 1);
		}
	}
}
