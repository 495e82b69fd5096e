/*
 * Holds the ordered help content elements of one named help topic owned by a
 * SettingsHelpTopicsElement. The constructor subscribes to the collection's ItemAdded event, so
 * every added content element gets this topic's Parent, the topics container, as its own Parent
 * rather than the topic itself. Parent must therefore be assigned before anything is added.
 */
using System;

using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith
{
	public class SettingsHelpTopicElement: BaseCollection<SettingsHelpContentElement>
	{
		#region Member Variables

		// Attributes
        protected string m_ElementName;

        // Parent
        private SettingsHelpTopicsElement m_Parent;

		#endregion

		#region Constructor

        internal SettingsHelpTopicElement()
        {
            Initialize();
        }

		#endregion

		#region Methods

        private void Initialize()
        {
            // Attributes
			m_ElementName = "<Unknown>";

			// Event handling for Collection handling
			ItemAdded  += new EventHandler<CollectionItemEventArgs<SettingsHelpContentElement>>(Collection_ItemAdded);
		}

		#endregion

        #region Properties

        ///<summary>
        /// The value of ElementName is an string that identifies the main element.
        ///</summary>
        internal string ElementName
        {
            get { return m_ElementName; }
            set { m_ElementName = value; }
        }

        ///<summary>
        /// The SettingsHelpTopicsElement to which this SettingsHelpTopicElement belongs
        ///</summary>
        public SettingsHelpTopicsElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        #endregion

		#region Event Handling

		private void Collection_ItemAdded(Object sender, CollectionItemEventArgs<SettingsHelpContentElement> e)
		{
            // Throws from any Add made while Parent is still null.
            // SettingsHelpTopicsElement.Initialize assigns Parent right after construction, so its
            // additions pass this check.
            if (Parent == null) { throw new PatternInstanceException("Parent of SettingsHelpTopicElement must be set before adding elements."); }
			e.Data.Parent = Parent;
		}

		#endregion

        #region ToString

		public override string ToString()
		{
			// Shows only ElementName, so a topic built by the container displays as, for example,
			// GridData.
			return String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", ElementName); 
		}
		
		#endregion
    }
}
