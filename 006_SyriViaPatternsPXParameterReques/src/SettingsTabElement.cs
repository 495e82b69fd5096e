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
	public class SettingsTabElement : IPXParameterRequestSettingsElement
	{
		#region Elementos genéricos
		// Elementos genéricos: son atributos que aparecerán en todas las instancias
		protected string m_ElementName;
		#endregion Elementos genéricos

		#region Elementos específicos
		private string m_FirstNotSelected;
		private bool m_IsFirstNotSelectedDefault;
		private string m_LastNotSelected;
		private bool m_IsLastNotSelectedDefault;
		private string m_PreviousTab;
		private bool m_IsPreviousTabDefault;
		private string m_NextTab;
		private bool m_IsNextTabDefault;
		private string m_MaxTabs;
		private bool m_IsMaxTabsDefault;
		#endregion Elementos específicos

		#region Elementos internos
		// Elementos internos: son atributos que no tienen influencia en la aplicación (no son objetos KB)
		private PXParameterRequestSettings m_Parent;
		private string m_InternalPath;
		#endregion Elementos internos

		#region Constructor
		public SettingsTabElement()
		{
			// Inicializamos el objeto SettingsTabElement
			Initialize();
		}

		/// <summary>
		/// Defaults are empty edge images, "PreviousTab.gif", "NextTab.gif" and a MaxTabs of "7"
		/// kept as a string. All flags start true, so a fresh element writes nothing on SaveTo.
		/// </summary>
		public void Initialize()
		{
			// Inicializamos el objeto SettingsTabElement
			m_ElementName = "<Unknown>";
			m_FirstNotSelected = "";
			m_IsFirstNotSelectedDefault = true;
			m_LastNotSelected = "";
			m_IsLastNotSelectedDefault = true;
			m_PreviousTab = "PreviousTab.gif";
			m_IsPreviousTabDefault = true;
			m_NextTab = "NextTab.gif";
			m_IsNextTabDefault = true;
			m_MaxTabs = "7";
			m_IsMaxTabsDefault = true;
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
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent
		{
			get { return Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}
		public string FirstNotSelected
		{
			get { return m_FirstNotSelected; }
			// Any assignment, even of the same value, marks the value as set so SaveTo will write
			// it.
			set { m_FirstNotSelected = value; m_IsFirstNotSelectedDefault = false; }
		}

		public string LastNotSelected
		{
			get { return m_LastNotSelected; }
			set { m_LastNotSelected = value; m_IsLastNotSelectedDefault = false; }
		}

		public string PreviousTab
		{
			get { return m_PreviousTab; }
			set { m_PreviousTab = value; m_IsPreviousTabDefault = false; }
		}

		public string NextTab
		{
			get { return m_NextTab; }
			set { m_NextTab = value; m_IsNextTabDefault = false; }
		}

		public string MaxTabs
		{
			get { return m_MaxTabs; }
			set { m_MaxTabs = value; m_IsMaxTabsDefault = false; }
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
		/// Requires an element of type "Tab". Initialize runs before reading so nothing from an
		/// earlier load survives; InternalPath is taken first and Initialize leaves it and Parent
		/// alone.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			// Guardamos la "Ruta interna" del elemento
			InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Tab")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Tab"));

			// Inicializamos todos los atributos a sus valores por defecto
			Initialize();

			// Obtenemos los valores de los atributos
			// Elementos genéricos:
			m_ElementName = element.Name;

			// Elementos específicos:
			m_FirstNotSelected = element.Attributes.GetPropertyValue<string>("FirstNotSelected");
			// Each value is paired with the element's own default flag, so SaveTo writes back only
			// what was explicitly set there.
			m_IsFirstNotSelectedDefault = element.Attributes.IsPropertyDefault("FirstNotSelected");
			m_LastNotSelected = element.Attributes.GetPropertyValue<string>("LastNotSelected");
			m_IsLastNotSelectedDefault = element.Attributes.IsPropertyDefault("LastNotSelected");
			m_PreviousTab = element.Attributes.GetPropertyValue<string>("PreviousTab");
			m_IsPreviousTabDefault = element.Attributes.IsPropertyDefault("PreviousTab");
			m_NextTab = element.Attributes.GetPropertyValue<string>("NextTab");
			m_IsNextTabDefault = element.Attributes.IsPropertyDefault("NextTab");
			m_MaxTabs = element.Attributes.GetPropertyValue<string>("MaxTabs");
			m_IsMaxTabsDefault = element.Attributes.IsPropertyDefault("MaxTabs");
		}

		/// <summary>
		/// Clears the element, then writes only values that are non-default and non-null. Every
		/// write sits between setting and resetting PatternInstanceElementIsSerializing, so new
		/// attributes must be saved inside that bracket. InternalPath is refreshed from the element
		/// afterwards.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			// Chequeamos argumentos
			if (element == null)
				throw new ArgumentNullException("element");
			// Si el elemento es de un tipo distinto al esperado, flaseamos
			if (element.Type != "Tab")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Tab"));
			
			// Inicializamos el elemento (limpiar).
			element.Initialize();

			// Flasheamos a la estructura pattern.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Elementos específicos:
			SaveAttribute(element, "FirstNotSelected", FirstNotSelected, m_IsFirstNotSelectedDefault);
			SaveAttribute(element, "LastNotSelected", LastNotSelected, m_IsLastNotSelectedDefault);
			SaveAttribute(element, "PreviousTab", PreviousTab, m_IsPreviousTabDefault);
			SaveAttribute(element, "NextTab", NextTab, m_IsNextTabDefault);
			SaveAttribute(element, "MaxTabs", MaxTabs, m_IsMaxTabsDefault);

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
				// A null value is skipped, not written, so that attribute stays as
				// element.Initialize left it.
				if (attValue != null)
				{
					element.Attributes[attName] = attValue;
				}
			}
		}

		/// <summary>
		/// Clonar en un nuevo objeto de la clase SettingsTabElement con los atributos genéricos y específicos del
		/// tipo de patrón.
		/// </summary>
		/// <returns>SettingsTabElement.</returns>
		public SettingsTabElement Clone()
		{
			SettingsTabElement NewSettingsTabElement = new SettingsTabElement();
			// Each setter also clears its default flag, so the copy treats all five values as
			// explicitly set and a later SaveTo writes every one, even those the source left at
			// their defaults. ElementName, Parent and InternalPath are not copied: the copy keeps
			// "<Unknown>" and has no parent.
			NewSettingsTabElement.FirstNotSelected = FirstNotSelected;
			NewSettingsTabElement.LastNotSelected = LastNotSelected;
			NewSettingsTabElement.PreviousTab = PreviousTab;
			NewSettingsTabElement.NextTab = NextTab;
			NewSettingsTabElement.MaxTabs = MaxTabs;
			return NewSettingsTabElement;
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
			return "Tab";
		}
		#endregion
	}
}
