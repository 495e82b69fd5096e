using System;
using System.Xml;
using Artech.Architecture.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Genexus.Common.Helpers;
using System.Collections;
using System.Collections.Generic;

namespace SyriVia.Patterns.PXComposer.Helpers
{
    public class ComboActions : IEnumerable
	{
		#region Feature: C# array equivalent for the "actions"
		/// <summary>
		/// This member variable specifies the collection in which Actions will be stored. This needs to be changed 
		/// if you need the collection to be of different type.
		/// </summary>
        private ArrayList m_List = new ArrayList();

        public ComboAction this[int index]
		{
			get { return (ComboAction)m_List[index]; }
			set { m_List[index] = value; }
		}

		public bool HasActionConditions()
		{
			foreach (ComboAction action in this)
				if (action.Condition != "")
					return true;
			return false;
		}

		public bool HasActionConditionsOnLoad()
		{
			foreach (ComboAction action in this)
				if (action.HasConditionOnLoad())
					return true;
			return false;
		}
		
		public string PostCodeToHtml()
		{
			string nText = "";
			foreach (ComboAction b in this)
			{
				nText += b.PostCodeToHtml();
			}
			return nText;		
		}
		#endregion

		private KBModel  m_Model;
		/// <summary>
		/// Builds one drop-down from a comboActions node, and adds one action for each child
		/// "action" node in document order, which fixes the item order.
		/// </summary>
		public ComboActions(XmlNode node, KBModel model)
		{
            m_Node = node;
			// The variable is "CBA" plus the node name, and the control reference adds "&"; for
			// example node "List" gives "&CBAList".
			m_VariableName = "CBA" + Global.NodeName(node);	
			m_ControlName = "&" + m_VariableName;

            // The literal "<default>" is replaced by the configured label; any other value,
            // including empty, is used as it is.
            if (Global.AttributeValue(node, "emptyItemText") == "<default>")
                m_EmptyItemText = GlobalComposerConfig.Config.Label("SelectComboAction");
            else
                m_EmptyItemText = Global.AttributeValue(node, "emptyItemText");

			m_Model = model;
			foreach (XmlNode action in node.SelectNodes("action"))
			{			
				string actionName = m_VariableName + "_" + Global.NodeName(action);
				ComboAction cAction = ComboAction.CreateComboAction(actionName, action, m_Model);
				Add(cAction);
			}
		}


		public void AddVar(ObjectVariables vars)
		{
			vars.AddBasedOnDomain(m_VariableName, "Combo Actions", "ObjectName");
		}

		private XmlNode m_Node;
		public XmlNode Node { get { return m_Node; } }


        private string m_ControlName;
        private string m_VariableName;
		private string m_EmptyItemText;
		
		public string ToHtml()
		{
			string nText = "";
			HtmlControlCombobox cControl = new HtmlControlCombobox();

			// The empty key "" is the first item, so an unselected combo maps to the empty-item
			// text.
			cControl.ControlValues.Add("", m_EmptyItemText);
			foreach (ComboAction cA in this)
				cControl.ControlValues.Add(cA.Name, cA.Caption);
			string cssClass = Global.ComboActionsClass(this.m_Node);
			Dictionary<string, object> properties = new Dictionary<string, object>();
			cControl.AddToDictionary(properties);
			nText += WebForm.Variable(m_ControlName, cssClass, null, properties);

			return nText;
		}

		public string SecurityFunction()
		{
			string nText = "";
			foreach (ComboAction a in this)
				nText += a.SecurityFunction();
			return nText;
		}

		/// <summary>
		/// Returns an empty string unless at least one action has a load condition; in that case
		/// the items are left as they were set in the markup.
		/// </summary>
		public string Load()
		{
			string nText = "";
			bool hasCondition = false;
			foreach (ComboAction cA in this)
			{
				if (cA.HasConditionOnLoad())
				{
					hasCondition = true;
					break;
				}
			}
			if (hasCondition)
			{
				// The list is cleared and rebuilt so that items hidden by a failing condition do
				// not stay from the markup.
				nText += m_ControlName + ".Clear()\r\n"
					+ m_ControlName + ".AddItem(\"\",\"" + m_EmptyItemText + "\")\r\n";
				foreach (ComboAction cA in this)
				{
					nText += "// Load for " + cA.Name + " action.\r\n";
					string previousCode = "";
					// Captions and names are put inside double quotes without escaping, so a quote
					// in a caption would break the generated code.
					string addItemCode = m_ControlName + ".AddItem(\"" + cA.Name + "\",\"" + cA.Caption + "\")\r\n";

					if (cA.HasConditionOnLoad())
					{
					    // Only actions with a load condition are wrapped in a security check; the
					    // others are always added.
					    nText += ActionSecurity.SecurityCheckStatement(cA.Condition, cA.PreviousCode, addItemCode, previousCode);
					}
					else
					{
						nText += addItemCode;
					}
				}
			}
			return nText;
		}
		
		/// <summary>
		/// Builds one Click event that dispatches on the selected value to each action's event
		/// code.
		/// </summary>
		public string Event()
		{
			string nText = "\r\nEvent " + m_ControlName + ".Click\r\n";
			int ni = 1;
			nText += TextFunctions.Indent("Do Case", ni) + "\r\n";
			foreach (ComboAction cA in this)
			{
				nText += TextFunctions.Indent("   Case " + m_ControlName + " = \"" + cA.Name + "\"", ni) + "\r\n"
					+ TextFunctions.Indent(cA.Event(), ni) + "\r\n";
			}
			nText += TextFunctions.Indent("EndCase", ni) + "\r\n";
			// The combo is reset after dispatch, so choosing the same action again fires the event
			// again.
			nText += TextFunctions.Indent(m_ControlName + ".SetEmpty()", ni) + "\r\n";

			nText += "EndEvent";
			foreach (ComboAction cA in this)
			{
				// Each action's post-code event is emitted after EndEvent, at the top level.
				nText += cA.PostCodeEvent();
			}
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
		public int Add(ComboAction value)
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
		public bool Contains(ComboAction value)
		{
			return m_List.Contains(value);
		}


		/// <summary>
		/// <para>Returns the zero-based index of the first occurrence of a value in the collection. 
		/// For more information, see the help topic ms-help://MS.VSCC/MS.MSDNVS/cpref/html/frlrfSystemCollectionsArrayListClassIndexOftopic.htm. </para>
		/// </summary>
		/// <param name="value">
		///	<para>A <see cref='ComboAction'/>
		///			value to locate in the collection.</para>
		/// </param>
		public int IndexOf(ComboAction value)
		{
			return m_List.IndexOf(value);
		}

		/// <summary>
		/// <para>Inserts an element into the collection at the specified index. For more 
		/// information, see the help topic ms-help://MS.VSCC/MS.MSDNVS/cpref/html/frlrfSystemCollectionsArrayListClassInserttopic.htm.</para>
		/// </summary>
		/// <param name="index">
		///    <para>The index at which to insert the 
		///    <see cref='ComboAction'/>.</para>
		/// </param>
		/// <param name="value">
		///    <para>The <see cref='ComboAction'/> to insert.</para>
		/// </param>
		public void Insert(int index, ComboAction value)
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
		public void Remove(ComboAction value)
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
