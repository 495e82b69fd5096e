/*
 * Holds the ordered code entries of an ImportProcedureElement and sets each added entry's Parent
 * to that procedure. The owner must be assigned through Parent before any Add, since the add
 * handler throws while Parent is null.
 */
namespace SyriVia.Patterns.PXSynchronization
{
	using System;

	using Artech.Common.Collections;
	using Artech.Packages.Patterns;
	using Artech.Packages.Patterns.Objects;

	public class ImportCodesElement : BaseCollection<ImportCodeElement>
	{
		#region Constructors
		internal ImportCodesElement() 
		{
			Initialize();
		}

		private void Initialize()
		{
			m_ElementName = "<Unknown>";
			ItemAdded += Collection_ItemAdded;
		}
		#endregion

		#region Name
		internal String ElementName
		{
			get
			{
				return m_ElementName;
			}

			set
			{
				m_ElementName = value;
			}
		}
		#endregion

		#region Parent
		public ImportProcedureElement Parent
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

		/// <summary>
		/// Subscribed in Initialize, so it covers items added at any time after construction,
		/// including those added by LoadFrom and Clone of the owning procedure.
		/// </summary>
		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<ImportCodeElement> e)
		{
			if(Parent == null)
			{
				throw new PatternInstanceException("Parent of ImportCodesElement must be set before adding elements.");
			}

			e.Data.Parent = Parent;
		}
		#endregion

		#region ToString
		public override String ToString()
		{
			return "Import Codes";
		}
		#endregion

		#region Private Members
		protected string m_ElementName;
		private ImportProcedureElement m_Parent;
		#endregion

	}
}
