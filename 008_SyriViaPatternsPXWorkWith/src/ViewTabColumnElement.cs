/*
 * Holds one tab column of a work-with view as an editable object with four layout settings, a
 * documentation block and an ordered list of child elements of nine kinds: rows, attributes,
 * variables, variable references, labels, actions, action references, rectangles and section
 * references. LoadFrom fills it from a PatternInstanceElement of type ViewTabColumn, and SaveTo
 * writes it back. Each setting carries a default flag, so only explicitly set values are
 * persisted. All children live in one mixed collection whose add event makes this column their
 * parent, and the typed properties filter that collection into read-only snapshots. GetElement
 * walks a parsed path down through those snapshots, and Clone copies settings, documentation and
 * children recursively.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Common.Properties;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using GxAttribute = Artech.Genexus.Common.Objects.Attribute;


namespace SyriVia.Patterns.PXWorkWith
{
   /// <summary>
   /// Enumerating the column yields its mixed children in insertion order, the same order SaveTo
   /// writes them and each typed snapshot keeps.
   /// </summary>
   public class ViewTabColumnElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
   {
      /// <summary>
      /// Name read from the source element in LoadFrom; it stays "&lt;Unknown&gt;" for columns
      /// built in code or produced by Clone.
      /// </summary>
      protected string m_ElementName;
      private string m_Width;
      /// <summary>
      /// Each Is...Default flag pairs with the value above it: true means the value was never set
      /// explicitly, and SaveAttribute then leaves that attribute out of the saved element.
      /// </summary>
      private bool m_IsWidthDefault;
      private bool m_Maximized;
      private bool m_IsMaximizedDefault;
      private string m_ColumnsStyle;
      private bool m_IsColumnsStyleDefault;
      private string m_RowsStyle;
      private bool m_IsRowsStyleDefault;
      private DocumentationElement m_Documentation;
      /// <summary>
      /// Single ordered store for every child kind; the typed properties below are filtered views
      /// rebuilt from it on each call.
      /// </summary>
      private BaseCollection<IPXWorkWithInstanceElement> m_Items;
      private ViewTabColumnsElement m_Parent;
      /// <summary>
      /// Copied from the pattern element on each LoadFrom and SaveTo, so it reflects the last
      /// element this column was read from or written to.
      /// </summary>
      private string m_InternalPath;

      public ViewTabColumnElement()
      {
         Initialize();
      }

      /// <summary>
      /// Resets every setting to its default and replaces the documentation and the child
      /// collection with empty ones. LoadFrom calls it so that a reload discards earlier children
      /// instead of appending to them. References obtained earlier from Items keep pointing to the
      /// old collection.
      /// </summary>
      public void Initialize()
      {
         m_ElementName = "<Unknown>";
         m_Width = "";
         m_IsWidthDefault = true;
         m_Maximized = false;
         m_IsMaximizedDefault = true;
         m_ColumnsStyle = "";
         m_IsColumnsStyleDefault = true;
         m_RowsStyle = "";
         m_IsRowsStyleDefault = true;
         m_Documentation = new DocumentationElement();
         m_Documentation.Parent = this;
         m_Documentation.ElementName = "documentation";
         m_Items = new BaseCollection<IPXWorkWithInstanceElement>();
         // The handler is attached to each new collection; without it, children added later would
         // get no parent and no type check.
         m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXWorkWithInstanceElement>>(Items_ItemAdded);
      }

      /// <summary>
      /// Walks up through the parent columns element, so a column with no parent throws
      /// NullReferenceException here.
      /// </summary>
      public PXWorkWithInstance Instance
      {
         get
         {
            return Parent.Instance;
         }
      }

      /// <summary>
      /// Only code in this assembly can set it, and nothing in this class does, so a freshly built
      /// or cloned column has a null parent until its owner assigns one.
      /// </summary>
      public ViewTabColumnsElement Parent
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
      /// Exposes the same parent through the interface, typed as the general element interface.
      /// </summary>
      IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
      {
         get
         {
            return Parent;
         }
      }

      /// <summary>
      /// Internal, so only code in this assembly reads the name taken from the loaded element.
      /// </summary>
      internal string ElementName
      {
         get
         {
            return m_ElementName;
         }
      }

      public string Width
      {
         get
         {
            return m_Width;
         }
         // Any assignment, even of the current value or an empty string, clears the default flag,
         // so SaveTo will then write "width".
         set
         {
            m_Width = value;
            m_IsWidthDefault = false;
         }
      }

      public bool Maximized
      {
         get
         {
            return m_Maximized;
         }
         // As with Width, assigning false explicitly makes SaveTo write maximized = false, whereas
         // a loaded default false is left out.
         set
         {
            m_Maximized = value;
            m_IsMaximizedDefault = false;
         }
      }

      public string ColumnsStyle
      {
         get
         {
            return m_ColumnsStyle;
         }
         set
         {
            m_ColumnsStyle = value;
            m_IsColumnsStyleDefault = false;
         }
      }

      public string RowsStyle
      {
         get
         {
            return m_RowsStyle;
         }
         set
         {
            m_RowsStyle = value;
            m_IsRowsStyleDefault = false;
         }
      }

      /// <summary>
      /// Returns a new read-only snapshot of the RowElement children in Items order. It does not
      /// follow later additions and cannot be added to, so use AddRow or Add instead. The other
      /// typed properties below work the same way for their kinds.
      /// </summary>
      public IBaseCollection<RowElement> Rows
      {
         get
         {
            IBaseCollection<RowElement> rows = new BaseCollection<RowElement>();
            foreach (IPXWorkWithInstanceElement item in m_Items)
            {
               if (item is RowElement)
               {
                  rows.Add((RowElement)item);
               }
            }
            return rows.AsReadOnly();
         }
      }

      public IBaseCollection<AttributeElement> Attributes
      {
         get
         {
            IBaseCollection<AttributeElement> attributes = new BaseCollection<AttributeElement>();
            foreach (IPXWorkWithInstanceElement item in m_Items)
            {
               if (item is AttributeElement)
               {
                  attributes.Add((AttributeElement)item);
               }
            }
            return attributes.AsReadOnly();
         }
      }

      public IBaseCollection<VariableElement> Variables
      {
         get
         {
            IBaseCollection<VariableElement> variables = new BaseCollection<VariableElement>();
            foreach (IPXWorkWithInstanceElement item in m_Items)
            {
               if (item is VariableElement)
               {
                  variables.Add((VariableElement)item);
               }
            }
            return variables.AsReadOnly();
         }
      }

      public IBaseCollection<VariableReferenceElement> VariableReferences
      {
         get
         {
            IBaseCollection<VariableReferenceElement> variablesReferences = new BaseCollection<VariableReferenceElement>();
            foreach (IPXWorkWithInstanceElement item in m_Items)
            {
               if (item is VariableReferenceElement)
               {
                  variablesReferences.Add((VariableReferenceElement)item);
               }
            }
            return variablesReferences.AsReadOnly();
         }
      }

      public IBaseCollection<LabelElement> Labels
      {
         get
         {
            IBaseCollection<LabelElement> labels = new BaseCollection<LabelElement>();
            foreach (IPXWorkWithInstanceElement item in m_Items)
            {
               if (item is LabelElement)
               {
                  labels.Add((LabelElement)item);
               }
            }
            return labels.AsReadOnly();
         }
      }

      public IBaseCollection<ActionElement> Actions
      {
         get
         {
            IBaseCollection<ActionElement> actions = new BaseCollection<ActionElement>();
            foreach (IPXWorkWithInstanceElement item in m_Items)
            {
               if (item is ActionElement)
               {
                  actions.Add((ActionElement)item);
               }
            }
            return actions.AsReadOnly();
         }
      }

      public IBaseCollection<ActionReferenceElement> ActionReferences
      {
         get
         {
            IBaseCollection<ActionReferenceElement> actionsReferences = new BaseCollection<ActionReferenceElement>();
            foreach (IPXWorkWithInstanceElement item in m_Items)
            {
               if (item is ActionReferenceElement)
               {
                  actionsReferences.Add((ActionReferenceElement)item);
               }
            }
            return actionsReferences.AsReadOnly();
         }
      }

      public IBaseCollection<ViewTabRectangleElement> Rectangles
      {
         get
         {

            IBaseCollection<ViewTabRectangleElement> rectangles = new BaseCollection<ViewTabRectangleElement>();
            foreach (IPXWorkWithInstanceElement item in m_Items)
            {
               if (item is ViewTabRectangleElement)
               {
                  rectangles.Add((ViewTabRectangleElement)item);
               }
            }
            return rectangles.AsReadOnly();
         }
      }

      public IBaseCollection<SectionReferenceElement> SectionReferences
      {
         get
         {
            IBaseCollection<SectionReferenceElement> sectionsReferences = new BaseCollection<SectionReferenceElement>();
            foreach (IPXWorkWithInstanceElement item in m_Items)
            {
               if (item is SectionReferenceElement)
               {
                  sectionsReferences.Add((SectionReferenceElement)item);
               }
            }
            return sectionsReferences.AsReadOnly();
         }
      }

      /// <summary>
      /// Created by Initialize with this column as parent, and replaced by every later Initialize,
      /// including the one inside LoadFrom.
      /// </summary>
      public DocumentationElement Documentation
      {
         get
         {
            return m_Documentation;
         }
      }

      /// <summary>
      /// The live collection: items added through it pass through Items_ItemAdded and so get their
      /// parent set and their type checked, exactly as with Add.
      /// </summary>
      public IBaseCollection<IPXWorkWithInstanceElement> Items
      {
         get
         {
            return m_Items;
         }
      }

      /// <summary>
      /// Both enumerators hand out the enumerator of m_Items, so iteration sees the children in
      /// insertion order.
      /// </summary>
      public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
      {
         return m_Items.GetEnumerator();
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
         return ((System.Collections.IEnumerable)m_Items).GetEnumerator();
      }

      /// <summary>
      /// Accepts any of the nine child kinds; any other type makes Items_ItemAdded throw a
      /// PatternInstanceException.
      /// </summary>
      public void Add(IPXWorkWithInstanceElement item)
      {
         m_Items.Add(item);
      }

      /// <summary>
      /// Creates an empty row, appends it at the end of the mixed list and returns it for the
      /// caller to fill; the add event sets its parent link.
      /// </summary>
      public RowElement AddRow()
      {
         RowElement child = new RowElement();
         m_Items.Add(child);
         return child;
      }

      private void Rows_ItemAdded(object sender, CollectionItemEventArgs<RowElement> e)
      {
         e.Data.Parent = this;
      }

      public AttributeElement AddAttribute()
      {
         AttributeElement child = new AttributeElement();
         m_Items.Add(child);
         return child;
      }

      /// <summary>
      /// Overloads that take a name pass it to the child's constructor; the child is still appended
      /// at the end and gets its parent from the add event.
      /// </summary>
      public AttributeElement AddAttribute(GxAttribute name)
      {
         AttributeElement child = new AttributeElement(name);
         m_Items.Add(child);
         return child;
      }

      /// <summary>
      /// Searches a fresh Attributes snapshot using the == operator of the attribute type.
      /// Variables, actions and action references below are looked up the same way by string name,
      /// which for strings is an ordinal, case-sensitive comparison.
      /// </summary>
      public AttributeElement FindAttribute(GxAttribute name)
      {
         return Attributes.Find(delegate(AttributeElement attributeElement)
         {
            return attributeElement.Name == name;
         });
      }

      private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e)
      {
         e.Data.Parent = this;
      }

      public VariableElement AddVariable()
      {
         VariableElement child = new VariableElement();
         m_Items.Add(child);
         return child;
      }

      public VariableElement AddVariable(string name)
      {
         VariableElement child = new VariableElement(name);
         m_Items.Add(child);
         return child;
      }

      public VariableElement FindVariable(string name)
      {
         return Variables.Find(delegate(VariableElement variableElement)
         {
            return variableElement.Name == name;
         });
      }

      private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
      {
         e.Data.Parent = this;
      }

      public VariableReferenceElement AddVariableReference()
      {
         VariableReferenceElement child = new VariableReferenceElement();
         m_Items.Add(child);
         return child;
      }

      private void VariableReferences_ItemAdded(object sender, CollectionItemEventArgs<VariableReferenceElement> e)
      {
         e.Data.Parent = this;
      }

      public LabelElement AddLabel()
      {
         LabelElement child = new LabelElement();
         m_Items.Add(child);
         return child;
      }

      private void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e)
      {
         e.Data.Parent = this;
      }

      public ActionElement AddAction()
      {
         ActionElement child = new ActionElement();
         m_Items.Add(child);
         return child;
      }

      public ActionElement AddAction(string name)
      {
         ActionElement child = new ActionElement(name);
         m_Items.Add(child);
         return child;
      }

      public ActionElement FindAction(string name)
      {
         return Actions.Find(delegate(ActionElement actionElement)
         {
            return actionElement.Name == name;
         });
      }

      private void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
      {
         e.Data.Parent = this;
      }

      public ActionReferenceElement AddActionReference()
      {
         ActionReferenceElement child = new ActionReferenceElement();
         m_Items.Add(child);
         return child;
      }

      public ActionReferenceElement AddActionReference(string name)
      {
         ActionReferenceElement child = new ActionReferenceElement(name);
         m_Items.Add(child);
         return child;
      }

      public ActionReferenceElement FindActionReference(string name)
      {
         return ActionReferences.Find(delegate(ActionReferenceElement actionReferenceElement)
         {
            return actionReferenceElement.Name == name;
         });
      }

      private void ActionReferences_ItemAdded(object sender, CollectionItemEventArgs<ActionReferenceElement> e)
      {
         e.Data.Parent = this;
      }

      public ViewTabRectangleElement AddViewTabRectangle()
      {
         ViewTabRectangleElement child = new ViewTabRectangleElement();
         m_Items.Add(child);
         return child;
      }

      private void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<ViewTabRectangleElement> e)
      {
         e.Data.Parent = this;
      }

      public SectionReferenceElement AddSectionReference()
      {
         SectionReferenceElement child = new SectionReferenceElement();
         m_Items.Add(child);
         return child;
      }

      private void SectionReferences_ItemAdded(object sender, CollectionItemEventArgs<SectionReferenceElement> e)
      {
         e.Data.Parent = this;
      }

      /// <summary>
      /// Documentation content goes into the separate documentation element, not into Items, so it
      /// is neither counted among the children nor checked by Items_ItemAdded.
      /// </summary>
      public DocumentationContentElement AddDocumentationContent()
      {
         DocumentationContentElement child = new DocumentationContentElement();
         Documentation.Add(child);
         return child;
      }

      /// <summary>
      /// Runs for every addition to m_Items and gives the new child this column as parent, casting
      /// to each concrete kind to reach its Parent setter. The first matching branch wins, so the
      /// order of tests matters only where one kind derives from another.
      /// </summary>
      void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
      {
         if (e.Data is RowElement)
         {
            ((RowElement)e.Data).Parent = this;
         }
         else if (e.Data is AttributeElement)
         {
            ((AttributeElement)e.Data).Parent = this;
         }
         else if (e.Data is VariableElement)
         {
            ((VariableElement)e.Data).Parent = this;
         }
         else if (e.Data is VariableReferenceElement)
         {
            ((VariableReferenceElement)e.Data).Parent = this;
         }
         else if (e.Data is LabelElement)
         {
            ((LabelElement)e.Data).Parent = this;
         }
         else if (e.Data is ActionElement)
         {
            ((ActionElement)e.Data).Parent = this;
         }
         else if (e.Data is ActionReferenceElement)
         {
            ((ActionReferenceElement)e.Data).Parent = this;
         }
         else if (e.Data is ViewTabRectangleElement)
         {
            ((ViewTabRectangleElement)e.Data).Parent = this;
         }
         else if (e.Data is SectionReferenceElement)
         {
            ((SectionReferenceElement)e.Data).Parent = this;
         }
         else
         {
            // Any other element type is refused, which keeps the collection limited to the kinds
            // that SaveTo and GetElement know how to handle.
            throw new PatternInstanceException(String.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), GetType()));
         }
      }

      public string InternalPath
      {
         get
         {
            return m_InternalPath;
         }
         internal set
         {
            m_InternalPath = value;
         }
      }

      /// <summary>
      /// Rebuilds the column from a ViewTabColumn element. Settings are read together with their
      /// default flags, so saving again writes the same explicit values, and children are
      /// re-created in document order.
      /// </summary>
      internal void LoadFrom(PatternInstanceElement element)
      {
         InternalPath = element.InternalPath;

         if (element == null)
            throw new ArgumentNullException("element");

         if (element.Type != "ViewTabColumn")
            throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "ViewTabColumn"));

         // Runs after both checks, so a rejected element leaves the current settings and children
         // untouched; from here on, earlier children and documentation are discarded.
         Initialize();
         m_ElementName = element.Name;
         // GetPropertyValue yields the element's value whether it is default or not; whether it
         // was default is taken separately on the next line.
         m_Width = element.Attributes.GetPropertyValue<string>("width");
         m_IsWidthDefault = element.Attributes.IsPropertyDefault("width");
         m_Maximized = element.Attributes.GetPropertyValue<bool>("maximized");
         m_IsMaximizedDefault = element.Attributes.IsPropertyDefault("maximized");
         m_ColumnsStyle = element.Attributes.GetPropertyValue<string>("columnsStyle");
         m_IsColumnsStyleDefault = element.Attributes.IsPropertyDefault("columnsStyle");
         m_RowsStyle = element.Attributes.GetPropertyValue<string>("rowsStyle");
         m_IsRowsStyleDefault = element.Attributes.IsPropertyDefault("rowsStyle");

         // Children are matched by element name, not by type, and a name not listed here is
         // skipped without error.
         foreach (PatternInstanceElement childElement in element.Children)
         {
            switch (childElement.Name)
            {
               case "row":
                  {
                     RowElement child = new RowElement();
                     child.LoadFrom(childElement);
                     // The child is loaded before it is added, so it is complete when the add
                     // event assigns this column as its parent.
                     Add(child);
                     break;
                  }
               case "attribute":
                  {
                     AttributeElement child = new AttributeElement();
                     child.LoadFrom(childElement);
                     Add(child);
                     break;
                  }
               case "variable":
                  {
                     VariableElement child = new VariableElement();
                     child.LoadFrom(childElement);
                     Add(child);
                     break;
                  }
               case "variableReference":
                  {
                     VariableReferenceElement child = new VariableReferenceElement();
                     child.LoadFrom(childElement);
                     Add(child);
                     break;
                  }
               case "label":
                  {
                     LabelElement child = new LabelElement();
                     child.LoadFrom(childElement);
                     Add(child);
                     break;
                  }
               case "action":
                  {
                     ActionElement child = new ActionElement();
                     child.LoadFrom(childElement);
                     Add(child);
                     break;
                  }
               case "actionReference":
                  {
                     ActionReferenceElement child = new ActionReferenceElement();
                     child.LoadFrom(childElement);
                     Add(child);
                     break;
                  }
               case "rectangle":
                  {
                     ViewTabRectangleElement child = new ViewTabRectangleElement();
                     child.LoadFrom(childElement);
                     Add(child);
                     break;
                  }
               case "sectionReference":
                  {
                     SectionReferenceElement child = new SectionReferenceElement();
                     child.LoadFrom(childElement);
                     Add(child);
                     break;
                  }
               // Each child of the documentation element is loaded as a content entry whatever its
               // name; the documentation element itself never enters Items.
               case "documentation":
                  {
                     foreach (PatternInstanceElement contentElement in childElement.Children)
                     {
                        DocumentationContentElement content = new DocumentationContentElement();
                        content.LoadFrom(contentElement);
                        Documentation.Add(content);
                     }
                     break;
                  }
            }
         }
      }

      /// <summary>
      /// Writes the column into a ViewTabColumn element after clearing it. Settings are written
      /// only when explicit; documentation comes first among the children, then one child element
      /// per item in Items order.
      /// </summary>
      internal void SaveTo(PatternInstanceElement element)
      {
         if (element == null)
            throw new ArgumentNullException("element");

         if (element.Type != "ViewTabColumn")
            throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "ViewTabColumn"));

         element.Initialize();

         // The serializing flag is set silently before the writes and reset silently at the end,
         // so new writes belong between these two calls.
         element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
         SaveAttribute(element, "width", m_Width, m_IsWidthDefault);
         SaveAttribute(element, "maximized", m_Maximized, m_IsMaximizedDefault);
         SaveAttribute(element, "columnsStyle", m_ColumnsStyle, m_IsColumnsStyleDefault);
         SaveAttribute(element, "rowsStyle", m_RowsStyle, m_IsRowsStyleDefault);

         if (m_Documentation != null)
         {
            // The documentation child is created only when there is content; each content item is
            // then appended under it by looking it up by name, and with no content no
            // documentation element is written.
            if (m_Documentation.Count > 0)
            {
               element.Children.AddNewElement("documentation");
            }
            foreach (DocumentationContentElement item in Documentation)
            {
               PatternInstanceElement itemElement = element.Children["documentation"].Children.AddNewElement("content");
               item.SaveTo(itemElement);
            }
         }

         // This chain mirrors the LoadFrom switch: each kind is written under the same name it is
         // read from, for example a ViewTabRectangleElement as "rectangle". An item of any other
         // kind would be skipped without error.
         foreach (IPXWorkWithInstanceElement i in m_Items)
         {
            if (i is RowElement)
            {
               PatternInstanceElement itemElement = element.Children.AddNewElement("row");
               ((RowElement)i).SaveTo(itemElement);
            }
            else if (i is AttributeElement)
            {
               PatternInstanceElement itemElement = element.Children.AddNewElement("attribute");
               ((AttributeElement)i).SaveTo(itemElement);
            }
            else if (i is VariableElement)
            {
               PatternInstanceElement itemElement = element.Children.AddNewElement("variable");
               ((VariableElement)i).SaveTo(itemElement);
            }
            else if (i is VariableReferenceElement)
            {
               PatternInstanceElement itemElement = element.Children.AddNewElement("variableReference");
               ((VariableReferenceElement)i).SaveTo(itemElement);
            }
            else if (i is LabelElement)
            {
               PatternInstanceElement itemElement = element.Children.AddNewElement("label");
               ((LabelElement)i).SaveTo(itemElement);
            }
            else if (i is ActionElement)
            {
               PatternInstanceElement itemElement = element.Children.AddNewElement("action");
               ((ActionElement)i).SaveTo(itemElement);
            }
            else if (i is ActionReferenceElement)
            {
               PatternInstanceElement itemElement = element.Children.AddNewElement("actionReference");
               ((ActionReferenceElement)i).SaveTo(itemElement);
            }
            else if (i is ViewTabRectangleElement)
            {
               PatternInstanceElement itemElement = element.Children.AddNewElement("rectangle");
               ((ViewTabRectangleElement)i).SaveTo(itemElement);
            }
            else if (i is SectionReferenceElement)
            {
               PatternInstanceElement itemElement = element.Children.AddNewElement("sectionReference");
               ((SectionReferenceElement)i).SaveTo(itemElement);
            }
         }
         // Taken from the element after writing, so the column reports the path of the element it
         // was last saved to.
         InternalPath = element.InternalPath;
         element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
      }

      /// <summary>
      /// For example, a column loaded with maximized left at default has isAttDefault true, so
      /// nothing is written and the element keeps its own default; after Maximized = false is
      /// assigned, "maximized" is written as false. A null value is never written, even when marked
      /// explicit.
      /// </summary>
      private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
      {
         if (!isAttDefault && (attValue != null))
         {
            element.Attributes[attName] = attValue;
         }
      }

      /// <summary>
      /// Builds a fresh column through the public setters, so all four settings in the copy count
      /// as explicitly set and its SaveTo writes them all. The element name and InternalPath are
      /// not copied, and the copy has no parent. Children are cloned through the interface and
      /// added with Add, which makes the copy their parent.
      /// </summary>
      public ViewTabColumnElement Clone()
      {
         ViewTabColumnElement clon = new ViewTabColumnElement();
         clon.Width = Width;
         clon.Maximized = Maximized;
         clon.ColumnsStyle = ColumnsStyle;
         clon.RowsStyle = RowsStyle;
         foreach (DocumentationContentElement ce in Documentation)
         {
            clon.Documentation.Add(ce.Clone());
         }
         // Iterates this column, that is Items, so children keep their order in the copy.
         foreach (IPXWorkWithInstanceElement i in this)
         {
            clon.Add(i.Clone());
         }
         return clon;
      }

      IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
      {
         return Clone();
      }

      /// <summary>
      /// Consumes the path list in place, one segment per level, and returns the addressed object:
      /// this column when the list is empty, or null when an index is out of range. Indexes count
      /// within one kind only: with items [attribute, row, attribute], "attribute[1]" selects the
      /// third item. The caller's list is left shortened.
      /// </summary>
      internal object GetElement(List<string> path)
      {
         // path has the following format:
         // [child[index][/childProp[childIndex]]]
         // elements are separated by /
         // child is the name of the child element
         // index is zero based array index specified between brackets.
         // childProp is only used for documentation element i.e.: 
         //    <subPath>/documentation/content[0]
         //      <subPath> is row[2] or a any other ViewTab child element

         if (path.Count == 0)
         {
            return this;
         }
         else
         {
            string itemName, childPropName; // for documentation only
            int itemIndex, childPropIndex; // for Documentation only

            // ParseChildPath splits a segment such as "row[2]" into a name and an index; the
            // segment is removed before recursing, so the child sees only the rest of the path.
            PXWorkWithInstance.ParseChildPath(path[0], out itemName, out itemIndex);
            path.RemoveAt(0);

            switch (itemName)
            {
               case "row":
                  // Each mention of Rows builds a new snapshot, so one lookup filters Items up to
                  // three times; the same holds for every case below.
                  if (Rows != null && (itemIndex >= 0 && itemIndex < Rows.Count))
                     return Rows[itemIndex].GetElement(path);
                  break;
               case "attribute":
                  if (Attributes != null && (itemIndex >= 0 && itemIndex < Attributes.Count))
                     return Attributes[itemIndex].GetElement(path);
                  break;
               case "variable":
                  if (Variables != null && (itemIndex >= 0 && itemIndex < Variables.Count))
                     return Variables[itemIndex].GetElement(path);
                  break;
               case "variableReference":
                  if (VariableReferences != null && (itemIndex >= 0 && itemIndex < VariableReferences.Count))
                     return VariableReferences[itemIndex].GetElement(path);
                  break;
               case "label":
                  if (Labels != null && (itemIndex >= 0 && itemIndex < Labels.Count))
                     return Labels[itemIndex].GetElement(path);
                  break;
               case "action":
                  if (Actions != null && (itemIndex >= 0 && itemIndex < Actions.Count))
                     return Actions[itemIndex].GetElement(path);
                  break;
               case "actionReference":
                  if (ActionReferences != null && (itemIndex >= 0 && itemIndex < ActionReferences.Count))
                     return ActionReferences[itemIndex].GetElement(path);
                  break;
               case "rectangle":
                  if (Rectangles != null && (itemIndex >= 0 && itemIndex < Rectangles.Count))
                     return Rectangles[itemIndex].GetElement(path);
                  break;
               case "sectionReference":
                  if (SectionReferences != null && (itemIndex >= 0 && itemIndex < SectionReferences.Count))
                     return SectionReferences[itemIndex].GetElement(path);
                  break;
               // "documentation" alone returns the documentation element;
               // "documentation/content[i]" goes one level deeper into the i-th content entry, and
               // any other second segment throws.
               case "documentation":
                  if (path.Count == 0)
                     return Documentation;
                  PXWorkWithInstance.ParseChildPath(path[0], out childPropName, out childPropIndex);
                  if (childPropName != "content")
                     throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", itemName + "/" + childPropName, GetType()));

                  path.RemoveAt(0);
                  if (m_Documentation != null && (childPropIndex >= 0 && childPropIndex < Documentation.Count))
                     return Documentation[childPropIndex].GetElement(path);
                  break;
               default:
                  // An unknown child name throws, while a known name with a bad index falls
                  // through to return null.
                  throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", itemName, GetType()));
            }
         }
         return null;
      }

      /// <summary>
      /// Fixed text used wherever the column is shown as a string, whatever its settings or
      /// children.
      /// </summary>
      public override string ToString()
      {
         return "Column";
      }
   }
}
