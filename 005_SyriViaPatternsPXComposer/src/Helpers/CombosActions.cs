using System;
using System.Xml;
using Artech.Architecture.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Genexus.Common.Helpers;
using System.Collections;
using System.Collections.Generic;

namespace SyriVia.Patterns.PXComposer.Helpers
{
    public class CombosActions : IEnumerable
	{
		#region Feature: C# array equivalent for the "actions"
		/// <summary>
		/// This member variable specifies the collection in which Actions will be stored. This needs to be changed 
		/// if you need the collection to be of different type.
		/// </summary>
        private ArrayList m_List = new ArrayList();

        public ComboActions this[int index]
		{
			get { return (ComboActions)m_List[index]; }
			set { m_List[index] = value; }
		}

		public bool HasActionConditions()
		{
			foreach (ComboActions action in this)
				if (action.HasActionConditions())
					return true;
			return false;
		}

		public bool HasActionConditionsOnLoad()
		{
			foreach (ComboActions action in this)
				if (action.HasActionConditionsOnLoad())
					return true;
			return false;
		}

		public string PostCodeToHtml()
		{
			string nText = "";
			foreach (ComboActions b in this)
			{
				nText += b.PostCodeToHtml();
			}
			return nText;		
		}
		#endregion

		private KBModel m_Model;

		/// <summary>
		/// A null parent gives an empty collection; one ComboActions is created for each child
		/// "comboActions" node.
		/// </summary>
		public CombosActions(XmlNode parent, KBModel model)
		{
			if (parent != null)
			{
				foreach (XmlNode node in parent.SelectNodes("comboActions"))
				{
					Add(new ComboActions(node, model));
				}
			}
			m_Model = model;
		}

		public void AddVars(ObjectVariables vars)
		{
			foreach (ComboActions cA in this)
				cA.AddVar(vars);
		}

		/// <summary>
		/// Lays out every combo in a borderless table, one row per combo.
		/// </summary>
		public string ToHtml()
		{
			string nText = "";
			nText += PXTForm.BeginTable("", "", 0, 0, "none", 0);
			foreach (ComboActions ca in this)
			{
				nText += "<TR><TD>";
				// The label is only drawn when the node has a description.
				string descriptionPosition = Global.ComboActionsDescriptionPosition(ca.Node);
				if (Global.NodeDescription(ca.Node) != string.Empty)
				{
					// Any other position draws no label even when a description exists.
					switch (descriptionPosition)
					{
						// "Top" closes the first cell and opens a nested table with the label row
						// above the combo row; that nested table is closed after the combo.
						case "Top":
							nText += "</TD><TD>" 
								+ PXTForm.BeginTable("", "", 0, 0, "", 0)
								+ "<TR><TD>" + PXTForm.TextBlock(Global.TextBlockName(ca.Node), Global.NodeDescription(ca.Node), Global.ComboActionsLabelClass(ca.Node)) + "</TD></TR>"
								+ "<TR><TD>";
							break;
						// "Left" puts the label in the first cell and the combo in the next one.
						case "Left":
							nText += PXTForm.TextBlock(Global.TextBlockName(ca.Node), Global.NodeDescription(ca.Node), Global.ComboActionsLabelClass(ca.Node)) + "</TD><TD>";
							break;
					}
				}
				nText += ca.ToHtml();
				if (Global.NodeDescription(ca.Node) != string.Empty)
				{
					switch (descriptionPosition)
					{
						case "Top":
							// Closes the inner row and the nested table opened for "Top" before
							// the outer row is closed.
							nText += "</TD></TR>" + WebForm.EndTable();
							break;
					}	
				}
				nText += "</TD></TR>";
			}
			nText += WebForm.EndTable();
			return nText;
		}

		#region Collection interface
	    #region Standard Collection Methods
		/// <summary>
		/// This method returns an enumerator that can iterate through the elements in the collection.
		/// You should never need to call this method directly.
		/// </summary>
        public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}

		/// <summary>
		/// <para>Exposes the base List's Count property.  For more information, see 
		/// the help topic ms-help://MS.VSCC/MS.MSDNVS/cpref/html/frlrfSystemCollectionsArrayListClassCounttopic.htm. </para>
		/// </summary>
		public int Count
		{
			get { return m_List.Count; }
		}

		/// <summary>
		/// <para>Adds an instance of type Action to the end of the collection.  
		/// For more information, see the help topic 
		/// ms-help://MS.VSCC/MS.MSDNVS/cpref/html/frlrfSystemCollectionsArrayListClassAddtopic.htm. </para>
		/// </summary>
		/// <param name="value">
		///	<para>The "Action" to be added to the end of the collection.  For more 
		///	information, see the help topic ms-help://MS.VSCC/MS.MSDNVS/cpref/html/frlrfSystemCollectionsArrayListClassAddtopic.htm. </para>
		/// </param>
		public int Add(ComboActions value)
		{
			return m_List.Add(value);
		}

		/// <summary>
		/// <para>Determines whether a specfic Action value is in the collection. For 
		/// more information, see the help topic ms-help://MS.VSCC/MS.MSDNVS/cpref/html/frlrfSystemCollectionsArrayListClassContainstopic.htm. </para>
		/// </summary>
		/// <param name="value">
		///	<para>The "Action" value to locate in the collection.  For more 
		///	information, see the help topic ms-help://MS.VSCC/MS.MSDNVS/cpref/html/frlrfSystemCollectionsArrayListClassContainstopic.htm. </para>
		/// </param>
		public bool Contains(ComboActions value)
		{
			return m_List.Contains(value);
		}


		/// <summary>
		/// <para>Returns the zero-based index of the first occurrence of a value in the collection. 
		/// For more information, see the help topic ms-help://MS.VSCC/MS.MSDNVS/cpref/html/frlrfSystemCollectionsArrayListClassIndexOftopic.htm. </para>
		/// </summary>
		/// <param name="value">
		///	<para>A <see cref='ComboActions'/>
		///			value to locate in the collection.</para>
		/// </param>
		public int IndexOf(ComboActions value)
		{
			return m_List.IndexOf(value);
		}

		/// <summary>
		/// <para>Inserts an element into the collection at the specified index. For more 
		/// information, see the help topic ms-help://MS.VSCC/MS.MSDNVS/cpref/html/frlrfSystemCollectionsArrayListClassInserttopic.htm.</para>
		/// </summary>
		/// <param name="index">
		///    <para>The index at which to insert the 
		///    <see cref='ComboActions'/>.</para>
		/// </param>
		/// <param name="value">
		///    <para>The <see cref='ComboActions'/> to insert.</para>
		/// </param>
		public void Insert(int index, ComboActions value)
		{
			m_List.Insert(index, value);
		}

		/// <summary>
		/// <para>Exposes the inner List's Clear method.  For more information, 
		/// see the help topic ms-help://MS.VSCC/MS.MSDNVS/cpref/html/frlrfSystemCollectionsArrayListClassClearTopic.htm. </para>
		/// </summary>
		public void Clear()
		{
			m_List.Clear();
		}

		/// <summary>
		/// <para>Removes a specfic Action from the collection. For 
		/// more information, see the help topic ms-help://MS.VSCC/MS.MSDNVS/cpref/html/frlrfSystemCollectionsArrayListClassRemovetopic.htm. </para>
		/// </summary>
		/// <param name="value">
		///	<para>The "Action" value to remove from the collection.  For more 
		///	information, see the help topic ms-help://MS.VSCC/MS.MSDNVS/cpref/html/frlrfSystemCollectionsArrayListClassRemovetopic.htm. </para>
		/// </param>
		public void Remove(ComboActions value)
		{
			m_List.Remove(value);
		}
		#endregion
		#endregion

		public void RemoveAt(int index)
		{
			m_List.RemoveAt(index);
		}
	}
}
