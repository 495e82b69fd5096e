/*
 * Holds a collection of context variables that belong to a PXFlowControllerSettings object. Each
 * added variable is tied to that same settings object. Initialize hooks the collection's own
 * ItemAdded event, so every Add passes through Collection_ItemAdded. That handler requires Parent
 * to be set first and then copies Parent onto the new item.
 */
using System;
using Artech.Common;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXFlowController
{
	#region SettingsContextElement Class

	/// <summary>
	/// Collection of ContextVariables.
	/// </summary>
	public class SettingsContextElement : BaseCollection<SettingsContextVariableElement>
	{

		#region Members

		protected string m_ElementName;
		private PXFlowControllerSettings m_Parent;

		#endregion

		#region Initialize methods

		internal SettingsContextElement()
		{
			Initialize();
		}

		private void Initialize()
		{
			m_ElementName = "<Unknown>";
			ItemAdded += new EventHandler<CollectionItemEventArgs<SettingsContextVariableElement>>(Collection_ItemAdded);
		}

		#endregion

		#region Properties

		internal string ElementName
		{
			get { return m_ElementName; }
			set { m_ElementName = value; }
		}
  
		public PXFlowControllerSettings Parent 
		{
			get { return m_Parent; }
      internal set { m_Parent = value; }
		}

		#endregion

		#region Events

		/// <summary>
		/// Runs for every item added. An Add made before Parent is assigned raises
		/// PatternInstanceException instead of leaving the variable without settings.
		/// </summary>
		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<SettingsContextVariableElement> e)
		{
			if (Parent == null)
			{
				throw new PatternInstanceException(
					"Parent of SettingsContextElement must be set before adding elements.");
			}
			e.Data.Parent = Parent;
		}

		#endregion

		/// <summary>
		/// Define a string reprensentation of the Context property.
		/// </summary>
		/// <returns>Returns a string reprensentation of the Context property.</returns>
		public override string ToString()
		{
			return "Context";
		}

	}

	#endregion
}
