/*
 * Declares value-only enumerations with no behavior: kinds of extended objects, parameter
 * directions, form control and edit options, standard events, template kinds and template element
 * kinds. Except ListBox, every member takes its implicit position as its numeric value. Inserting
 * or reordering a member therefore changes the number of every member after it.
 */
using System;
using System.Collections.Generic;

namespace SyriVia.Patterns.PXTools.Helper
{
	public enum ExtendedType
	{
		MailMessage,
		XmlWriter,
		XmlReader,
		HttpClient,
		HttpResponse,
		HttpRequest,
		MailRecipient,
		SmtpSession,
		Pop3Session,
		OutlookSession,
		MapiSession,
		WordDocument,
		ExcelDocument,
		WebSession,
		WebWrapper,
		Window,
		DbConnection,
		Location,
		File,
		Directory,
		LdapClient,
		Properties,
		QueueMessage,
		Queue,
		Expression,
		Blob,
		IGxAutentication

	}

    /// <summary>
    /// Type of parameter.
    /// </summary>
    public enum ParameterType
    {
        /// <summary>
        /// InOut is 0, so it is the default of an unset ParameterType.
        /// </summary>
        InOut, In, Out
    }
    /// <summary>
    /// Enumeration with all the control types.
    /// </summary>
    public enum ControlType
    {
        ComboBox,
        RadioButton,
        Edit,
        CheckBox,
        DynamicComboBox,
        /// <summary>
        /// The explicit 6 leaves 5 unused: DynamicComboBox is 4, and DynamicListBox continues at 7.
        /// </summary>
        ListBox = 6,
        DynamicListBox
    }
    /// <summary>
    /// Enumeration with all the edit input types.
    /// </summary>
    public enum EditInputType
    {
        Values,
        Descriptions
    }
    /// <summary>
    /// Enumeration with all the edit suggest types.
    /// </summary>
    public enum EditSuggestType
    {
        /// <summary>
        /// None is 0, so it is also the value of an unset EditSuggestType field.
        /// </summary>
        None,
        OnRequest,
        Incremental
    }
    /// <summary>
    /// Enumeration with all the direction types.
    /// </summary>
    public enum RadioButtonDirection
    {
        Horizontal,
        Vertical
    }
    /// <summary>
    /// Enumeration with all the edit suggest operators.
    /// </summary>
    public enum EditSuggestOperator
    {
        BeginsWith,
        Contains
    }



    /// <summary>
    /// Enumeration with all the standard events.
    /// </summary>
    public enum StandardEvent
    {
        Start,
        Refresh,
        Load,
        InternalGridLoad,
        Insert,
        Update,
        Delete
    }

    /// <summary>
    /// Transaction is 0 and is the default; the later members follow in order, up to
    /// MultiRowsPrompt at 16.
    /// </summary>
    public enum TemplateType
    {
        Transaction,
        Selection,
        View,
        TabTabular,
        TabGrid,
        Prompt,
        ParameterRequest,
        Composer,
        EportExcel,
        Chart,
        BusinessComponent,
        Help,
        Documentation,
        FlowController,
        MultiRowsObj,
        MultiRowsSection,
        MultiRowsPrompt
    }

    /// <summary>
    /// The default value 0 of an unset TemplateElementType is Filters, not None.
    /// </summary>
    public enum TemplateElementType
    {
        Filters,
        Grid,
        GridSelected,

        PagingButtonFirst,
        PagingButtonPrevious,
        PagingButtonNext,
        PagingButtonLast,

        ImageActions,
        ButtonActions,
        OrderSelector,

        InsertVariables,
        InsertAction,
        UpdateAction,
        DeleteAction,  
        DisplayAction,

        AddSelectedAction,
        AddAllAction,
        RemoveSelectedAction,
        RemoveAllAction,

        PageJump,
        PageRowChange,
        GridPagingStatus,

        TopGridFixedData,
        TopFormFixedData,
        BottomGridFixedData,

        StandardButtonActions,
        EnterButtonAction,
        CancelButtonAction,
        AddLinesButtonAction,

        ProgramName,

        ErrorViewer,
        FormNodeElements,
        FormSeparator,


        /// <summary>
        /// None is 33 and EOF is 34, counted from Filters at 0; FiltersSeparator continues at 35.
        /// </summary>
        None,
        EOF,

        FiltersSeparator,
        GridSeparator,
        TopGridFixedDataSeparator,
        TopFormFixedDataSeparator,

        ViewTabs,
        ViewTabComponent,
        EditAction,

        HelpTitle,
        HelpMainContent,
        HelpRelatedLinks,
        HelpRelatedContent,
        Search,

        FixedDataSection,

        /// <summary>
        /// CombosActions is last, at 48; members appended after it leave every existing number
        /// unchanged.
        /// </summary>
        CombosActions

    };

}
