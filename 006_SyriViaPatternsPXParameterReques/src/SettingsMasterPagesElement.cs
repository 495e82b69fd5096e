using System;
using System.Collections.Generic;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Properties;
using Artech.Udm.Framework;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common;
using Artech.Common;
using Artech.Packages.Patterns;

using System.ComponentModel.Design;

namespace SyriVia.Patterns.PXParameterRequest
{
	public class SettingsMasterPagesElement : IPXParameterRequestSettingsElement
	{
		#region Elementos genéricos
		// Elementos genéricos: son atributos que aparecerán en todas las instancias
		protected string m_ElementName;
		#endregion Elementos genéricos

		#region Elementos específicos
		private WebPanel m_WebPanel;
		private KBObjectReference m_WebPanelReference;
		private string m_WebPanelName;
		private bool m_IsWebPanelDefault;
		private WebPanel m_List;
		private KBObjectReference m_ListReference;
		private string m_ListName;
		private bool m_IsListDefault;
		private WebPanel m_Process;
		private KBObjectReference m_ProcessReference;
		private string m_ProcessName;
		private bool m_IsProcessDefault;
		private WebPanel m_Report;
		private KBObjectReference m_ReportReference;
		private string m_ReportName;
		private bool m_IsReportDefault;
		private WebPanel m_Popup;
		private KBObjectReference m_PopupReference;
		private string m_PopupName;
		private bool m_IsPopupDefault;
		private WebPanel m_Prompt;
		private KBObjectReference m_PromptReference;
		private string m_PromptName;
		private bool m_IsPromptDefault;
		#endregion Elementos específicos

		#region Elementos internos
		// Elementos internos: son atributos que no tienen influencia en la aplicación (no son objetos KB)
		private PXParameterRequestSettings m_Parent;
		private string m_InternalPath;
		#endregion Elementos internos

		#region Constructor
		public SettingsMasterPagesElement()
		{
			// Inicializamos el objeto SettingsMasterPagesElement
			Initialize();
		}

		/// <summary>
		/// All six slots start empty with their default flags true, so a fresh element writes
		/// nothing on SaveTo.
		/// </summary>
		public void Initialize()
		{
			// Inicializamos el objeto SettingsMasterPagesElement
			this.m_ElementName = "<Unknown>";
			m_WebPanel = null;
			m_WebPanelReference = null;
			m_WebPanelName = null;
			m_IsWebPanelDefault = true;
			m_List = null;
			m_ListReference = null;
			m_ListName = null;
			m_IsListDefault = true;
			m_Process = null;
			m_ProcessReference = null;
			m_ProcessName = null;
			m_IsProcessDefault = true;
			m_Report = null;
			m_ReportReference = null;
			m_ReportName = null;
			m_IsReportDefault = true;
			m_Popup = null;
			m_PopupReference = null;
			m_PopupName = null;
			m_IsPopupDefault = true;
			m_Prompt = null;
			m_PromptReference = null;
			m_PromptName = null;
			m_IsPromptDefault = true;
		}
		#endregion Constructor

		#region Propiedades de Acceso
		/// <summary>
		/// Obtiene el objeto de configuración de este elemento
		/// </summary>
		public PXParameterRequestSettings Settings
		{
			// Needs Parent set. Without a parent the cast yields null and reading Settings throws
			// NullReferenceException.
			get
			{
				// Obtenemos el objeto de configuración del nodo "Padre"
				return ((IPXParameterRequestSettingsElement)Parent).Settings;
			}
		}

		/// <summary>
		/// Obtiene o modifica el elemento padre de este elemento
		/// </summary>
		public PXParameterRequestSettings Parent
		{
			get
			{
				return m_Parent;
			}
			internal set
			{
				m_Parent = value;
			}
		}
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent
		{
			get
			{
				return Parent;
			}
		}

		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}

		public WebPanel WebPanel
		{
			get
			{
				// Resolved once from the reference and cached. This goes through Settings, so it
				// needs a parent. A reference that yields an object other than a WebPanel fails at
				// this cast.
				if (m_WebPanel == null && m_WebPanelReference != null)
				{
					m_WebPanel = (WebPanel)m_WebPanelReference.GetKBObject(this.Settings.Model);
				}
				return m_WebPanel;
			}
			set
			{
				m_WebPanel = value;
				// Object, reference and name always change together here. Assigning null clears
				// all three but still marks the slot as set; SaveTo then writes nothing for it
				// because the reference is null.
				m_WebPanelReference = (m_WebPanel != null ? new KBObjectReference(m_WebPanel) : null);
				m_WebPanelName = (m_WebPanel != null ? m_WebPanel.Name : null);
				m_IsWebPanelDefault = false;
			}
		}

		public string WebPanelName
		{
			get
			{
				// The name resolves on its own from the reference, so reading it does not load the
				// panel.
				if (m_WebPanelName == null && m_WebPanelReference != null)
				{
					m_WebPanelName = m_WebPanelReference.GetName(this.Settings.Model);
				}
				return m_WebPanelName;
			}
		}

		public WebPanel List
		{
			get
			{
				if (m_List == null && m_ListReference != null)
				{
					m_List = (WebPanel)m_ListReference.GetKBObject(this.Settings.Model);
				}
				return m_List;
			}
			set
			{
				m_List = value;
				m_ListReference = (m_List != null ? new KBObjectReference(m_List) : null);
				m_ListName = (m_List != null ? m_List.Name : null);
				m_IsListDefault = false;
			}
		}

		public string ListName
		{
			get
			{
				if (m_ListName == null && m_ListReference != null)
				{
					m_ListName = m_ListReference.GetName(this.Settings.Model);
				}
				return m_ListName;
			}
		}

		public WebPanel Process
		{
			get
			{
				if (m_Process == null && m_ProcessReference != null)
				{
					m_Process = (WebPanel)m_ProcessReference.GetKBObject(this.Settings.Model);
				}
				return m_Process;
			}
			set
			{
				m_Process = value;
				m_ProcessReference = (m_Process != null ? new KBObjectReference(m_Process) : null);
				m_ProcessName = (m_Process != null ? m_Process.Name : null);
				m_IsProcessDefault = false;
			}
		}

		public string ProcessName
		{
			get
			{
				if (m_ProcessName == null && m_ProcessReference != null)
				{
					m_ProcessName = m_ProcessReference.GetName(this.Settings.Model);
				}
				return m_ProcessName;
			}
		}

		public WebPanel Report
		{
			get
			{
				if (m_Report == null && m_ReportReference != null)
				{
					m_Report = (WebPanel)m_ReportReference.GetKBObject(this.Settings.Model);
				}
				return m_Report;
			}
			set
			{
				m_Report = value;
				m_ReportReference = (m_Report != null ? new KBObjectReference(m_Report) : null);
				m_ReportName = (m_Report != null ? m_Report.Name : null);
				m_IsReportDefault = false;
			}
		}

		public string ReportName
		{
			get
			{
				if (m_ReportName == null && m_ReportReference != null)
				{
					m_ReportName = m_ReportReference.GetName(this.Settings.Model);
				}
				return m_ReportName;
			}
		}

		public WebPanel Popup
		{
			get
			{
				if (m_Popup == null && m_PopupReference != null)
				{
					m_Popup = (WebPanel)m_PopupReference.GetKBObject(this.Settings.Model);
				}
				return m_Popup;
			}
			set
			{
				m_Popup = value;
				m_PopupReference = (m_Popup != null ? new KBObjectReference(m_Popup) : null);
				m_PopupName = (m_Popup != null ? m_Popup.Name : null);
				m_IsPopupDefault = false;
			}
		}

		public string PopupName
		{
			get
			{
				if (m_PopupName == null && m_PopupReference != null)
				{
					m_PopupName = m_PopupReference.GetName(this.Settings.Model);
				}
				return m_PopupName;
			}
		}

		public WebPanel Prompt
		{
			get
			{
				if (m_Prompt == null && m_PromptReference != null)
				{
					m_Prompt = (WebPanel)m_PromptReference.GetKBObject(this.Settings.Model);
				}
				return m_Prompt;
			}
			set
			{
				m_Prompt = value;
				m_PromptReference = (m_Prompt != null ? new KBObjectReference(m_Prompt) : null);
				m_PromptName = (m_Prompt != null ? m_Prompt.Name : null);
				m_IsPromptDefault = false;
			}
		}

		public string PromptName
		{
			get
			{
				if (m_PromptName == null && m_PromptReference != null)
				{
					m_PromptName = m_PromptReference.GetName(this.Settings.Model);
				}
				return m_PromptName;
			}
		}

		/// <summary>
		/// Obtiene la propiedad InternalPath, útil luego de una llamada a LoadFrom o SaveTo.
		/// </summary>
		/// <value>La ruta interna de este objeto.</value>
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		#endregion Propiedades de Acceso

		#region Métodos
		/// <summary>
		/// Requires an element of type "MasterPages". Initialize drops cached objects and names
		/// from any earlier load but leaves InternalPath and Parent.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			// Guardamos la "Ruta interna" del elemento
			InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "MasterPages")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "MasterPages"));

			// Inicializamos todos los atributos a sus valores por defecto
			Initialize();

			// Obtenemos los valores de los atributos
			// Elementos genéricos:
			this.m_ElementName = element.Name;

			// Elementos específicos:
			m_WebPanelReference = element.Attributes.GetPropertyValue<KBObjectReference>("WebPanelReference");
			// The default state is read under the plain name ("WebPanel") while the value comes
			// from "WebPanelReference"; renaming one does not rename the other. Only references
			// are loaded here; objects and names stay null until first read.
			m_IsWebPanelDefault = element.Attributes.IsPropertyDefault("WebPanel");
			m_ListReference = element.Attributes.GetPropertyValue<KBObjectReference>("ListReference");
			m_IsListDefault = element.Attributes.IsPropertyDefault("List");
			m_ProcessReference = element.Attributes.GetPropertyValue<KBObjectReference>("ProcessReference");
			m_IsProcessDefault = element.Attributes.IsPropertyDefault("Process");
			m_ReportReference = element.Attributes.GetPropertyValue<KBObjectReference>("ReportReference");
			m_IsReportDefault = element.Attributes.IsPropertyDefault("Report");
			m_PopupReference = element.Attributes.GetPropertyValue<KBObjectReference>("PopupReference");
			m_IsPopupDefault = element.Attributes.IsPropertyDefault("Popup");
			m_PromptReference = element.Attributes.GetPropertyValue<KBObjectReference>("PromptReference");
			m_IsPromptDefault = element.Attributes.IsPropertyDefault("Prompt");
		}

		/// <summary>
		/// Clears the element and writes only references, never names or objects, for slots that
		/// are set and non-null. Every write stays between setting and resetting
		/// PatternInstanceElementIsSerializing. InternalPath is refreshed afterwards.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			// Chequeamos argumentos
			if (element == null)
				throw new ArgumentNullException("element");
			// Si el elemento es de un tipo distinto al esperado, flaseamos
			if (element.Type != "MasterPages")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "MasterPages"));
			
			// Inicializamos el elemento (limpiar).
			element.Initialize();

			// Flasheamos a la estructura pattern.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Elementos específicos:
			SaveAttribute(element, "WebPanelReference", m_WebPanelReference, m_IsWebPanelDefault);
			SaveAttribute(element, "ListReference", m_ListReference, m_IsListDefault);
			SaveAttribute(element, "ProcessReference", m_ProcessReference, m_IsProcessDefault);
			SaveAttribute(element, "ReportReference", m_ReportReference, m_IsReportDefault);
			SaveAttribute(element, "PopupReference", m_PopupReference, m_IsPopupDefault);
			SaveAttribute(element, "PromptReference", m_PromptReference, m_IsPromptDefault);

			// Guardamos la "Ruta interna" del elemento
			InternalPath = element.InternalPath;
			// Reseteamos el flag de escritura
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Mete en el atributo dado una propiedad dada.
		/// </summary>
		/// <param name="element">El elemento.</param>
		/// <param name="attName">Nombre de atributo.</param>
		/// <param name="attValue">Valor del atributo (nulo para sacarlo).</param>
		/// <param name="isAttDefault">Un flag que indica si el atributo es el valor default.</param>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// OJO: Acá está la manguerita por la cual se vician
			// los archivos de backup, ya que si el attValue es nulo
			// para un atributo determinado, lo borra y no
			// lo restaura. Cuidado!
			if (!isAttDefault)
			{
				// A null reference is skipped, so a cleared slot leaves the attribute as
				// element.Initialize left it.
				if (attValue != null)
				{
					element.Attributes[attName] = attValue;
				}
			}
		}

		/// <summary>
		/// Clonar en un nuevo objeto de la clase SettingsMasterPagesElement con los atributos genéricos y específicos del
		/// tipo de patrón.
		/// </summary>
		/// <returns>SettingsMasterPagesElement.</returns>
		public SettingsMasterPagesElement Clone()
		{
			SettingsMasterPagesElement NewSettingsMasterPagesElement = new SettingsMasterPagesElement();
			// Each getter resolves a loaded reference through Settings.Model, so cloning an
			// element that came from LoadFrom needs a parent. Each setter then builds a new
			// reference, fills the name and clears the default flag, so the copy writes all six on
			// SaveTo except null ones. ElementName, Parent and InternalPath are not copied.
			NewSettingsMasterPagesElement.WebPanel = WebPanel;
			NewSettingsMasterPagesElement.List = List;
			NewSettingsMasterPagesElement.Process = Process;
			NewSettingsMasterPagesElement.Report = Report;
			NewSettingsMasterPagesElement.Popup = Popup;
			NewSettingsMasterPagesElement.Prompt = Prompt;
			return NewSettingsMasterPagesElement;
		}

		/// <summary>
		/// Clonar en un nuevo objeto de la clase IPXParameterRequestSettingsElement.
		/// </summary>
		/// <returns>IPXParameterRequestSettingsElement.</returns>
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// This element has no children: an empty path means the element itself, and any other path
		/// fails naming its first segment.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;
			// si llegamos acá, el objeto que nos piden no es final, queremos pedir KBObjects
			// de un objeto que no es un descendiente de WebPanel
			string name = path[0];

			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.",
				name, this.GetType()));
		}

		public override string ToString()
		{
			// Matches the element type LoadFrom and SaveTo require.
			return "MasterPages";
		}
		#endregion
	}
}
