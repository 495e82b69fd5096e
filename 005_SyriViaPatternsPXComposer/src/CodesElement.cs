/*
 * Holds an ordered collection of CodeElement items that all share the LevelElement owning this
 * collection. Each time an item is added, the ItemAdded handler copies this collection's Parent
 * onto that item. Parent must therefore be assigned before the first add, or the add throws
 * PatternInstanceException. ElementName reads "<Unknown>" until an internal caller sets it.
 */
using Artech.Common.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXComposer
{
	public class CodesElement : BaseCollection<CodeElement>
	{
        #region Instance Variables

        protected string m_ElementName;

        private LevelElement m_Parent;

		#endregion

		#region Structural members

		internal CodesElement()
		{
            Initialize();
		}
        private void Initialize()
        {
            m_ElementName = "<Unknown>";

            ItemAdded += Collection_ItemAdded;
        }

        #endregion

        #region Properties & methods

        internal string ElementName
        {
            get { return m_ElementName; }
            set { m_ElementName = value; }
        }

        public LevelElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value;}
		}

        private void Collection_ItemAdded(object sender, CollectionItemEventArgs<CodeElement> e)
        {
            if (Parent == null)
                throw new PatternInstanceException("Parent of CodesElement must be set before adding elements.");
            e.Data.Parent = Parent;
        }
		public override string ToString()
		{
			return "Codes";
		}
        #endregion
	}
}
