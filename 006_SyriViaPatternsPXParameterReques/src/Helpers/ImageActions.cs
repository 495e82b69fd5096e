/*
 * Holds image actions in insertion order and answers questions over all of them. The query methods
 * scan with the enumerator and stop at the first match. ToHtml lays the actions out as one table
 * row with one themed cell each, taking each cell's markup from ImageAction.ToHtml. The remaining
 * members forward directly to an ArrayList.
 */
using System;
using System.Collections;

using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Helpers;

using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXParameterRequest.Helpers
{
	public class ImageActions : IEnumerable
	{
		protected bool m_GeneralCall;
		private KBModel m_KBModel;
		/// <summary>
		/// The typed Add, Insert and indexer keep every element an ImageAction, which the casts in
		/// the indexer and the foreach loops rely on.
		/// </summary>
		private ArrayList m_List = new ArrayList();

		public ImageActions(KBModel model)
		{
			this.m_KBModel = model;
		}

		public ImageAction this[int index]
		{
			get {return (ImageAction) this.m_List[index];}
			set {this.m_List[index] = value;}
		}

		/// <summary>
		/// True as soon as one action has a non-empty Condition; false for an empty collection.
		/// </summary>
		public bool HasActionConditions()
		{
			foreach (ImageAction action in this)
			{
				if (action.Condition != "")
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Concatenates each action's post-code HTML in list order, with no separator.
		/// </summary>
		public string PostCodeToHtml()
		{
			string html = "";
			foreach (ImageAction action in this)
			{
				html += action.PostCodeToHtml();
			}
			return html;
		}
	
		public bool HasGeneralCall()
		{
			return this.m_GeneralCall;
		}

		/// <summary>
		/// True when at least one action has an event; false when empty.
		/// </summary>
		public bool HasEvent()
		{
			foreach (ImageAction action in this)
			{
				if (action.HasEvent())
				{
					return true;
				}
			}
			return false;
		}
    
		public bool HasGlobalCall()
		{
			foreach (ImageAction action in this)
			{
				if (action.HasGlobalCall())
				{
					return true;
				}
			}
			return false;
		} 

		/// <summary>
		/// Case-insensitive name lookup; it returns the first match when names repeat, or null when
		/// none matches.
		/// </summary>
		public ImageAction GetActionByName(string name)
		{
			foreach (ImageAction action in this)
			{
				if (action.Name.ToLower() == name.ToLower())
				{
					return action;
				}
			}
			return null;
		}

		/// <summary>
		/// An empty collection still yields a table with one empty row.
		/// </summary>
		public string ToHtml()
		{
			string html = "";
			html += PXTForm.BeginTable(
				"", 
				GlobalParameterRequestConfig.Config.Theme("ButtonsTable"), 
				0, 
				0, 
				"none",
				0);

			html += "<TR>";
			foreach (ImageAction action in this)
			{
				html += "<TD class=\"" + GlobalParameterRequestConfig.Config.Theme("ButtonsCell") + "\">";
				html += action.ToHtml() + "\r\n";
				html += "</TD>";
			}
			html += "</TR>";


			html += Artech.Genexus.Common.Helpers.WebForm.EndTable();

			return html;
		}

		#region // IEnumerable
		/// <summary>
		/// Return the IEnumerable instance
		/// </summary>
		/// <returns>The iterator</returns>
		public IEnumerator GetEnumerator()
		{
			return this.m_List.GetEnumerator();
		}
		#endregion

		#region // ActionsCollection-Like...
		public int Count
		{
			get {return this.m_List.Count;}
		}
     
		/// <summary>
		/// Returns the index at which the action was stored.
		/// </summary>
		public int Add(ImageAction value)
		{
			return this.m_List.Add(value);
		}

		public void Insert(int index, ImageAction value)
		{
			this.m_List.Insert(index, value);
		}

		public bool Contains(ImageAction value)
		{
			return this.m_List.Contains(value);
		}

		public int IndexOf(ImageAction value)
		{
			return this.m_List.IndexOf(value);
		}

		public void Clear()
		{
			this.m_List.Clear();
		}

		public void Remove(ImageAction value)
		{
			this.m_List.Remove(value);
		}

		public void RemoveAt(int index)
		{
			this.m_List.RemoveAt(index);
		}
		#endregion
	}
}
