/*
 * Holds a named collection of SettingsHelpContentElement items. Through its ItemAdded handler, it
 * gives each added item the same Parent this topic has, so Parent must be assigned before any item
 * is added.
 */
#region Using directives
using System;
#endregion

namespace SyriVia.Patterns.PXParameterRequest
{
	/// <summary>
	/// Represents the data of a specific Settings Help Topic.
	/// </summary>
	public class SettingsHelpTopicElement : Artech.Common.Collections.BaseCollection<SettingsHelpContentElement>
	{
		#region Constructors/Destructors

			internal SettingsHelpTopicElement()
			{
				// Runs the shared setup, so every instance starts with the default name and the
				// add handler attached.
				Initialize();
			}
		#endregion

		#region Private methods
		private void Initialize()
			{
			// This default is what ToString returns until ElementName is assigned.
			m_ElementName = "<Unknown>";
			// Subscribing here means every item added after construction passes through
			// Collection_ItemAdded.
			this.ItemAdded += new EventHandler<Artech.Common.Collections.CollectionItemEventArgs<SettingsHelpContentElement>>(Collection_ItemAdded);
			}
		#endregion

		#region Accesors and Properties
			internal string ElementName
				{
				get { return m_ElementName; }
				set { m_ElementName = value; }
				}
			protected string m_ElementName;
			/// <summary>
			/// Gets the Owner SettingsHelpTopicsElement.
			/// </summary>
			/// <value>The Owner SettingsHelpTopicsElement.</value>
			public SettingsHelpTopicsElement Parent
				{
				get { return m_Parent; }
				internal set { m_Parent = value; }
				}
			private SettingsHelpTopicsElement m_Parent;
		#endregion

		#region Event handlers
			private void Collection_ItemAdded(object sender, Artech.Common.Collections.CollectionItemEventArgs<SettingsHelpContentElement> e)
			{
			// A null Parent raises a PatternInstanceException instead of being copied onto the
			// added item.
			if (this.Parent == null)
				{
				throw (new Artech.Packages.Patterns.PatternInstanceException("Parent of SettingsHelpTopicElement must be set before adding elements."));
				}

			// The item receives this topic's own Parent, a SettingsHelpTopicsElement, not this
			// topic itself.
			e.Data.Parent = this.Parent;
			}
		#endregion

		#region Overrides
		public override string ToString()
			{
			// Only ElementName is formatted, so a topic whose name was never set prints
			// "<Unknown>".
			return (string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", new object[] { this.ElementName }));
			}
		#endregion

	}
}
