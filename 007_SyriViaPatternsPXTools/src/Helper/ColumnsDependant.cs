/*
 * Works out the grid layout of a tabular form described by XML nodes: how many cells the widest
 * row needs and how many cells each control should span. The constructor does all the analysis up
 * front. First it records which column positions need separate label and value cells. Then it
 * finds the widest row, reads per-row height styles, and stores these in fields that the span,
 * colspan and smart-device attribute helpers read later. GetSDRowHeightAttribute is the only
 * member that changes state after construction, advancing one row per call.
 */
using System.Collections;
using System;
using System.Xml;
using System.Collections.Generic;
using Artech;
using Artech.Architecture.BL.Framework;
using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;
using Artech.Common;
using Artech.Common.Helpers;
using Artech.Common.Diagnostics;
using Artech.Common.Properties;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Parts.SDT;
using Artech.Architecture.Common.Services;

namespace SyriVia.Patterns.PXTools.Helper
{
    /// <summary>
    /// Build one instance per form section. Its column count and separate-column flags are fixed in
    /// the constructor, so later calls about any control must use nodes from the same tabular
    /// children it was built from.
    /// </summary>
    public class ColumnsDependant
    {
        XmlNode m_MainNode;
        bool m_HasColumnsDependant;
        int m_Columns, m_Rows, m_SDRowCounter;
        /// <summary>
        /// One flag per 0-based column position, true when some column-dependant row puts a control
        /// with separate label and value cells there. Column positions, including those covered by
        /// "extend", must stay below 999.
        /// </summary>
        bool[] m_InstanceColumnsUseSeparateHtmlColumns = new bool[999];
        /// <summary>
        /// Starts enabled but is always overwritten in the constructor from the node's
        /// "rowColumnsDependant" attribute or the global form setting.
        /// </summary>
        bool m_IsColumnsDependantEnabled = true;
        /// <summary>
        /// Only Web lays labels out in their own cells; other platforms get no label columns and
        /// never set any separate-column flag.
        /// </summary>
        private Global.Platform m_Platform;

        /// <summary>
        /// The overloads without a platform default to Web layout; all of them funnel into the
        /// ArrayList constructor.
        /// </summary>
        public ColumnsDependant(XmlNode mainNode, XmlNode tabularNode) : this(mainNode, Global.XmlNodeListToArrayList(tabularNode.ChildNodes), Global.Platform.Web)
        {
        }

        public ColumnsDependant(XmlNode mainNode, XmlNode tabularNode, Global.Platform platform) : this(mainNode, Global.XmlNodeListToArrayList(tabularNode.ChildNodes), platform)
        {
        }

        public ColumnsDependant(XmlNode mainNode, XmlNodeList tabularChildNodes) : this(mainNode, Global.XmlNodeListToArrayList(tabularChildNodes), Global.Platform.Web)
        {
        }

        public ColumnsDependant(XmlNode mainNode, ArrayList tabularChildNodes) : this(mainNode, tabularChildNodes, Global.Platform.Web)
        {
        }

        /// <summary>
        /// Cursor list for GetSDRowHeightAttribute, one entry per row in output order; entries may
        /// be empty strings, meaning no height.
        /// </summary>
        IList<string> m_SDRowsStyle = new List<string>();
        String m_SDColumnsStyle = "";

        public ColumnsDependant(XmlNode mainNode, ArrayList tabularChildNodes, Global.Platform platform)
        {		
            m_MainNode = mainNode;
            m_Platform = platform;
            m_SDColumnsStyle = Global.AttributeValue(mainNode, "columnsStyle");
            if (Global.AttributeValue(m_MainNode, "rowColumnsDependant") == "<default>")
            {
                // "<default>" defers to the global RowColumnsDependant setting; any value other
                // than "true" (case-insensitive) disables it.
                m_IsColumnsDependantEnabled = GlobalConfigGeneral.Config.Form("RowColumnsDependant").ToLower() == "true";
            }
            else
            {
                m_IsColumnsDependantEnabled = Global.AttributeValue(m_MainNode, "rowColumnsDependant").ToLower() == "true";
            }

            for (int i = 0; i < m_InstanceColumnsUseSeparateHtmlColumns.Length; i++)
            {
                m_InstanceColumnsUseSeparateHtmlColumns[i] = false;
            }

            // First pass: mark column positions that need separate label and value cells, before
            // any span is computed, because the spans in the second pass read these flags.
            foreach (XmlNode nCategoryInFileTable in tabularChildNodes)
            {
                if (IsRowNode(nCategoryInFileTable) && IsColumnDependant(nCategoryInFileTable))
                {
                    int index = 0;
                    m_HasColumnsDependant = true;
                    foreach (XmlNode control in nCategoryInFileTable.ChildNodes)
                    {
                        // A flag that is already true is never cleared, so a position is separate
                        // if any column-dependant row needs it there.
                        if (!m_InstanceColumnsUseSeparateHtmlColumns[index])
                        {
                            m_InstanceColumnsUseSeparateHtmlColumns[index] = UseSeparateColumns(control);							
                        }
                        // Skips the positions covered by an extended control, so a control with
                        // extend 2 at index 0 leaves indexes 1 and 2 to be set by other rows.
                        index += 1 + ExtendProperty(control);
                    }
                }
            }

            // The minimum width is 2 on Web (label plus value) and 1 elsewhere; column-dependant
            // rows can only widen it.
            if (m_Platform == Global.Platform.Web)
            {
                m_Columns = 2;
            }
            else
            {
                m_Columns = 1;
            }	

            m_Rows = 0;
            int position;
            // Second pass: every child node counts toward m_Rows, including non-row nodes. Only
            // column-dependant rows are measured for width.
            foreach (XmlNode nCategoryInFileTable in tabularChildNodes)
            {
                m_Rows += 1;

                if (IsRowNode(nCategoryInFileTable) && IsColumnDependant(nCategoryInFileTable))
                {
                    position = 0;
                    foreach (XmlNode nControlsInFileTable in nCategoryInFileTable.ChildNodes)
                    {
                        if (m_Platform == Global.Platform.Web)
                        {
                            // On Web a control with a label takes one extra cell before its value
                            // cell.
                            if (HasLabel(nControlsInFileTable))
                            {
                                position += 1;
                            }
                        }

                        // Passes true so the last control is not padded to m_Columns, which is
                        // still being computed here.
                        position += ColumnsDependantUsed(nControlsInFileTable, position, true);
                    }

                    if (m_Columns < position)
                    {
                        m_Columns = position;
                    }

                }
            }


            //Style
            if (Global.HasParentNode(mainNode, "transaction"))
            {
                // Inside a transaction, rows come from the main node's children. Any child other
                // than "attributes" contributes its own "height", which may be empty.
                foreach (XmlNode childNode in mainNode)
                {
                    if (childNode.Name == "attributes")
                    {
                        if (Global.AttributeValue(childNode, "rowsStyle") != string.Empty)
                        {
                            // An explicit "rowsStyle" is taken as-is, one entry per
                            // semicolon-separated value, with no check against the row count.
                            string[] sdRowsStyle = Global.AttributeValue(childNode, "rowsStyle").Split(';');
                            foreach (string value in sdRowsStyle)
                            {
                                m_SDRowsStyle.Add(value);
                            }
                        }
                        else
                        {
                            // Without an explicit style, each child of the attributes node gets an
                            // equal share based on the total row count.
                            AddRowsStyle(m_SDRowsStyle, childNode.ChildNodes.Count, m_Rows);
                        }
                    }
                    else
                    {
                        m_SDRowsStyle.Add(Global.AttributeValue(childNode, "height"));
                    }
                }
            }
            else
            {
                if (Global.AttributeValue(mainNode, "rowsStyle") != string.Empty)
                {
                    m_SDRowsStyle = new List<string>(Global.AttributeValue(mainNode, "rowsStyle").Split(';'));
                }
                else
                {
                    AddRowsStyle(m_SDRowsStyle, m_Rows, m_Rows);
                }
            }

        }

        /// <summary>
        /// Adds childNodes copies of an equal integer percentage. For example, 3 rows gives "33%"
        /// each, so the shares need not add up to 100. Nothing is added when totalNodes is 0.
        /// </summary>
        private static void AddRowsStyle(IList<string> rowsStyle, int childNodes, int totalNodes)
        {
            if (totalNodes > 0)
            {
                int percentage = 100 / totalNodes;
                for (int i = 0; i < childNodes; i++)
                {
                    rowsStyle.Add(percentage.ToString() + "%");
                }
            }
        }


        /// <summary>
        /// Gets a property indicating if a certain instance position uses Html separate columns
        /// </summary>
        /// <param name="control">Xml control node in the category</param>
        /// <returns>true if the control uses Html columns, false otherwise</returns>
        public bool InstanceColumnUseSeparateHtmlColumns(XmlNode control)
        {
            // Positions are 1-based while the flag array is 0-based, hence the minus one.
            return m_InstanceColumnsUseSeparateHtmlColumns[InstanceColumnPosition(control) - 1];
        }

        /// <summary>
        /// Returns the control's 1-based column position among its siblings, counting the positions
        /// taken by earlier extends. For example, with siblings A (extend 1), B and C, A is 1, B is
        /// 3 and C is 4. Returns 0 only when the node is not among its parent's children.
        /// </summary>
        public int InstanceColumnPosition(XmlNode controlNode)
        {
            int position = 0;
            foreach (XmlNode nControlsInFileTable in controlNode.ParentNode)
            {
                if (nControlsInFileTable == controlNode)
                {
                    return position + 1;
                }

                position += 1 + ExtendProperty(nControlsInFileTable);
            }

            return 0;
        }

        /// <summary>
        /// Gets a value indicating if the category must be organized using a different column for each property in the category
        /// </summary>
        /// <param name="category">Category Xml Node</param>
        /// <returns>True is the category is defined as column dependant, false otherwise</returns>
        public bool IsColumnDependant(XmlNode category)
        {
            if (Global.AttributeValue(category, "columnsDependant").ToLower() == "true")
            {
                return true;
            }

            // An explicit "true" always wins. "<default>" follows the form-level setting, and any
            // other value means false.
            if (Global.AttributeValue(category, "columnsDependant").ToLower() == "<default>" && m_IsColumnsDependantEnabled)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets a value indicating if the node control must use separate html columns for it's label and value
        /// </summary>
        /// <param name="control">Xml control node in the category</param>
        public bool UseSeparateColumns(XmlNode control)
        {
            if (m_Platform == Global.Platform.Web)
            {
                if (control.Name == "label" || control.Name == "action" || control.Name == "commanderForms")
                {
                    return false;
                }

                // Controls after the first in a row that have no description get no label cell.
                if (control != control.ParentNode.FirstChild && Global.NodeDescription(control) == string.Empty)
                {
                    return false;
                }


                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the amount of columns used by the control
        /// </summary>
        /// <returns>The amount of columns used by the control</returns>
        public int ColumnsDependantUsed(XmlNode controlNode)
        {
            // Walks the siblings up to the control, adding each earlier sibling's label cell and
            // span, so the last control knows how many cells remain to fill.
            int columnsUsed = 0;

            foreach (XmlNode nControlsInFileTable in controlNode.ParentNode)
            {
                if (m_Platform == Global.Platform.Web && HasLabel(nControlsInFileTable))
                {
                    columnsUsed += 1;
                }

                if (nControlsInFileTable == controlNode)
                {
                    return ColumnsDependantUsed(nControlsInFileTable, columnsUsed, false);
                }

                // Each earlier sibling is measured with isInContructor false. Only the last child
                // is ever padded, so the requested control itself is padded only when it is the
                // last child.
                columnsUsed += ColumnsDependantUsed(nControlsInFileTable, columnsUsed, false);
            }

            return 1;
        }

        /// <summary>
        /// Overload returning the amount of columns used by the control
        /// </summary>
        /// <param name="control">Html Control</param>
        /// <param name="isInContructor">Internal use flag</param>
        /// <returns>The amount of columns used by the control</returns>
        private int ColumnsDependantUsed(XmlNode control, int columnsUsed, bool isInContructor)
        {
            int span = 1, missingColumns = 0;

            //We use columns used for the last control because tables require to be finished with the proper colspan and for interoperability reasons with chameleon
            if (control == control.ParentNode.LastChild && !isInContructor)
            {
                // For example, m_Columns 6 with 4 cells already used gives the last control a span
                // of 2. If nothing is missing, the normal span rules below apply.
                missingColumns = m_Columns - columnsUsed;
            }

            if (missingColumns > 0)
            {
                span = missingColumns;
            }
            else
            {
                // A control without its own label cell, sitting in a position that other rows
                // split into label and value, spans both cells to stay aligned.
                if (!UseSeparateColumns(control) && InstanceColumnUseSeparateHtmlColumns(control))
                {
                    span += 1;
                }

                int extendProperty = ExtendProperty(control);
                if (extendProperty > 0)
                {
                    int position = InstanceColumnPosition(control);
                    for (int count = 1; count <= extendProperty; count++)
                    {
                        // Each extended position adds 2 cells if that position is split and 1
                        // otherwise. For example, a control at position 1 with extend 2, where
                        // position 2 is split and position 3 is not, spans 1 + 2 + 1 = 4.
                        span += m_InstanceColumnsUseSeparateHtmlColumns[position - 1 + count] ? 2 : 1;
                    }
                }
            }

            return span;
        }

        /// <summary>
        /// Gets the amount of columns a control has
        /// </summary>
        /// <param name="control">Html control to be tested</param>
        /// <returns>The amount of columns defined in the extend attribute of the control</returns>
        public static int ExtendProperty(XmlNode control)
        {
            int columns = 0;

            if (Global.AttributeValue(control, "extend") != string.Empty)
            {
                // Parsed as a 16-bit integer; a non-numeric "extend" value makes Convert throw.
                columns = Convert.ToInt16(Global.AttributeValue(control, "extend"));
            }

            return columns;
        }

        /// <summary>
        /// Gets a value inddicating if a given control has a description label
        /// </summary>
        /// <param name="control">Xml Html control to check</param>
        /// <returns>True if the control has a description label, false otherwise.</returns>
        public static bool HasLabel(XmlNode control)
        {
            // Unlike UseSeparateColumns, this does not exclude "commanderForms" nodes and does not
            // check the platform; the callers add the platform check themselves.
            if (control.Name != "label" && control.Name != "action") {
                // The first control in a row always gets a label cell, even without a description.
                if (control == control.ParentNode.FirstChild)
                {
                    return true;
                }
                if (Global.NodeDescription(control) != string.Empty)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Gets the amount of columns a tabular control should use
        /// </summary>
        public int TabularDataColSpan()
        {
            return TabularDataColSpan(null);
        }

        /// <summary>
        /// Returns the colspan for a tabular control. On Web, a node that is "columns", "row",
        /// "rectangle", or a "label" with description or name data, counts as having a title cell.
        /// </summary>
        public int TabularDataColSpan(XmlNode node)
        {
            bool hasTableTitle = false;
            if (m_Platform == Global.Platform.Web && node != null)
            {
                if (node.Name == "columns" || ((node.Name == "label" && (Global.AttributeValue(node, "descriptionData") != string.Empty || Global.AttributeValue(node, "nameData") != string.Empty)) || (node.Name == "row" || node.Name == "rectangle")))
                {
                    hasTableTitle = true;
                }
            }

            int spanColumns = 2;
            if (m_HasColumnsDependant)
            {
                // On Web one cell is taken off the full width and given back when there is a
                // title. For example, with 5 columns the span is 5 with a title and 4 without.
                spanColumns = m_Columns - ((m_Platform == Global.Platform.Web) ? 1 : 0);

                if (hasTableTitle)
                {
                    spanColumns += 1;
                }
            }
            else
            {
                // Without column-dependant rows the span is simply 2 with a title and 1 without.
                if (!hasTableTitle)
                {
                    spanColumns -= 1;
                }
            }

            return spanColumns;
        }

        /// <summary>
        /// Only "row" and "filterRow" nodes are measured as column-dependant rows; a null node is
        /// never one.
        /// </summary>
        public static bool IsRowNode(XmlNode node)
        {
            if (node == null)
            {
                return false;
            }

            return node.Name == "row" || node.Name == "filterRow";
        }

        #region Extended SmartDevices
        /// <summary>
        /// Call once per row in output order, since each call moves the cursor even when it returns
        /// nothing. The result has a leading space so it can be appended directly to an element;
        /// rows beyond the style list or with an empty style get "".
        /// </summary>
        public string GetSDRowHeightAttribute()
        {
            string rowHeightClause = "";
            if (m_SDRowsStyle.Count > m_SDRowCounter && m_SDRowsStyle[m_SDRowCounter] != string.Empty)
            {
                rowHeightClause = " rowHeight=\"" + m_SDRowsStyle[m_SDRowCounter] + "\"";
            }
            m_SDRowCounter++;
            return rowHeightClause;
        }

        public string GetSDTableColumnsStyleAttribute()
        {
            return GetSDTableColumnsStyleAttribute(m_SDColumnsStyle);
        }

        public string GetSDTableColumnsStyleAttribute(XmlNode rowNode)
        {
            return GetSDTableColumnsStyleAttribute(Global.AttributeValue(rowNode, "columnsStyle"));
        }

        /// <summary>
        /// Unlike the row and cell helpers, the attribute text has no leading space. An empty style
        /// yields "".
        /// </summary>
        static string GetSDTableColumnsStyleAttribute(string columnsStyle)
        {
            if (columnsStyle != string.Empty)
            {
                return "columnsStyle=\"" + columnsStyle + "\"";
            }

            return "";
        }

        /// <summary>
        /// Joins each child's "width" with semicolons and adds "dip" to values not ending in "%".
        /// For example, widths 30% and 100 become "30%;100dip".
        /// </summary>
        public string GetSDTableColumnsStyleAttributeFromColumnsNode(XmlNode columns)
        {
            string columnsStyle = "";
            foreach (XmlNode node in columns)
            {
                string widthValue = Global.AttributeValue(node, "width");
                columnsStyle += widthValue + (widthValue.EndsWith("%") ? "" : "dip") + (node == columns.LastChild ? "" : ";");
            }
            return GetSDTableColumnsStyleAttribute(columnsStyle);
        }

        /// <summary>
        /// Attributes set to "&lt;default&gt;" or left empty are left out. Each emitted attribute
        /// starts with a space, so the result can be appended directly.
        /// </summary>
        public string GetSDCellAttributes(XmlNode node)
        {
            string cellAttributes = "";
            if (Global.AttributeValue(node, "horizontalAlignment") != string.Empty && Global.AttributeValue(node, "horizontalAlignment") != "<default>")
            {
                cellAttributes += " hAlign=\"" + Global.AttributeValue(node, "horizontalAlignment") + "\"";
            }

            if (Global.AttributeValue(node, "verticalAlignment") != string.Empty && Global.AttributeValue(node, "verticalAlignment") != "<default>")
            {
                cellAttributes += " vAlign=\"" + Global.AttributeValue(node, "verticalAlignment") + "\"";
            }

            return cellAttributes;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The width of the widest column-dependant row in cells, at least 2 on Web and 1
        /// elsewhere.
        /// </summary>
        public int DependantColumns
        {
            get { return m_Columns; }
        }

        /// <summary>
        /// True when at least one child row is column-dependant; TabularDataColSpan switches
        /// between its two formulas on this.
        /// </summary>
        public bool HasColumnsDependant
        {
            get { return m_HasColumnsDependant; }
        }
        #endregion



    }
}
