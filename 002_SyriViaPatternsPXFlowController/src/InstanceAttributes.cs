/*
 * Attribute keys for each kind of instance element, grouped by element in nested classes. The
 * values are the names under which attributes are stored, so a change here changes which stored
 * attribute is read or written. Many groups reuse the same key text, such as name, and a key only
 * has meaning within its own element type.
 */
using System;
using Artech.Common;

namespace SyriVia.Patterns.PXFlowController
{
	/// <summary>
	/// These are const fields, so their text is compiled into the code that uses them, and other
	/// assemblies keep the old text until they are rebuilt.
	/// </summary>
	public static class InstanceAttributes
	{
		public static class Instance
		{
			public const string Dummy = "dummy";
			public const string TemplatesGroup = "templatesGroup";
		}
		
		public static class Level
		{
			public const string Name = "name";
			public const string Description = "description";
			public const string Platform = "platform";
			public const string MasterPage = "masterPage";
			public const string Theme = "theme";
			public const string IsGXFlowTask = "isGXFlowTask";
			public const string TemplateWebObject = "templateWebObject";
			/// <summary>
			/// Each object setting has a companion key with Reference appended, and the two are
			/// separate attributes.
			/// </summary>
			public const string TemplateWebObjectReference = "templateWebObjectReference";
			public const string TemplateSDObject = "templateSDObject";
			public const string TemplateSDObjectReference = "templateSDObjectReference";
		}
		
		public static class BlocksLevel
		{
			public const string Name = "name";
		}
		
		public static class LinesBlock
		{
			public const string LineFrom = "lineFrom";
		}
		
		public static class MainCode
		{
			/// <summary>
			/// MainCode and IterationCode both store their data under data, and IterationCode adds
			/// iterationLineNext.
			/// </summary>
			public const string Data = "data";
		}
		
		public static class IterationCode
		{
			public const string Data = "data";
			public const string IterationLineNext = "iterationLineNext";
		}
		
		public static class Action
		{
			public const string Name = "name";
			public const string CallType = "callType";
			public const string GxObject = "gxObject";
			public const string GxObjectReference = "gxObjectReference";
			public const string ExternalObject = "externalObject";
			public const string ExternalObjectReference = "externalObjectReference";
			public const string Subroutine = "subroutine";
			public const string Target = "target";
			public const string PopupWidth = "popupWidth";
			public const string PopupHeight = "popupHeight";
			public const string ActionLine = "actionLine";
			/// <summary>
			/// Action and Confirm both use nextLine, popupWidth and popupHeight with identical
			/// text, so these keys are read per element type.
			/// </summary>
			public const string NextLine = "nextLine";
			public const string CloseWindowControl = "closeWindowControl";
			public const string CloseWindowControlPreviousCode = "closeWindowControlPreviousCode";
			public const string CloseWindowControlCondition = "closeWindowControlCondition";
			public const string HasPostCode = "hasPostCode";
			public const string PostCodeLine = "postCodeLine";
		}
		
		public static class Parameter
		{
			public const string Name = "name";
		}
		
		public static class Code
		{
			public const string Type = "type";
			public const string Name = "name";
			public const string Data = "data";
		}
		
		public static class Variable
		{
			public const string Name = "name";
			public const string Description = "description";
			public const string DescriptionType = "descriptionType";
			public const string Domain = "domain";
			public const string DomainReference = "domainReference";
			public const string BasedOn = "basedOn";
			public const string BasedOnReference = "basedOnReference";
			public const string SDT = "SDT";
			public const string ExternalObject = "externalObject";
			public const string ExternalObjectReference = "externalObjectReference";
			public const string DataType = "dataType";
			public const string Length = "length";
			public const string Decimals = "decimals";
			public const string Signed = "signed";
			public const string Collection = "collection";
			public const string Dimension = "dimension";
			public const string Rows = "rows";
			public const string Columns = "columns";
		}
		
		public static class Confirm
		{
			public const string Name = "name";
			public const string GxObject = "gxObject";
			public const string GxObjectReference = "gxObjectReference";
			public const string ResponseDomain = "responseDomain";
			public const string ResponseDomainReference = "responseDomainReference";
			public const string PopupWidth = "popupWidth";
			public const string PopupHeight = "popupHeight";
			public const string Question = "question";
			public const string QuestionType = "questionType";
			public const string ConfirmLine = "confirmLine";
			public const string NextLine = "nextLine";
		}
		
		public static class ConfirmResponse
		{
			/// <summary>
			/// These two keys are the same text that ConfirmResponseElement uses as literals in
			/// LoadFrom and SaveTo, so renaming one here must be matched there.
			/// </summary>
			public const string ResponseValue = "responseValue";
			public const string ResponseLine = "responseLine";
		}
		
		public static class DocumentationContent
		{
			/// <summary>
			/// DocumentationContentElement likewise reads and writes these six keys as literal
			/// strings, in this same order.
			/// </summary>
			public const string DateTime = "dateTime";
			public const string Issue = "issue";
			public const string Version = "version";
			public const string UserName = "userName";
			public const string Title = "title";
			public const string Description = "description";
		}
		
	}
}
