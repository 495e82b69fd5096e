using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// One attribute field on a work-with screen. Each setting holds a value and a flag that
	/// records whether the setting was explicitly set, and only explicitly set values are saved.
	/// Link, ControlInfo and Prompt are optional children. Help and Documentation always exist and
	/// may be empty.
	/// </summary>
	public class AttributeElement : IPXWorkWithInstanceElement
	{
		#region Constants

		/// <summary>
		/// Default value or special marker value for the DescriptionPosition property.
		/// </summary>
		public static class DescriptionPositionValue
		{
			/// <summary>
			/// Default value or special marker value for the DescriptionPosition property.
			/// </summary>
			public const string Default = "<default>";
			/// <summary>
			/// Valid DescriptionPosition value.
			/// </summary>
			public const string Left = "Left";
			/// <summary>
			/// Valid DescriptionPosition value.
			/// </summary>
			public const string Top = "Top";
		}

		/// <summary>
		/// Default value or special marker value for the ExcelVisible property.
		/// </summary>
		public static class ExcelVisibleValue
		{
			/// <summary>
			/// Default value or special marker value for the ExcelVisible property.
			/// </summary>
			public const string Default = "<default>";
			/// <summary>
			/// Valid ExcelVisible value.
			/// </summary>
			public const string True = "True";
			/// <summary>
			/// Valid ExcelVisible value.
			/// </summary>
			public const string False = "False";
		}

		/// <summary>
		/// Default value or special marker value for the Format property.
		/// </summary>
		public static class FormatValue
		{
			/// <summary>
			/// Default value or special marker value for the Format property.
			/// </summary>
			public const string Default = "<default>";
			/// <summary>
			/// Valid Format value.
			/// </summary>
			public const string Text = "Text";
			/// <summary>
			/// Valid Format value.
			/// </summary>
			public const string HTML = "HTML";
			/// <summary>
			/// Valid Format value.
			/// </summary>
			public const string RawHTML = "Raw HTML";
			/// <summary>
			/// Valid Format value.
			/// </summary>
			public const string TextWithMeaningfulSpaces = "Text with meaningful spaces";
		}

		/// <summary>
		/// Default value or special marker value for the Hideable property.
		/// </summary>
		public static class HideableValue
		{
			/// <summary>
			/// Default value or special marker value for the Hideable property.
			/// </summary>
			public const string Default = "<default>";
			/// <summary>
			/// Valid Hideable value.
			/// </summary>
			public const string True = "True";
			/// <summary>
			/// Valid Hideable value.
			/// </summary>
			public const string False = "False";
		}

		/// <summary>
		/// Default value or special marker value for the HorizontalAlignment property.
		/// </summary>
		public static class HorizontalAlignmentValue
		{
			/// <summary>
			/// Default value or special marker value for the HorizontalAlignment property.
			/// </summary>
			public const string Default = "<default>";
			/// <summary>
			/// Valid HorizontalAlignment value.
			/// </summary>
			public const string Left = "Left";
			/// <summary>
			/// Valid HorizontalAlignment value.
			/// </summary>
			public const string Center = "Center";
			/// <summary>
			/// Valid HorizontalAlignment value.
			/// </summary>
			public const string Right = "Right";
		}

		/// <summary>
		/// Valid values for the InvisibleProgrammingStyle property.
		/// </summary>
		public static class InvisibleProgrammingStyleValue
		{
			/// <summary>
			/// Valid InvisibleProgrammingStyle value.
			/// </summary>
			public const string GeneXus = "GeneXus";
			/// <summary>
			/// Valid InvisibleProgrammingStyle value.
			/// </summary>
			public const string PXTools = "PXTools";
		}

		/// <summary>
		/// Default value or special marker value for the Lock property.
		/// </summary>
		public static class LockValue
		{
			/// <summary>
			/// Default value or special marker value for the Lock property.
			/// </summary>
			public const string Default = "<default>";
			/// <summary>
			/// Valid Lock value.
			/// </summary>
			public const string True = "True";
			/// <summary>
			/// Valid Lock value.
			/// </summary>
			public const string False = "False";
		}

		/// <summary>
		/// Default value or special marker value for the MenuDisabled property.
		/// </summary>
		public static class MenuDisabledValue
		{
			/// <summary>
			/// Default value or special marker value for the MenuDisabled property.
			/// </summary>
			public const string Default = "<default>";
			/// <summary>
			/// Valid MenuDisabled value.
			/// </summary>
			public const string True = "True";
			/// <summary>
			/// Valid MenuDisabled value.
			/// </summary>
			public const string False = "False";
		}

		/// <summary>
		/// Default value or special marker value for the Resizable property.
		/// </summary>
		public static class ResizableValue
		{
			/// <summary>
			/// Default value or special marker value for the Resizable property.
			/// </summary>
			public const string Default = "<default>";
			/// <summary>
			/// Valid Resizable value.
			/// </summary>
			public const string True = "True";
			/// <summary>
			/// Valid Resizable value.
			/// </summary>
			public const string False = "False";
		}

		/// <summary>
		/// Default value or special marker value for the Sortable property.
		/// </summary>
		public static class SortableValue
		{
			/// <summary>
			/// Default value or special marker value for the Sortable property.
			/// </summary>
			public const string Default = "<default>";
			/// <summary>
			/// Valid Sortable value.
			/// </summary>
			public const string True = "True";
			/// <summary>
			/// Valid Sortable value.
			/// </summary>
			public const string False = "False";
		}

		/// <summary>
		/// Valid values for the TooltipTextType property.
		/// XSL: Valores válidos para la propiedad TooltipTextType.
		/// </summary>
		public static class TooltipTextTypeValue
		{
			/// <summary>
			/// Valid TooltipTextType value.
			/// XSL: Valor válido para la propiedad TooltipTextType.
			/// </summary>
			public const string Constant = "Constant";
			/// <summary>
			/// Valid TooltipTextType value.
			/// XSL: Valor válido para la propiedad TooltipTextType.
			/// </summary>
			public const string Variable = "Variable";
		}

		/// <summary>
		/// Default value or special marker value for the VerticalAlignment property.
		/// </summary>
		public static class VerticalAlignmentValue
		{
			/// <summary>
			/// Default value or special marker value for the VerticalAlignment property.
			/// </summary>
			public const string Default = "<default>";
			/// <summary>
			/// Valid VerticalAlignment value.
			/// </summary>
			public const string Top = "Top";
			/// <summary>
			/// Valid VerticalAlignment value.
			/// </summary>
			public const string Middle = "Middle";
			/// <summary>
			/// Valid VerticalAlignment value.
			/// </summary>
			public const string Bottom = "Bottom";
		}

		#endregion

		#region Fields

		//Batch (internal)
		protected string m_ElementName;

		//Properties
		private Artech.Genexus.Common.Objects.Attribute m_Name;
		private KBObjectReference m_NameReference;
		/// <summary>
		/// Each value field is paired with an m_Is...Default flag. True means the value has not
		/// been set since Initialize, or was missing when loaded. SaveTo writes only values whose
		/// flag is false.
		/// </summary>
		private bool m_IsNameDefault;
		private string m_Description;
		private bool m_IsDescriptionDefault;
		private bool m_ReadOnly;
		private bool m_IsReadOnlyDefault;
		private bool m_Visible;
		private bool m_IsVisibleDefault;
		private string m_InvisibleProgrammingStyle;
		private bool m_IsInvisibleProgrammingStyleDefault;
		private string m_ExcelVisible;
		private bool m_IsExcelVisibleDefault;
		private string m_Format;
		private bool m_IsFormatDefault;
		private bool m_IsPassword;
		private bool m_IsIsPasswordDefault;
		private string m_TooltipText;
		private bool m_IsTooltipTextDefault;
		private string m_TooltipTextType;
		private bool m_IsTooltipTextTypeDefault;
		private string m_Width;
		private bool m_IsWidthDefault;
		private string m_Height;
		private bool m_IsHeightDefault;
		private int m_Extend;
		private bool m_IsExtendDefault;
		private string m_DescriptionPosition;
		private bool m_IsDescriptionPositionDefault;
		private string m_HorizontalAlignment;
		private bool m_IsHorizontalAlignmentDefault;
		private string m_VerticalAlignment;
		private bool m_IsVerticalAlignmentDefault;
		private string m_ThemeClass;
		private bool m_IsThemeClassDefault;
		private string m_AttributeCellThemeClass;
		private bool m_IsAttributeCellThemeClassDefault;
		private string m_LabelThemeClass;
		private bool m_IsLabelThemeClassDefault;
		private string m_LabelCellThemeClass;
		private bool m_IsLabelCellThemeClassDefault;
		private bool m_Autolink;
		private bool m_IsAutolinkDefault;
		private string m_LinkTo;
		private bool m_IsLinkToDefault;
		private string m_Level;
		private bool m_IsLevelDefault;
		private bool m_GridLoadControl;
		private bool m_IsGridLoadControlDefault;
		private bool m_AllowOrder;
		private bool m_IsAllowOrderDefault;
		private bool m_RefreshOnLostFocus;
		private bool m_IsRefreshOnLostFocusDefault;
		private string m_Hideable;
		private bool m_IsHideableDefault;
		private string m_Lock;
		private bool m_IsLockDefault;
		private string m_Sortable;
		private bool m_IsSortableDefault;
		private string m_Resizable;
		private bool m_IsResizableDefault;
		private string m_MenuDisabled;
		private bool m_IsMenuDisabledDefault;
		private string m_HeaderGroup;
		private bool m_IsHeaderGroupDefault;

		//Child elements
		private LinkElement m_Link;
		private ControlInfoElement m_ControlInfo;
		private PromptRuleElement m_Prompt;

		//use for init only. Unmodifiable for external code.
		private HelpElement m_Help;

		//use for init only. Unmodifiable for external code.
		private DocumentationElement m_Documentation;

		//Transient
		private IPXWorkWithInstanceElement m_Parent;
		/// <summary>
		/// This is transient: SaveTo never writes it as a property. LoadFrom and SaveTo only
		/// refresh it.
		/// </summary>
		private string m_InternalPath;
		#endregion

		#region Public Constructors
		public AttributeElement()
		{
			Initialize();
		}

		/// <summary>
		/// This goes through the Name setter, so the name counts as explicitly set and a reference
		/// is created from the given object.
		/// </summary>
		public AttributeElement(Artech.Genexus.Common.Objects.Attribute name)
		{
			Initialize();
			Name = name;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// This puts every property back to its default and marks it as not set. It drops Link,
		/// ControlInfo and Prompt, and replaces Help and Documentation with new empty collections.
		/// Parent and InternalPath keep their values.
		/// </summary>
		public void Initialize()
		{
			//Init vars
			m_ElementName = "<Unknown>";

			//Properties
			m_Name = null;
			m_NameReference = null;
			m_IsNameDefault = true;

			m_Description = "";
			m_IsDescriptionDefault = true;

			m_ReadOnly = false;
			m_IsReadOnlyDefault = true;

			m_Visible = true;
			m_IsVisibleDefault = true;

			m_InvisibleProgrammingStyle = "GeneXus";
			m_IsInvisibleProgrammingStyleDefault = true;

			// Choice properties kept as strings start at the "<default>" marker, not at one of
			// their listed values.
			m_ExcelVisible = "<default>";
			m_IsExcelVisibleDefault = true;

			m_Format = "<default>";
			m_IsFormatDefault = true;

			m_IsPassword = false;
			m_IsIsPasswordDefault = true;

			m_TooltipText = "";
			m_IsTooltipTextDefault = true;

			m_TooltipTextType = "Constant";
			m_IsTooltipTextTypeDefault = true;

			m_Width = "";
			m_IsWidthDefault = true;

			m_Height = "";
			m_IsHeightDefault = true;

			m_Extend = 0;
			m_IsExtendDefault = true;

			m_DescriptionPosition = "<default>";
			m_IsDescriptionPositionDefault = true;

			m_HorizontalAlignment = "<default>";
			m_IsHorizontalAlignmentDefault = true;

			m_VerticalAlignment = "<default>";
			m_IsVerticalAlignmentDefault = true;

			// The four theme class properties start at null, so they are never written unless
			// given a non-null value.
			m_ThemeClass = null;
			m_IsThemeClassDefault = true;

			m_AttributeCellThemeClass = null;
			m_IsAttributeCellThemeClassDefault = true;

			m_LabelThemeClass = null;
			m_IsLabelThemeClassDefault = true;

			m_LabelCellThemeClass = null;
			m_IsLabelCellThemeClassDefault = true;

			m_Autolink = false;
			m_IsAutolinkDefault = true;

			m_LinkTo = "";
			m_IsLinkToDefault = true;

			m_Level = "";
			m_IsLevelDefault = true;

			m_GridLoadControl = true;
			m_IsGridLoadControlDefault = true;

			m_AllowOrder = true;
			m_IsAllowOrderDefault = true;

			m_RefreshOnLostFocus = false;
			m_IsRefreshOnLostFocusDefault = true;

			m_Hideable = "<default>";
			m_IsHideableDefault = true;

			m_Lock = "<default>";
			m_IsLockDefault = true;

			m_Sortable = "<default>";
			m_IsSortableDefault = true;

			m_Resizable = "<default>";
			m_IsResizableDefault = true;

			m_MenuDisabled = "<default>";
			m_IsMenuDisabledDefault = true;

			m_HeaderGroup = "";
			m_IsHeaderGroupDefault = true;

			//Child elements
			//Init with null values
			m_Link = null;
			m_ControlInfo = null;
			m_Prompt = null;

			//Use for init only. Unmodifiable for external code.
			m_Help = new HelpElement();
			// The collections are created here with this element as their Parent and with fixed
			// element names. Nothing else assigns them.
			m_Help.Parent = this;
			m_Help.ElementName = "help";

			//Use for init only. Unmodifiable for external code.
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Instance of the pattern that contains this element.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			// This requires Parent. A detached element, such as a fresh copy from Clone, has no
			// instance to return.
			get { return Parent.Instance; }
		}

		/// <summary>
		/// Parent of this object.
		/// </summary>
		public IPXWorkWithInstanceElement Parent
		{
			get { return m_Parent; }
			//Set is internal because only this assembly can set the parent.
			internal set { m_Parent = value; }
		}
		/// <summary>
		/// This explicit interface member exposes the same parent as read-only. Only this assembly
		/// can change it, through the internal setter above.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return Parent; }
		}

		//
		// Batch
		//

		/// <summary>
		/// Element name, like "mySubform" or "myStringProperty".
		/// </summary>
		internal string ElementName
		{
			get { return m_ElementName; }
			//(No setter. Is loaded only from generated code.)
		}


		//
		// Properties
		//

		/// <summary>
		/// Base object name.
		/// </summary>
		public Artech.Genexus.Common.Objects.Attribute Name
		{
			get
			{
				// The object is resolved lazily from the stored reference and then cached.
				// Resolution needs Instance, and Instance needs Parent, so a loaded element must
				// be attached before Name is read. If resolution yields null, it is tried again on
				// the next read.
				if (m_Name == null && m_NameReference != null)
				{
					m_Name = (Artech.Genexus.Common.Objects.Attribute)m_NameReference.GetKBObject(Instance.Model);
				}
				return m_Name;
			}
			set
			{
				// Setting replaces both the object and its reference, and null clears both. In
				// every case the name then counts as explicitly set, even when the value is null.
				m_Name = value;
				if (m_Name == null)
				{
					m_NameReference = null;
				}
				else
				{
					m_NameReference = new KBObjectReference((KBObject)m_Name);
				}
				m_IsNameDefault = false;
			}
		}

		/// <summary>
		/// Compatible property, allows getting the name of the Name property as a
		/// string instead of a reference to the object (useful for late bound code).
		/// </summary>
		public string NameName
		{
			get
			{
				// Reading this can trigger resolution of Name. It returns null when no attribute
				// is set or when resolution yields nothing.
				if (Name == null)
				{
					return null;
				}
				return Name.Name;
			}
		}

		/// <summary>
		/// Description of this item (not the base object's description).
		/// XSL: Descripción de este elemento (no la descripción del objeto base).
		/// </summary>
		public string Description
		{
			get { return m_Description; }
			set
			{
				m_Description = value;
				m_IsDescriptionDefault = false;
			}
		}

		/// <summary>
		/// Determine if the field the property is connected to is read-only in the user interface.
		/// </summary>
		public bool ReadOnly
		{
			get { return m_ReadOnly; }
			set
			{
				m_ReadOnly = value;
				m_IsReadOnlyDefault = false;
			}
		}

		/// <summary>
		/// Determina si el campo al que está conectada la propiedad es visible en la interfaz de usuario.
		/// </summary>
		public bool Visible
		{
			get { return m_Visible; }
			set
			{
				m_Visible = value;
				m_IsVisibleDefault = false;
			}
		}

		/// <summary>
		/// Specifies the visibility mechanism to use if this attribute is invisible.
		/// XSL: Especifica el mecanismo de visibilidad cuando esta propiedad es invisible.
		/// </summary>
		public string InvisibleProgrammingStyle
		{
			get { return m_InvisibleProgrammingStyle; }
			set
			{
				m_InvisibleProgrammingStyle = value;
				m_IsInvisibleProgrammingStyleDefault = false;
			}
		}

		/// <summary>
		/// Not documented on Help.
		/// </summary>
		public string ExcelVisible
		{
			get { return m_ExcelVisible; }
			set
			{
				m_ExcelVisible = value;
				m_IsExcelVisibleDefault = false;
			}
		}

		/// <summary>
		/// Not documented on Help.
		/// </summary>
		public string Format
		{
			get { return m_Format; }
			set
			{
				m_Format = value;
				m_IsFormatDefault = false;
			}
		}

		/// <summary>
		/// Create a password field, showing only asterisks when the user types.
		/// XSL: Crear un campo de password, mostrando todo como asteriscos.
		/// </summary>
		public bool IsPassword
		{
			get { return m_IsPassword; }
			set
			{
				m_IsPassword = value;
				m_IsIsPasswordDefault = false;
			}
		}

		/// <summary>
		/// Tooltip to show to the user when hovering over the description.
		/// XSL: Mensaje de ayuda a mostrar al usuario cuando pasa el mouse sobre la descripción.
		/// </summary>
		public string TooltipText
		{
			get { return m_TooltipText; }
			set
			{
				m_TooltipText = value;
				m_IsTooltipTextDefault = false;
			}
		}

		/// <summary>
		/// Type of the tooltip: either a constant value or the name of a variable
		/// whose value will be used to show the tooltip at runtime.
		/// XSL: Tipo del mensaje de ayuda: valor constante o el nombre de una variable
		/// cuyo valor será utilizado en tiempo de ejecución.
		/// </summary>
		public string TooltipTextType
		{
			get { return m_TooltipTextType; }
			set
			{
				m_TooltipTextType = value;
				m_IsTooltipTextTypeDefault = false;
			}
		}

		/// <summary>
		/// Width of the field in CSS units, only valid if the containing form is auto-resized (fluidLayout="True").
		/// XSL: Ancho del control en unidades CSS, sólo válido si el form que lo contiene
		/// es auto-resized (fluidLayout="True").
		/// </summary>
		public string Width
		{
			get { return m_Width; }
			set
			{
				m_Width = value;
				m_IsWidthDefault = false;
			}
		}

		/// <summary>
		/// Height of the field in CSS units, only valid if the containing form is auto-resized (fluidLayout="True").
		/// XSL: Alto del campo en unidades CSS, sólo válido si el form que lo contiene
		/// es auto-resized (fluidLayout="True").
		/// </summary>
		public string Height
		{
			get { return m_Height; }
			set
			{
				m_Height = value;
				m_IsHeightDefault = false;
			}
		}

		/// <summary>
		/// Not documented on Help.
		/// </summary>
		public int Extend
		{
			get { return m_Extend; }
			set
			{
				m_Extend = value;
				m_IsExtendDefault = false;
			}
		}

		/// <summary>
		/// Position of the GeneXus description, whether at the left or top of the field.
		/// XSL: Position of the GeneXus description, whether at the left or top of the field.
		/// Where to show the label associated with this attribute.
		/// </summary>
		public string DescriptionPosition
		{
			get { return m_DescriptionPosition; }
			set
			{
				m_DescriptionPosition = value;
				m_IsDescriptionPositionDefault = false;
			}
		}

		/// <summary>
		/// Specify how this field should be aligned horizontally, allows overriding inherited properties.
		/// XSL: Specify how this field should be aligned horizontally, allows overriding inherited properties.
		/// </summary>
		public string HorizontalAlignment
		{
			get { return m_HorizontalAlignment; }
			set
			{
				m_HorizontalAlignment = value;
				m_IsHorizontalAlignmentDefault = false;
			}
		}

		/// <summary>
		/// Specify how this field should be aligned vertically, allows overriding inherited properties.
		/// XSL: Specify how this field should be aligned vertically, allows overriding inherited properties.
		/// </summary>
		public string VerticalAlignment
		{
			get { return m_VerticalAlignment; }
			set
			{
				m_VerticalAlignment = value;
				m_IsVerticalAlignmentDefault = false;
			}
		}

		/// <summary>
		/// Alternate appearance to use, replacing the control's theme class.
		/// XSL: Apariencia a utilizar en vez de la clase de tema del control.
		/// </summary>
		public string ThemeClass
		{
			get { return m_ThemeClass; }
			set
			{
				m_ThemeClass = value;
				m_IsThemeClassDefault = false;
			}
		}

		/// <summary>
		/// Alternate appearance to use on the field cell (which can include the attribute field, its label,
		/// and the optional attribute picture), replacing the theme class.
		/// XSL: Apariencia a utilizar en la celda del campo (que puede incluir el campo del atributo,
		/// su descripción, y la imagen opcional del atributo) en vez de la clase de tema.
		/// </summary>
		public string AttributeCellThemeClass
		{
			get { return m_AttributeCellThemeClass; }
			set
			{
				m_AttributeCellThemeClass = value;
				m_IsAttributeCellThemeClassDefault = false;
			}
		}

		/// <summary>
		/// Alternate appearance to use on the label (caption), replacing the theme class.
		/// XSL: Apariencia a utilizar en la descripción (caption), en vez de la clase de tema.
		/// </summary>
		public string LabelThemeClass
		{
			get { return m_LabelThemeClass; }
			set
			{
				m_LabelThemeClass = value;
				m_IsLabelThemeClassDefault = false;
			}
		}

		/// <summary>
		/// Alternate appearance to use on the label cell (the cell where the label is), replacing the theme class.
		/// XSL: Apariencia a utilizar en la celda de la descripción (la celda donde está la descripción),
		/// en vez de la clase de tema.
		/// </summary>
		public string LabelCellThemeClass
		{
			get { return m_LabelCellThemeClass; }
			set
			{
				m_LabelCellThemeClass = value;
				m_IsLabelCellThemeClassDefault = false;
			}
		}

		/// <summary>
		/// Determina si la descripción contendrá un link que permita navegar a otra transacción cuya clave es igual a la
		/// de esta atributo, o solo si el atributo es un GxFlatComment, continuar navegando.
		/// </summary>
		public bool Autolink
		{
			get { return m_Autolink; }
			set
			{
				m_Autolink = value;
				m_IsAutolinkDefault = false;
			}
		}

		/// <summary>
		/// Nombre de la transacción a la que se linkeará, si no se especifica ninguno lo hará a la transacción
		/// que contiene a la atributo.
		/// </summary>
		public string LinkTo
		{
			get { return m_LinkTo; }
			set
			{
				m_LinkTo = value;
				m_IsLinkToDefault = false;
			}
		}

		/// <summary>
		/// Determina cual será el nivel que tendrá el link. Por defecto cada tipo de link tiene un
		/// nivel jerárquico en base al cual se determinará cuantos links apilados se podrán tener. Si la transacción
		/// a linkear está en un nivel mayor al nivel del link, no se tomará en cuenta dicho link.
		/// </summary>
		public string Level
		{
			get { return m_Level; }
			set
			{
				m_Level = value;
				m_IsLevelDefault = false;
			}
		}

		/// <summary>
		/// Not documented on Help.
		/// </summary>
		public bool GridLoadControl
		{
			get { return m_GridLoadControl; }
			set
			{
				m_GridLoadControl = value;
				m_IsGridLoadControlDefault = false;
			}
		}

		/// <summary>
		/// Not documented on Help.
		/// </summary>
		public bool AllowOrder
		{
			get { return m_AllowOrder; }
			set
			{
				m_AllowOrder = value;
				m_IsAllowOrderDefault = false;
			}
		}

		/// <summary>
		/// Not documented on Help.
		/// </summary>
		public bool RefreshOnLostFocus
		{
			get { return m_RefreshOnLostFocus; }
			set
			{
				m_RefreshOnLostFocus = value;
				m_IsRefreshOnLostFocusDefault = false;
			}
		}

		/// <summary>
		/// Hace que la columna pueda o no ser ocultada por el usuario desde el inspector de grilla.
		/// </summary>
		public string Hideable
		{
			get { return m_Hideable; }
			set
			{
				m_Hideable = value;
				m_IsHideableDefault = false;
			}
		}

		/// <summary>
		/// Not documented on Help.
		/// </summary>
		public string Lock
		{
			get { return m_Lock; }
			set
			{
				m_Lock = value;
				m_IsLockDefault = false;
			}
		}

		/// <summary>
		/// Not documented on Help.
		/// </summary>
		public string Sortable
		{
			get { return m_Sortable; }
			set
			{
				m_Sortable = value;
				m_IsSortableDefault = false;
			}
		}

		/// <summary>
		/// Not documented on Help.
		/// </summary>
		public string Resizable
		{
			get { return m_Resizable; }
			set
			{
				m_Resizable = value;
				m_IsResizableDefault = false;
			}
		}

		/// <summary>
		/// Not documented on Help.
		/// </summary>
		public string MenuDisabled
		{
			get { return m_MenuDisabled; }
			set
			{
				m_MenuDisabled = value;
				m_IsMenuDisabledDefault = false;
			}
		}

		/// <summary>
		/// Nombre del grupo de columnas en la cabecera de la grilla.
		/// </summary>
		public string HeaderGroup
		{
			get { return m_HeaderGroup; }
			set
			{
				m_HeaderGroup = value;
				m_IsHeaderGroupDefault = false;
			}
		}


		//
		// Child elements
		//

		/// <summary>
		/// Link to another part of the KB.
		/// </summary>
		public LinkElement Link
		{
			get { return m_Link; }
			set
			{
				// This expects a non-null element, which is adopted by setting its Parent to this.
				m_Link = value;
				m_Link.Parent = this;
			}
		}

		/// <summary>
		/// Additional control-specific information.
		/// </summary>
		public ControlInfoElement ControlInfo
		{
			get { return m_ControlInfo; }
			set
			{
				// This expects a non-null element, which is adopted by setting its Parent to this.
				m_ControlInfo = value;
				m_ControlInfo.Parent = this;
			}
		}

		/// <summary>
		/// Prompt rule to apply to this attribute.
		/// </summary>
		public PromptRuleElement Prompt
		{
			get { return m_Prompt; }
			set
			{
				// This expects a non-null element, which is adopted by setting its Parent to this.
				m_Prompt = value;
				m_Prompt.Parent = this;
			}
		}

		/// <summary>
		/// Help elements.
		/// </summary>
		public HelpElement Help
		{
			// This is a fixed collection created by Initialize. Callers can add to it but cannot
			// replace it.
			get { return m_Help; }
		}

		/// <summary>
		/// Documentation elements.
		/// </summary>
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		/// <summary>
		/// Adds a new HelpParagraphElement to the Help collection and returns it.
		/// </summary>
		public HelpParagraphElement AddHelpParagraph()
		{
			// The new paragraph is appended at the end and returned for the caller to fill in.
			HelpParagraphElement newElement = new HelpParagraphElement();
			m_Help.Add(newElement);
			return newElement;
		}

		/// <summary>
		/// Adds a new DocumentationContentElement to the Documentation collection and returns it.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			// The new content item is appended at the end and returned for the caller to fill in.
			DocumentationContentElement newElement = new DocumentationContentElement();
			m_Documentation.Add(newElement);
			return newElement;
		}

		#endregion

		#region Public Transient Properties

		/// <summary>
		/// Path of this element in the serialized instance (passed to and returned from a Pattern Refactor).
		/// </summary>
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		#endregion

		#region Internal Methods (Serialization)

		/// <summary>
		/// Loads this object from the specified serialized part.
		/// </summary>
		/// <param name="element">Serialized part to load from.</param>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			// The type must be exactly "Attribute". The comparison is ordinal and case-sensitive.
			if (element.Type != "Attribute")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Attribute"));
			}

			// This clears every value, flag and child collection before anything is read. Loading
			// into an element that was already used therefore keeps no old help paragraphs or
			// documentation entries next to the loaded ones. Initialize leaves Parent and
			// InternalPath alone, so the path recorded above survives.
			Initialize();

			//Set batch variables
			m_ElementName = element.Name;

			//Set properties
			m_NameReference = element.Attributes.GetPropertyValue<KBObjectReference>("nameReference");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Description = element.Attributes.GetPropertyValue<string>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
			m_ReadOnly = element.Attributes.GetPropertyValue<bool>("readOnly");
			m_IsReadOnlyDefault = element.Attributes.IsPropertyDefault("readOnly");
			m_Visible = element.Attributes.GetPropertyValue<bool>("visible");
			m_IsVisibleDefault = element.Attributes.IsPropertyDefault("visible");
			m_InvisibleProgrammingStyle = element.Attributes.GetPropertyValue<string>("invisibleProgrammingStyle");
			m_IsInvisibleProgrammingStyleDefault = element.Attributes.IsPropertyDefault("invisibleProgrammingStyle");
			m_ExcelVisible = element.Attributes.GetPropertyValue<string>("excelVisible");
			m_IsExcelVisibleDefault = element.Attributes.IsPropertyDefault("excelVisible");
			m_Format = element.Attributes.GetPropertyValue<string>("format");
			m_IsFormatDefault = element.Attributes.IsPropertyDefault("format");
			m_IsPassword = element.Attributes.GetPropertyValue<bool>("isPassword");
			m_IsIsPasswordDefault = element.Attributes.IsPropertyDefault("isPassword");
			m_TooltipText = element.Attributes.GetPropertyValue<string>("tooltipText");
			m_IsTooltipTextDefault = element.Attributes.IsPropertyDefault("tooltipText");
			m_TooltipTextType = element.Attributes.GetPropertyValue<string>("tooltipTextType");
			m_IsTooltipTextTypeDefault = element.Attributes.IsPropertyDefault("tooltipTextType");
			m_Width = element.Attributes.GetPropertyValue<string>("width");
			m_IsWidthDefault = element.Attributes.IsPropertyDefault("width");
			m_Height = element.Attributes.GetPropertyValue<string>("height");
			m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");
			m_Extend = element.Attributes.GetPropertyValue<int>("extend");
			m_IsExtendDefault = element.Attributes.IsPropertyDefault("extend");
			m_DescriptionPosition = element.Attributes.GetPropertyValue<string>("descriptionPosition");
			m_IsDescriptionPositionDefault = element.Attributes.IsPropertyDefault("descriptionPosition");
			m_HorizontalAlignment = element.Attributes.GetPropertyValue<string>("horizontalAlignment");
			m_IsHorizontalAlignmentDefault = element.Attributes.IsPropertyDefault("horizontalAlignment");
			m_VerticalAlignment = element.Attributes.GetPropertyValue<string>("verticalAlignment");
			m_IsVerticalAlignmentDefault = element.Attributes.IsPropertyDefault("verticalAlignment");
			m_ThemeClass = element.Attributes.GetPropertyValue<string>("themeClass");
			m_IsThemeClassDefault = element.Attributes.IsPropertyDefault("themeClass");
			m_AttributeCellThemeClass = element.Attributes.GetPropertyValue<string>("attributeCellThemeClass");
			m_IsAttributeCellThemeClassDefault = element.Attributes.IsPropertyDefault("attributeCellThemeClass");
			m_LabelThemeClass = element.Attributes.GetPropertyValue<string>("labelThemeClass");
			m_IsLabelThemeClassDefault = element.Attributes.IsPropertyDefault("labelThemeClass");
			m_LabelCellThemeClass = element.Attributes.GetPropertyValue<string>("labelCellThemeClass");
			m_IsLabelCellThemeClassDefault = element.Attributes.IsPropertyDefault("labelCellThemeClass");
			m_Autolink = element.Attributes.GetPropertyValue<bool>("autolink");
			m_IsAutolinkDefault = element.Attributes.IsPropertyDefault("autolink");
			m_LinkTo = element.Attributes.GetPropertyValue<string>("linkTo");
			m_IsLinkToDefault = element.Attributes.IsPropertyDefault("linkTo");
			m_Level = element.Attributes.GetPropertyValue<string>("level");
			m_IsLevelDefault = element.Attributes.IsPropertyDefault("level");
			m_GridLoadControl = element.Attributes.GetPropertyValue<bool>("gridLoadControl");
			m_IsGridLoadControlDefault = element.Attributes.IsPropertyDefault("gridLoadControl");
			m_AllowOrder = element.Attributes.GetPropertyValue<bool>("allowOrder");
			m_IsAllowOrderDefault = element.Attributes.IsPropertyDefault("allowOrder");
			m_RefreshOnLostFocus = element.Attributes.GetPropertyValue<bool>("refreshOnLostFocus");
			m_IsRefreshOnLostFocusDefault = element.Attributes.IsPropertyDefault("refreshOnLostFocus");
			m_Hideable = element.Attributes.GetPropertyValue<string>("hideable");
			m_IsHideableDefault = element.Attributes.IsPropertyDefault("hideable");
			m_Lock = element.Attributes.GetPropertyValue<string>("lock");
			m_IsLockDefault = element.Attributes.IsPropertyDefault("lock");
			m_Sortable = element.Attributes.GetPropertyValue<string>("sortable");
			m_IsSortableDefault = element.Attributes.IsPropertyDefault("sortable");
			m_Resizable = element.Attributes.GetPropertyValue<string>("resizable");
			m_IsResizableDefault = element.Attributes.IsPropertyDefault("resizable");
			m_MenuDisabled = element.Attributes.GetPropertyValue<string>("menuDisabled");
			m_IsMenuDisabledDefault = element.Attributes.IsPropertyDefault("menuDisabled");
			m_HeaderGroup = element.Attributes.GetPropertyValue<string>("headerGroup");
			m_IsHeaderGroupDefault = element.Attributes.IsPropertyDefault("headerGroup");

			//Load child element data
			foreach (PatternInstanceElement child in element.Children)
			{
				// Child names other than the five below are skipped without error.
				switch (child.Name)
				{
					case "link":
						{
							LinkElement newElement = new LinkElement();
							newElement.LoadFrom(child);
							// The setter also makes this element the Parent of the loaded child.
							Link = newElement; //Note: Assigns object to Link property as well. Do not change order.
						}
						break;
					case "controlInfo":
						{
							ControlInfoElement newElement = new ControlInfoElement();
							newElement.LoadFrom(child);
							ControlInfo = newElement; //Note: Assigns object to ControlInfo property as well. Do not change order.
						}
						break;
					case "prompt":
						{
							PromptRuleElement newElement = new PromptRuleElement();
							newElement.LoadFrom(child);
							Prompt = newElement; //Note: Assigns object to Prompt property as well. Do not change order.
						}
						break;
					case "help":
						// Every child of "help" is loaded as a paragraph, whatever its name.
						// SaveTo always writes them back as "paragraph".
						foreach (PatternInstanceElement childEvent in child.Children)
						{
							HelpParagraphElement newEvent = new HelpParagraphElement();
							newEvent.LoadFrom(childEvent);
							Help.Add(newEvent);
						}
						break;
					case "documentation":
						foreach (PatternInstanceElement childContent in child.Children)
						{
							DocumentationContentElement newContent = new DocumentationContentElement();
							newContent.LoadFrom(childContent);
							Documentation.Add(newContent);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Saves this object in the specified serialized part.
		/// </summary>
		/// <param name="element">Serialized part where the object will be saved.</param>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Attribute")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Attribute"));
			}

			// The writes below only add attributes and children, so the target element is reset
			// before them.
			element.Initialize();
			// This flag is set before any property or child is written and is reset only at the
			// very end of this method.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			//Save properties
			SaveAttribute(element, "nameReference", m_NameReference, m_IsNameDefault);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			SaveAttribute(element, "readOnly", m_ReadOnly, m_IsReadOnlyDefault);
			SaveAttribute(element, "visible", m_Visible, m_IsVisibleDefault);
			SaveAttribute(element, "invisibleProgrammingStyle", m_InvisibleProgrammingStyle, m_IsInvisibleProgrammingStyleDefault);
			SaveAttribute(element, "excelVisible", m_ExcelVisible, m_IsExcelVisibleDefault);
			SaveAttribute(element, "format", m_Format, m_IsFormatDefault);
			SaveAttribute(element, "isPassword", m_IsPassword, m_IsIsPasswordDefault);
			SaveAttribute(element, "tooltipText", m_TooltipText, m_IsTooltipTextDefault);
			SaveAttribute(element, "tooltipTextType", m_TooltipTextType, m_IsTooltipTextTypeDefault);
			SaveAttribute(element, "width", m_Width, m_IsWidthDefault);
			SaveAttribute(element, "height", m_Height, m_IsHeightDefault);
			SaveAttribute(element, "extend", m_Extend, m_IsExtendDefault);
			SaveAttribute(element, "descriptionPosition", m_DescriptionPosition, m_IsDescriptionPositionDefault);
			SaveAttribute(element, "horizontalAlignment", m_HorizontalAlignment, m_IsHorizontalAlignmentDefault);
			SaveAttribute(element, "verticalAlignment", m_VerticalAlignment, m_IsVerticalAlignmentDefault);
			SaveAttribute(element, "themeClass", m_ThemeClass, m_IsThemeClassDefault);
			SaveAttribute(element, "attributeCellThemeClass", m_AttributeCellThemeClass, m_IsAttributeCellThemeClassDefault);
			SaveAttribute(element, "labelThemeClass", m_LabelThemeClass, m_IsLabelThemeClassDefault);
			SaveAttribute(element, "labelCellThemeClass", m_LabelCellThemeClass, m_IsLabelCellThemeClassDefault);
			SaveAttribute(element, "autolink", m_Autolink, m_IsAutolinkDefault);
			SaveAttribute(element, "linkTo", m_LinkTo, m_IsLinkToDefault);
			SaveAttribute(element, "level", m_Level, m_IsLevelDefault);
			SaveAttribute(element, "gridLoadControl", m_GridLoadControl, m_IsGridLoadControlDefault);
			SaveAttribute(element, "allowOrder", m_AllowOrder, m_IsAllowOrderDefault);
			SaveAttribute(element, "refreshOnLostFocus", m_RefreshOnLostFocus, m_IsRefreshOnLostFocusDefault);
			SaveAttribute(element, "hideable", m_Hideable, m_IsHideableDefault);
			SaveAttribute(element, "lock", m_Lock, m_IsLockDefault);
			SaveAttribute(element, "sortable", m_Sortable, m_IsSortableDefault);
			SaveAttribute(element, "resizable", m_Resizable, m_IsResizableDefault);
			SaveAttribute(element, "menuDisabled", m_MenuDisabled, m_IsMenuDisabledDefault);
			SaveAttribute(element, "headerGroup", m_HeaderGroup, m_IsHeaderGroupDefault);

			//Save child element data
			if (m_Link != null)
			{
				// Optional children are written only when present. On load, a missing "link"
				// leaves Link null, as Initialize set it.
				PatternInstanceElement child = element.Children.AddNewElement("link");
				m_Link.SaveTo(child);
			}
			if (m_ControlInfo != null)
			{
				PatternInstanceElement child = element.Children.AddNewElement("controlInfo");
				m_ControlInfo.SaveTo(child);
			}
			if (m_Prompt != null)
			{
				PatternInstanceElement child = element.Children.AddNewElement("prompt");
				m_Prompt.SaveTo(child);
			}
			if (m_Help != null)
			{
				// The "help" container is created only when there is at least one paragraph, so an
				// empty collection leaves no child behind. The lookup by name in the loop below
				// always finds the container, because the loop runs only when Count is above zero.
				if (m_Help.Count > 0)
				{
					element.Children.AddNewElement("help");
				}
				foreach (HelpParagraphElement childElement in m_Help)
				{
					// Each paragraph goes under the single "help" child, in collection order,
					// named "paragraph" to match what LoadFrom and GetElement read.
					PatternInstanceElement child = element.Children["help"].Children.AddNewElement("paragraph");
					childElement.SaveTo(child);
				}
			}
			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
				{
					// This follows the same rule as help: the container appears only when there is
					// content, and items are named "content".
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement childElement in m_Documentation)
				{
					PatternInstanceElement child = element.Children["documentation"].Children.AddNewElement("content");
					childElement.SaveTo(child);
				}
			}

			//Transient
			InternalPath = element.InternalPath;

			// The flag is cleared only after every property, every child and the path have been
			// written.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// A value is written only when it was explicitly set and is not null. A string explicitly
		/// set to null is therefore dropped, and on the next load that property comes back as
		/// default.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		#endregion

		#region Other Implementations

		/// <summary>
		/// Creates a deep copy of the source object and all its children.
		/// </summary>
		public AttributeElement Clone()
		{
			// The copy is filled through the public setters, so every default flag in the copy
			// becomes false. A property that was default in the source is saved explicitly from
			// the copy, with the value it had. Parent, InternalPath and the element name are not
			// copied, so the copy starts detached and named "<Unknown>".
			AttributeElement newElement = new AttributeElement();
			// Reading Name may resolve the reference through Instance.Model. If the source's
			// object has not been resolved yet, the source needs a parent here.
			newElement.Name = Name;
			newElement.Description = Description;
			newElement.ReadOnly = ReadOnly;
			newElement.Visible = Visible;
			newElement.InvisibleProgrammingStyle = InvisibleProgrammingStyle;
			newElement.ExcelVisible = ExcelVisible;
			newElement.Format = Format;
			newElement.IsPassword = IsPassword;
			newElement.TooltipText = TooltipText;
			newElement.TooltipTextType = TooltipTextType;
			newElement.Width = Width;
			newElement.Height = Height;
			newElement.Extend = Extend;
			newElement.DescriptionPosition = DescriptionPosition;
			newElement.HorizontalAlignment = HorizontalAlignment;
			newElement.VerticalAlignment = VerticalAlignment;
			newElement.ThemeClass = ThemeClass;
			newElement.AttributeCellThemeClass = AttributeCellThemeClass;
			newElement.LabelThemeClass = LabelThemeClass;
			newElement.LabelCellThemeClass = LabelCellThemeClass;
			newElement.Autolink = Autolink;
			newElement.LinkTo = LinkTo;
			newElement.Level = Level;
			newElement.GridLoadControl = GridLoadControl;
			newElement.AllowOrder = AllowOrder;
			newElement.RefreshOnLostFocus = RefreshOnLostFocus;
			newElement.Hideable = Hideable;
			newElement.Lock = Lock;
			newElement.Sortable = Sortable;
			newElement.Resizable = Resizable;
			newElement.MenuDisabled = MenuDisabled;
			newElement.HeaderGroup = HeaderGroup;

			if (Link != null)
			{
				// Assigning through the setter makes the new element the Parent of the cloned
				// child.
				newElement.Link = Link.Clone();
			}
			if (ControlInfo != null)
			{
				newElement.ControlInfo = ControlInfo.Clone();
			}
			if (Prompt != null)
			{
				newElement.Prompt = Prompt.Clone();
			}

			foreach (HelpParagraphElement item in Help)
			{
				newElement.Help.Add(item.Clone());
			}
			foreach (DocumentationContentElement item in Documentation)
			{
				newElement.Documentation.Add(item.Clone());
			}

			return newElement;
		}
		/// <summary>
		/// This interface form of Clone returns the same deep copy.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Returns a child data object matching a list of relative path elements,
		/// or null if it can't be found.
		/// </summary>
		/// <param name="path">List of relative path elements.</param>
		/// <returns>A child element, or null.</returns>
		internal object GetElement(List<string> path)
		{
			// An empty path means this element. The list is consumed: each level removes its
			// leading entry before passing the rest on, so the caller's list is shorter
			// afterwards.
			if (path.Count == 0)
			{
				return this;
			}

			string name;
			int index;
			PXWorkWithInstance.ParseChildPath(path[0], out name, out index);
			path.RemoveAt(0);

			switch (name)
			{
				case "link":
					{
						if (Link != null)
						return Link.GetElement(path);
						else
						return null;
					}
				case "controlInfo":
					{
						if (ControlInfo != null)
						return ControlInfo.GetElement(path);
						else
						return null;
					}
				case "prompt":
					{
						if (Prompt != null)
						return Prompt.GetElement(path);
						else
						return null;
					}
				case "help":
					{
						// "help" on its own returns the collection itself. A further entry must
						// name a "paragraph" item, or an exception is thrown.
						if (path.Count == 0)
						return Help;
						string itemName;
						int itemIndex;
						PXWorkWithInstance.ParseChildPath(path[0], out itemName, out itemIndex);
						if (itemName != "paragraph")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name + "/" + itemName, this.GetType()));
						path.RemoveAt(0);
						// An index outside the collection returns null instead of throwing, unlike
						// a wrong item name.
						if (Help != null && itemIndex >= 0 && itemIndex < Help.Count)
						{
							return Help[itemIndex].GetElement(path);
						}
						else
						{
							return null;
						}
					}
				case "documentation":
					{
						// This works like "help" above, with "content" as the only item name
						// allowed.
						if (path.Count == 0)
						return Documentation;
						string itemName;
						int itemIndex;
						PXWorkWithInstance.ParseChildPath(path[0], out itemName, out itemIndex);
						if (itemName != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name + "/" + itemName, this.GetType()));
						path.RemoveAt(0);
						if (Documentation != null && itemIndex >= 0 && itemIndex < Documentation.Count)
						{
							return Documentation[itemIndex].GetElement(path);
						}
						else
						{
							return null;
						}
					}
			}
			// This is reached only for names not matched above. Unknown children are an error
			// here, while LoadFrom skips them.
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name, this.GetType()));
		}

		#endregion

		#region Overridden Members

		/// <summary>
		/// Returns this object formatted as text for user display.
		/// </summary>
		public override string ToString()
		{
			// When the name is null or cannot be resolved, the null argument formats as an empty
			// string.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", NameName);
		}

		#endregion
	}
}
