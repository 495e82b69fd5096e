/*
 * Holds a list of ImageAction objects built from XML action nodes and answers questions about them
 * for code generation. Every node-based constructor and Add overload ends in Add(ArrayList,
 * string, bool, XmlNode). That method keeps only nodes whose controlType is "Image" and that are
 * not in a grid, and keeps multi-row nodes only on request. Nodes marked multiRowSelection become
 * MultiRowImageAction. The Has queries stop at the first match, while ToHtml and PostCodeToHtml
 * join each action's output in list order.
 */
using System;
using System.Collections;
using Artech.Architecture.Common.Objects;
using System.Xml;
using Artech.Genexus.Common.Helpers;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
	public class ImageActions : IEnumerable
	{
		/// <summary>
		/// Untyped list whose indexer and enumerations cast each item to ImageAction, so only
		/// ImageAction or derived objects may be stored.
		/// </summary>
		private ArrayList m_List = new ArrayList();
        
        /// <summary>
        /// Passed to every action built from a node; constructors set it before calling Add so the
        /// new actions receive it.
        /// </summary>
        KBModel m_KBModel;
        public ImageActions(KBModel model) : this(new ArrayList(), model){}
		public ImageActions(XmlNodeList xmlNodeList, KBModel model) : this(Global.XmlNodeListToArrayList(xmlNodeList),model) { }

		/// <summary>
		/// Collects direct "action" children first, then "action" elements nested below any child
		/// element. A null parent yields an empty collection.
		/// </summary>
		public ImageActions(XmlNode parent, KBModel model)
		{
            ArrayList allActions = new ArrayList();
            if (parent != null)
            {
                foreach (XmlNode action in parent.SelectNodes("action"))
                {
                    allActions.Add(action);
                }
                foreach (XmlNode action in parent.SelectNodes("*//action"))
                {
                    allActions.Add(action);
                }
            }
			m_KBModel = model;
            this.Add(allActions);
		}

        public ImageActions(ArrayList actions, KBModel model)
		{
			m_KBModel = model;
			this.Add(actions);
		}

		public ImageAction this[int index]
		{
			get
			{
				return (ImageAction)m_List[index];
			}
			set
			{
				m_List[index] = value;
			}
		}

        public bool HasTrnModeActions()
		{
			foreach(ImageAction current in this)
			{
				if (current.IsTrnModeUserAction())
				{
					return true;
				}
			}
			return false;
		}

        /// <summary>
        /// Returns a new list with the matching actions in collection order.
        /// </summary>
        public ArrayList TrnModeActions()
		{
			ArrayList result = new ArrayList();
			foreach(ImageAction current in this)
			{
				if (current.IsTrnModeUserAction())
				{
					result.Add(current);
				}
			}
			return result;
		}

		public bool HasMultiRowActions()
		{
			foreach(ImageAction current in this)
			{
				if (current is MultiRowImageAction)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns if there are one or more multirow action having a selected rows attribute different than All
		/// </summary>
		public bool HasMultiRowActionsWithSelectionRows()
		{
			// A multi-row action counts when selectRows is anything but "All Rows" (including
			// missing), when forceRowSelection is true, or when a parameter is named &selected in
			// any letter case.
			foreach(ImageAction current in this)
			{
				if (current is MultiRowImageAction)
				{
					if (Global.AttributeValue(current.m_Node, "selectRows") != "All Rows")
						return true;
					if (Global.AttributeValue(current.m_Node, "forceRowSelection").ToLower()=="true")
						return true;
					foreach(XmlNode param in current.Node.SelectNodes("parameters/parameter"))
					{
						if (Global.NodeName(param).ToLower()=="&selected")
							return true;
					}
				}
			}
			return false;
		}
		
		public bool HasMultiRowActionsWithSelectionRowsWithNonSelectedError()
		{
			foreach(ImageAction current in this)
			{
				if (current is MultiRowImageAction)
				{
					// Only "Selected Rows" combined with errorIfNoSelected true counts.
					if (Global.AttributeValue(current.m_Node, "selectRows") == "Selected Rows" && 
						Global.AttributeValue(current.m_Node, "errorIfNoSelected").ToLower() == "true")
						return true;
				}
			}
			return false;
		}
		
		public bool HasMultiRowActionsWithClearSelectionRows()
		{
			foreach(ImageAction current in this)
			{
				if (current is MultiRowImageAction && Global.AttributeValue(current.m_Node, "clearRowSelectionAfterExecution").ToLower() == "true")
				{
                    return true;
				}
			}
			return false;
		}
		
		public bool HasMultiRowActionsWithSelectionRowsWithNonUnselectedError()
		{
			foreach(ImageAction current in this)
			{
				if (current is MultiRowImageAction)
				{
					// The "Unselected Rows" case also reads errorIfNoSelected.
					if (Global.AttributeValue(current.m_Node, "selectRows") == "Unselected Rows" && 
						Global.AttributeValue(current.m_Node, "errorIfNoSelected").ToLower() == "true")
						return true;
				}
			}
			return false;
		}

		public bool UseMultiRowSDT()
		{	
			foreach(ImageAction current in this)
			{
                // Any saveRows value other than "Execute on Each Line", including an empty one,
                // counts.
                if(current is MultiRowImageAction && Global.AttributeValue(current.Node,"saveRows") != "Execute on Each Line")
                    return true;
			}
			return false;
		}
		
		public bool HasActionConditions()
		{
			foreach(ImageAction current in this)
			{
				// An empty Condition means the action has none.
				if (current.Condition != "")
				{
					return true;
				}
			}
			return false;
		}
		
		public bool HasRowSelectedControl()
		{
			foreach(ImageAction current in this)
			{
				if (current.CheckRowSelected)
				{
					return true;
				}
			}
			return false;
		}
        
        /// <summary>
        /// When generateSearchEvent is false the Search button's event becomes "Refresh". A
        /// ClearSearch button follows only when the grid setting ShowClearSearch is true.
        /// </summary>
        public static string SearchActionsToHtml(bool generateSearchEvent,KBModel model)
        {
            string text = "";
            ImageAction action = ImageAction.StandardAction("Search",model);
            if (!generateSearchEvent)
            {
                action.Event = "Refresh";
            }
            text += action.ToHtml();
            if (GlobalWorkWithConfig.Config.Grid("ShowClearSearch").ToLower() == "true")
            {
                text += ImageAction.StandardAction("ClearSearch", model).ToHtml();
            }
            return text;
        }
        
		public string PostCodeToHtml()
		{
			string result= "";
			foreach(ImageAction action in this)
			{
				result += action.PostCodeToHtml();
			}
			return result;
		}
		
		/// <summary>
		/// With WrappableImages true each action's HTML is followed by a CRLF. Otherwise the
		/// actions sit in a single-row table, each in a cell of the ButtonsCell class, and an empty
		/// collection still yields the empty table.
		/// </summary>
		public string ToHtml()
		{
            string text = "";
            bool wrappable = GlobalConfigGeneral.Config.Form("WrappableImages").ToLower() == "true";
            if (!wrappable)
            {
                text += PXTForm.BeginTable("", GlobalWorkWithConfig.Config.Theme("ButtonsTable"), new int?(0), new int?(0), "", new int?(0));
                text += "<TR>";
            }
            foreach (ImageAction current in this)
            {
                if (!wrappable)
                {
                    text = text + "<TD class=\"" + GlobalWorkWithConfig.Config.Theme("ButtonsCell") + "\">";
                }
                text = text + current.ToHtml() + "\r\n";
                if (!wrappable)
                {
                    text += "</TD>";
                }
            }
            if (!wrappable)
            {
                text += "</TR>";
                text += WebForm.EndTable();
            }
            return text;
		}
		#region IEnumerable and public new members
		public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}
		
		
		public int Count
		{
			get
			{
				return m_List.Count;
			}
		}

		/// <summary>
		/// Returns the index at which the action was added.
		/// </summary>
		public int Add(ImageAction value)
		{
			return m_List.Add(value);
		}

		/// <summary>
		/// Copies the node list into an ArrayList for the filtering overload.
		/// </summary>
		public void Add(XmlNodeList actions, string containerName, bool includeMultiRow, XmlNode attributes)
		{
			ArrayList listAux = new ArrayList();
			foreach(XmlNode listAction in actions)
			{
				listAux.Add(listAction);
			}
			Add(listAux, containerName, includeMultiRow, attributes);
		}

		/// <summary>
		/// Uses no container, excludes multi-row nodes and passes no attributes node.
		/// </summary>
		public void Add(ArrayList actions)
		{
			Add(actions, "", false, null);
		}

		/// <summary>
		/// Example: a node with controlType Image, inGrid false and multiRow true is skipped unless
		/// includeMultiRow is set.
		/// </summary>
		public void Add(ArrayList actions, string containerName, bool includeMultiRow, XmlNode attributes)
		{
			foreach (XmlNode action in actions)
			{
				if (Global.AttributeValue(action, "controlType")=="Image")
				{
					if (Global.AttributeValue(action, "inGrid").ToLower() != "true")
					{
						if (includeMultiRow || Global.AttributeValue(action, "multiRow").ToLower() != "true")
						{
							string name = Global.NodeName(action);
							ImageAction imageAction = null;
							if(Global.AttributeValue(action, "multiRowSelection").ToLower()!="true")
								imageAction = new ImageAction(action, m_KBModel);
							else
								imageAction = new MultiRowImageAction(action, attributes, containerName, m_KBModel);
							// The event name is always taken from the node name.
							imageAction.Event = name;
							imageAction.ContainerName = containerName;
							this.Add(imageAction);
						}
					}
				}
			}
		}

		public void Insert(int index, ImageAction value)
		{
			m_List.Insert(index, value);
		}


		public bool Contains(ImageAction value)
		{
			return m_List.Contains(value);
		}


		public int IndexOf(ImageAction value)
		{
			return m_List.IndexOf(value);
		}

		public void Clear()
		{
			m_List.Clear();
		}

		public void Remove(ImageAction value)
		{
			m_List.Remove(value);
		}

		public void RemoveAt(int index)
		{
			m_List.RemoveAt(index);
		}
		#endregion
	}
}
