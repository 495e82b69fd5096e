/*
 * Writes synchronization support into a transaction and removes it again. Apply loads the model's
 * synchronization settings and sets the transaction property idISBUSINESSCOMPONENT. It renders the
 * "TransactionRules" template with the transaction, instance and settings, wraps the output in a
 * [Web] block and appends it between fixed start and end markers at the end-of-primary-key-load
 * position of the rules source. It then adds two variables. Clear deletes the marked blocks and
 * removes primary-key variables that nothing still refers to. Both paths find generated code by
 * the same marker constants and position.
 */
using System;
using System.Text;

using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns.Objects;

using SyriVia.Patterns.PXSynchronization.Resources;

using Attribute = Artech.Genexus.Common.Objects.Attribute;

namespace SyriVia.Patterns.PXSynchronization
{
	internal static class SynchronizationTransactionUpdater
	{
		#region Const

		/// <summary>
		///  Start line-comment in code
		/// </summary>
		private const string k_SynchronizationMarkerStart = "/* Generated code start by PXSynchronization Pattern - Do not change */";
		/// <summary>
		///  End line-comment in code
		/// </summary>
		private const string k_SynchronizationMarkerEnd = "/* Generated code end by PXSyncrhonization Pattern - Do not change */";

		#endregion Const

		#region Methods

		public static void Apply(PatternInstance instance, PXSynchronizationInstance szInstance, Transaction transaction)
		{
			// Settings are loaded from the instance's model on each call.
			PXSynchronizationSettings szSettings = PXSynchronizationSettings.Load(instance.Model);

			transaction.SetPropertyValue("idISBUSINESSCOMPONENT", true);

			UpdateSynchronizationRules(szInstance, szSettings, transaction);
			UpdateSynchronizationVariables(transaction);
		} // Apply

		private static void UpdateSynchronizationRules(PXSynchronizationInstance szInstance, PXSynchronizationSettings szSettings, Transaction transaction)
		{
			StringBuilder sb = new StringBuilder();

			Artech.Common.Helpers.Templates.Generator.GeneratorParameters generatorParms = new Artech.Common.Helpers.Templates.Generator.GeneratorParameters();
			Artech.Packages.Patterns.DefaultProvider.PrepareTemplateParameters(generatorParms);
			// These keys make the transaction, instance and settings available to the template
			// under these names.
			generatorParms.Properties["Transaction"] = transaction;
			generatorParms.Properties["szInstance"] = szInstance;
			generatorParms.Properties["szSettings"] = szSettings;

			AppendTemplateOutput(sb, "TransactionRules", generatorParms);

			// Template output "X" becomes "[Web]\r\n{\r\nX\r\n}". Empty output stays empty, so an
			// empty string is passed on. The whole text is the search string, so the entire
			// content is replaced by its wrapped form.
			if (sb.Length > 0)
				sb.Replace(sb.ToString(), "[Web]\r\n{\r\n" + sb.ToString() + "\r\n}");

			SyriVia.Patterns.PXTools.Helper.BasicParser lxRules = new SyriVia.Patterns.PXTools.Helper.BasicParser(transaction.Rules.Source);
			// Uses the same markers and position as ClearSynchronizationRules, so a later Clear
			// finds what is appended here.
			SyriVia.Patterns.PXTools.Helper.UpdateObjectParameters updateObjectParameters = new SyriVia.Patterns.PXTools.Helper.UpdateObjectParameters(k_SynchronizationMarkerStart, k_SynchronizationMarkerEnd, SyriVia.Patterns.PXTools.Helper.UpdateObject.CodePosition.EndOfPrimaryKeyLoad);
			SyriVia.Patterns.PXTools.Helper.UpdateObject.AppendRules(lxRules, sb.ToString(), updateObjectParameters);
			// The parser's text replaces the rules source only after AppendRules has finished with
			// it.
			transaction.Rules.Source = lxRules.Text;
		} // UpdateSynchronizationRules

		private static void UpdateSynchronizationVariables(Transaction transaction)
		{
			SyriVia.Patterns.PXTools.Helper.TransactionVariables.AddDomainVariable(transaction, "SynchronizationRecordDescription", "MaxStr");
			// The remote node variable is based on the attribute that
			// SystemDomain("SynchronizationNodeId") names, looked up in the transaction's model.
			SyriVia.Patterns.PXTools.Helper.TransactionVariables.AddBasedOnVariable(transaction, "SynchronizationRemoteNodeId", Attribute.Get(transaction.Model, PXSynchronizationSettings.SystemDomain("SynchronizationNodeId")));
		} // UpdateSynchronizationVariables		

		private static void AppendTemplateOutput(StringBuilder stringBuilder, string templateName, Artech.Common.Helpers.Templates.Generator.GeneratorParameters parameters)
		{
			// The check is case-insensitive: "TransactionRules" becomes "TransactionRules.dll",
			// while "X.DLL" is kept as is.
			if (!templateName.ToLower().EndsWith(".dll"))
			{
				templateName += ".dll";
			}

			// Templates are resolved under a "Templates" folder of the pattern definition's base
			// path.
			string templatePath = System.IO.Path.Combine(PXSynchronizationPattern.Definition.DefinitionBasePath, "Templates");
			string templateSource = System.IO.Path.Combine(templatePath, templateName);

			System.Collections.Generic.List<string> parserErrors;
			string templateData = Artech.Common.Helpers.Templates.Generator.Generator.GenerateToString(templateSource, parameters, out parserErrors);

			// Any parser error aborts the call: the errors are joined with no separator into a
			// PatternApplicationException, and nothing is appended.
			if (parserErrors.Count > 0)
			{
				throw new Artech.Packages.Patterns.PatternApplicationException(Messages.FormatTemplateErrors(templateName, String.Join(String.Empty, parserErrors.ToArray())));
			} // if

			stringBuilder.Append(templateData);
		} // AppendTemplateOutput

		#region Clear

		public static void Clear(Transaction transaction)
		{
			// Rules are cleared first, so references that appear only inside the generated block
			// no longer keep a variable alive in ClearVariables.
			ClearSynchronizationRules(transaction);
			ClearVariables(transaction);
		} // Clear

		private static void ClearVariables(Transaction transaction)
		{
			// Only the primary key attributes of the root level are examined.
			foreach (Artech.Genexus.Common.Parts.TransactionAttribute attribute in transaction.Structure.Root.PrimaryKey)
			{
				Artech.Genexus.Common.Variable attributeVariable = transaction.Variables.GetVariable(attribute.Name);

				// A variable named after a key attribute is removed only if it exists, is not on
				// the web form, and its "&Name" text appears in neither the events nor the rules.
				if ((attributeVariable != null) &&
					(!SyriVia.Patterns.PXTools.Helper.Global.VariablesContains(transaction.WebForm.Variables, attributeVariable)) &&
					(!transaction.Events.Source.Contains("&" + attributeVariable.Name)) &&
					(!transaction.Rules.Source.Contains("&" + attributeVariable.Name)))
				{
					transaction.Variables.Remove(attributeVariable);
				}
			}
		} // ClearVariables

		private static void ClearSynchronizationRules(Transaction transaction)
		{
			SyriVia.Patterns.PXTools.Helper.BasicParser lxRules = new SyriVia.Patterns.PXTools.Helper.BasicParser(transaction.Rules.Source);
			SyriVia.Patterns.PXTools.Helper.UpdateObjectParameters updateObjectParameters = new SyriVia.Patterns.PXTools.Helper.UpdateObjectParameters(k_SynchronizationMarkerStart, k_SynchronizationMarkerEnd, SyriVia.Patterns.PXTools.Helper.UpdateObject.CodePosition.EndOfPrimaryKeyLoad);
			SyriVia.Patterns.PXTools.Helper.UpdateObject.DeleteGeneratedBlocks(lxRules, updateObjectParameters);
			transaction.Rules.Source = lxRules.Text;
		} // ClearSynchronizationRules

		#endregion Clear

		#endregion Methods

	}
}
