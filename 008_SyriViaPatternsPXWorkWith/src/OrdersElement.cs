/*
 * Groups the orders of a PXWorkWith instance with a column-order setting, help paragraphs and
 * documentation, and loads and saves them as a PatternInstanceElement of type "Orders". Each
 * OrderElement added to Orders gets this element as its Parent. That link lets orders reach the
 * PXWorkWithInstance through Instance and resolve their attribute references. Like each order, the
 * setting is paired with a default flag so that only explicit values are written. GetElement
 * follows a list of path segments into an order, a help paragraph or a documentation content
 * element, and passes the rest of the path down.
 */
using System;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Packages;
using Artech.Architecture.Common.Services;
using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Common.Helpers;
using Artech.Common.Properties;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework;
using SyriVia.Patterns.PXTools;


namespace SyriVia.Patterns.PXWorkWith
{
	public class OrdersElement: IPXWorkWithInstanceElement
	{
		/// <summary>
		/// Name of the stored element this was loaded from; it holds "&lt;Unknown&gt;" until
		/// LoadFrom runs.
		/// </summary>
		protected string			m_ElementName;

		/// <summary>
		/// Starts as "&lt;default&gt;", which is the same string as
		/// GenerateColumnsOrderValue.Default.
		/// </summary>
		private string				m_GenerateColumnsOrder;
		/// <summary>
		/// When true, SaveTo leaves "generateColumnsOrder" out of the stored element.
		/// </summary>
		private bool				m_IsGenerateColumnsOrderDefault;

		private BaseCollection<OrderElement>	m_Orders;
		private HelpElement			m_Help;
		private DocumentationElement			m_Documentation;

		/// <summary>
		/// Typed as the interface, so any IPXWorkWithInstanceElement can own the orders; Instance
		/// asks this parent for its PXWorkWithInstance.
		/// </summary>
		private IPXWorkWithInstanceElement		m_Parent;
		private string					m_InternalPath;


		#region Creation and destruction

        //-----------------------------------------------------------------------------
        //The constructor of the class
        //-----------------------------------------------------------------------------
		public OrdersElement()
		{
			Initialize();
		}

        //-----------------------------------------------------------------------------
        //Intialize the properties of the class
        //-----------------------------------------------------------------------------
		public void Initialize()
		{
			// Resets everything except Parent and InternalPath; LoadFrom calls this, so a reload
			// keeps the element attached to its parent.
			m_ElementName							= "<Unknown>";

			m_GenerateColumnsOrder					= "<default>";
			m_IsGenerateColumnsOrderDefault			= true;


			m_Orders								= new BaseCollection<OrderElement>();
			// The handler sets Parent on every order added to the collection, whatever path adds
			// it.
			m_Orders.ItemAdded += Orders_ItemAdded;

			// Help and documentation are always present, each with this element as parent and a
			// fixed element name.
			m_Help									= new HelpElement();
			m_Help.Parent							= this;
			m_Help.ElementName						= "help";

			m_Documentation							= new DocumentationElement();
			m_Documentation.Parent					= this;
			m_Documentation.ElementName				= "documentation";
		}

		#endregion	//Creation and destruction

		#region Properties

        //-----------------------------------------------------------------------------
        //Return the instance of the current WorkWith
        //-----------------------------------------------------------------------------
        public PXWorkWithInstance Instance
        {
            get
            {
                // Throws NullReferenceException when no parent has been set, and every order's
                // Instance goes through here.
                return this.Parent.Instance;
            }
        }

        //-----------------------------------------------------------------------------
        public IPXWorkWithInstanceElement		Parent
        {
            get
            {
                return m_Parent;
            }

            internal set
            {
                m_Parent							= value;
            }
        }

        //-----------------------------------------------------------------------------
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get
			{
				return Parent;
			}
		}
		//-----------------------------------------------------------------------------
        internal string ElementName
        {
            get
            {
                return m_ElementName;
            }
        }


		//-----------------------------------------------------------------------------

		public string           GenerateColumnsOrder
		{
			get
			{
				return m_GenerateColumnsOrder;
			}

			set
			{
				m_GenerateColumnsOrder				= value;
				// Any assignment marks the value as explicit, so it is written on save even when
				// it equals "<default>".
				m_IsGenerateColumnsOrderDefault		= false;
			}
		}

		public IBaseCollection<OrderElement>	Orders
		{
			get
			{
				return m_Orders;
			}
		}

		public HelpElement      Help
		{
			get
			{
				return m_Help;
			}
		}

		public DocumentationElement        Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

		#endregion	//Properties

		#region Methods

        //-----------------------------------------------------------------------------
        //Add new order element
        //-----------------------------------------------------------------------------
		public OrderElement    AddOrder()
		{
			OrderElement order				= new OrderElement();
			// Adding to the collection triggers Orders_ItemAdded, which sets this element as the
			// order's Parent.
			m_Orders.Add(order);
			return order;
		}

        //-----------------------------------------------------------------------------
        //Add new order element with the name specified by parameter
        //name: Order name
        //-----------------------------------------------------------------------------
		public OrderElement    AddOrder(string name)
		{
			OrderElement order				= new OrderElement(name);
			m_Orders.Add(order);
			return order;
		}

        //-----------------------------------------------------------------------------
        //Fond the order element with the name specified by parameter
        //name: Order name
        //-----------------------------------------------------------------------------
		public OrderElement    FindOrder(string name)
		{
			// Compares names with string equality and returns the first match; if several orders
			// share a name, only the first is found.
			return this.Orders.Find(orderElement => orderElement.Name == name);
		}

        //-----------------------------------------------------------------------------
		private void Orders_ItemAdded(object sender, CollectionItemEventArgs<OrderElement> e)
		{
			// Without this link an order could not reach Instance, and its attribute references
			// would stay unresolved.
			e.Data.Parent					= this;
		}

        //-----------------------------------------------------------------------------
        //Adds a text to a paragraph of help
        //-----------------------------------------------------------------------------		
		public HelpParagraphElement	AddHelpParagraph()
		{
			HelpParagraphElement element	= new HelpParagraphElement();
			// Returns the new paragraph so the caller can fill it in after it has been attached.
			m_Help.Add(element);
			return element;
		}

        //-----------------------------------------------------------------------------
        //Adds a content element to the documentation
        //-----------------------------------------------------------------------------			
        public DocumentationContentElement		AddDocumentationContent()
        {
            DocumentationContentElement element				= new DocumentationContentElement();
            m_Documentation.Add(element);
            return element;
        }

		#endregion	//Methods
		#region Load and save

        //-----------------------------------------------------------------------------
		public string InternalPath
		{
			get
			{
				return m_InternalPath;
			}

			internal set
			{
				m_InternalPath					= value;
			}
		}

        //-----------------------------------------------------------------------------
		internal void LoadFrom(PatternInstanceElement element)
		{
			// The internal path is copied from the source before the argument checks run.
			InternalPath						= element.InternalPath;

			if(element == null)
			{
				throw (new ArgumentNullException("element"));
			}

			// A type mismatch throws before Initialize, so existing orders, help and documentation
			// survive a failed load.
			if(element.Type != "Orders")
			{
				throw (new PatternInstanceException(String.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'",
					GetType().FullName,
					"Orders")));
			}

			// Discards any earlier orders, help and documentation, so a repeated load does not
			// duplicate children.
			Initialize();

			m_ElementName							= element.Name;

			// The value and its default flag are read as a pair, mirroring what SaveTo writes.
			m_GenerateColumnsOrder					= element.Attributes.GetPropertyValue<string>("generateColumnsOrder");
			m_IsGenerateColumnsOrderDefault			= element.Attributes.IsPropertyDefault("generateColumnsOrder");


			// Children are matched by Name; names other than "order", "help" and "documentation"
			// are skipped.
			foreach(PatternInstanceElement childElement in element.Children)
			{
				switch(childElement.Name)
				{
				case "order":
					{
						OrderElement child	= new OrderElement();
						child.LoadFrom(childElement);
						Orders.Add(child);
						break;
					}

				case "help":
					{
						// Every child of the "help" container is loaded as a paragraph, whatever
						// its own name is.
						foreach(PatternInstanceElement container in childElement.Children)
						{
							HelpParagraphElement child	= new HelpParagraphElement();
							child.LoadFrom(container);
							Help.Add(child);
						}

						break;
					}
                case "documentation":
                    {
                        foreach (PatternInstanceElement documentationElem in childElement.Children)
                        {
                            DocumentationContentElement child = new DocumentationContentElement();
                            child.LoadFrom(documentationElem);
                            Documentation.Add(child);
                        }
                        break;
                    }

                }
			}
		}

        //-----------------------------------------------------------------------------
		internal void SaveTo(PatternInstanceElement element)
		{
			if(element == null)
			{
				throw (new ArgumentNullException("element"));
			}

			// Same type check as LoadFrom, so orders are saved only into an "Orders" element.
			if(element.Type != "Orders")
			{
				throw (new PatternInstanceException(String.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'",
					GetType().FullName,
					"Orders")));
			}

			// Initializes the target and silently marks it as serializing before any attribute or
			// child is written.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Written only when explicitly set and not null, so an untouched "<default>" value is
			// not stored.
			SaveAttribute(element, "generateColumnsOrder",		m_GenerateColumnsOrder,			m_IsGenerateColumnsOrderDefault);


			if(m_Orders != null)
			{
				foreach(OrderElement child in Orders)
				{
					// One "order" child per order, in collection order, which LoadFrom reads back
					// in the same order.
					PatternInstanceElement childElement	= element.Children.AddNewElement("order");
					child.SaveTo(childElement);
				}
			}

			if(m_Help != null)
			{
				// The "help" container is created only when there are paragraphs. With none, the
				// loop does not run and the "help" indexer is never used.
				if(m_Help.Count > 0)
				{
					element.Children.AddNewElement("help");
				}

				foreach(HelpParagraphElement child in Help)
				{
					// Each paragraph goes under a new "paragraph" child of the single help
					// container.
					PatternInstanceElement childElement	= element.Children["help"].Children.AddNewElement("paragraph");
					child.SaveTo(childElement);
				}
			}
            
            if (m_Documentation != null)
            {
                // Same pattern as help: a "documentation" container with one "content" child per
                // documentation element.
                if (m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                }

                foreach (DocumentationContentElement child in Documentation)
                {
                    PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
                    child.SaveTo(childElement);
                }
            }

			// Records the internal path the target has after writing.
			InternalPath							= element.InternalPath;

			// Clears the serializing marker set at the start of SaveTo.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}


        //-----------------------------------------------------------------------------
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Skips values that are default or null, so the stored element holds only explicit
			// settings.
			if((!isAttDefault) && (attValue != null))
			{
				element.Attributes[attName]					= attValue;
			}
		}

		#endregion	//Load and save

		/// <summary>
		/// Named strings for GenerateColumnsOrder; Default matches the value Initialize assigns.
		/// </summary>
		public static class GenerateColumnsOrderValue
		{
			public const string Default						= "<default>";
			public const string True						= "True";
			public const string False						= "False";
		}











		/// <summary>
		/// The copy has no Parent and its ElementName is "&lt;Unknown&gt;". Setting
		/// GenerateColumnsOrder through the setter marks it non-default, so the clone saves it even
		/// when it is "&lt;default&gt;".
		/// </summary>
		public OrdersElement Clone()
		{
			OrdersElement clone			= new OrdersElement();

			clone.GenerateColumnsOrder	= this.GenerateColumnsOrder;

			foreach (OrderElement order in this.Orders)
			{
				// Each order is deep-copied, and adding it to the clone's collection makes the
				// clone its Parent.
				clone.Orders.Add(order.Clone());
			}

			foreach (HelpParagraphElement help in this.Help)
			{
				clone.Help.Add(help.Clone());
			}
			
			foreach(DocumentationContentElement doc in this.Documentation)
			{
				clone.Documentation.Add(doc.Clone());
			}
			return clone;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Removes segments from the front of the caller's list as it descends. An empty path
		/// returns this element.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if(path.Count == 0)
			{
				return this;
			}

			string childName;
			int childIndex;
			// Splits the first segment into a name and an index and drops it, so the child
			// receives only the remaining segments.
			PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);

			switch(childName)
			{
			case "order":
				// An out-of-range index, negative or at least Count, gives null instead of
				// throwing.
				if ((Orders != null) && (childIndex >= 0) && (childIndex < Orders.Count))
				{
					return Orders[childIndex].GetElement(path);
				}

				return null;

			// The index on the "help" segment is ignored, and a path ending here returns the
			// HelpElement itself.
			case "help":
				{
					if(path.Count == 0)
					{
						return Help;
					}
                    
                    string childName2;
                    int childIndex2;
                    PXWorkWithInstance.ParseChildPath(path[0], out childName2, out childIndex2);
                    // Under "help" only "paragraph" is accepted; any other name throws with a
                    // combined name such as "help/content".
                    if (childName2 != "paragraph")
                    {
                        throw (new PatternInstanceException(String.Format(
                            "Child '{0}' not found in '{1}'.",
                            childName + "/" + childName2,
                            GetType())));
                    }
                    path.RemoveAt(0);

                    // The index from the "paragraph" segment picks the paragraph, which receives
                    // the rest of the path.
                    if ((Help != null) && (childIndex2 >= 0) && (childIndex2 < Help.Count))
                    {
                        return Help[childIndex2].GetElement(path);
                    }

                    return null;
				}
                // Works like "help" but expects "content" segments and returns
                // DocumentationElement when the path ends here.
                case "documentation":
                    {
                        if (path.Count == 0)
                        {
                            return Documentation;
                        }

                        string childName2;
                        int childIndex2;
                        PXWorkWithInstance.ParseChildPath(path[0], out childName2, out childIndex2);
                        if (childName2 != "content")
                        {
                            throw (new PatternInstanceException(String.Format(
                                "Child '{0}' not found in '{1}'.",
                                childName + "/" + childName2,
                                GetType())));
                        }
                        path.RemoveAt(0);

                        if ((Documentation != null) && (childIndex2 >= 0) && (childIndex2 < Documentation.Count))
                        {
                            return Documentation[childIndex2].GetElement(path);
                        }

                        return null;
                    }
			}

			// Reached for any first segment whose name is not "order", "help" or "documentation".
			throw (new PatternInstanceException(String.Format(
				"Child '{0}' not found in '{1}'.",
				childName,
				GetType())));
		}

		public override string ToString()
		{
			// Always returns the fixed text "Orders", whatever the element holds.
			return "Orders";
		}
	};
}
