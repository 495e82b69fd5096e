/*
 * Builds an in-memory tree of a transaction's form from its structure levels, or from an XML form
 * description in one constructor, registering each placed attribute with the auditing levels as it
 * goes. TrnFormStructure creates the root TrnFormLevel and then runs Prepare, which removes
 * attributes that DefaultFormHelper marks as excluded and recurses into child levels. TrnFormLevel
 * has four constructors, chosen by their argument lists: structure only (child levels on the Web
 * platform only), form node, tab or bottom-attributes node, and grid node. Rows, columns, tabs,
 * rectangles, labels, variables and actions become members, and FormActions walks the tree to
 * collect action nodes.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Artech.Architecture.Common.Objects;
using Artech.Common.Framework;
using Artech.Common.Properties;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using SyriVia.Patterns.PXTools.Helper;
using System.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
	public class TrnFormStructure
	{

	#region ' Private properties '
		private Transaction m_Transaction;
		private XmlNode m_TransactionNode;
		private TrnFormLevel m_FirstLevel;
		private AuditoryLevels m_AuditLevels;
		/// <summary>
		/// Result of AuditData, computed once at construction.
		/// </summary>
		private bool m_AuditData;
	#endregion

	#region ' Constructor '
		public TrnFormStructure(Transaction transaction, XmlNode trnNode, Global.Platform platform)
		{
			m_Transaction = transaction;
			m_TransactionNode = trnNode;
			// Created before the first level, because the level constructors register attributes
			// in it while the tree is built.
			m_AuditLevels = new AuditoryLevels(transaction, trnNode);
			m_AuditData = AuditData(trnNode);
			m_FirstLevel = new TrnFormLevel(this, null, m_Transaction.Structure.Root, platform);
			// Prepare runs only after the whole tree is built, so exclusions can reach nested
			// levels.
			Prepare();
		}

		/// <summary>
		/// Form-driven variant: members follow the XML form's order, and only attributes named in
		/// the form are included.
		/// </summary>
		public TrnFormStructure(Transaction transaction, XmlNode trnNode, XmlNode form)
		{
			m_Transaction = transaction;
			m_TransactionNode = trnNode;
			m_AuditLevels = new AuditoryLevels(transaction, trnNode);
			m_AuditData = AuditData(trnNode);
			m_FirstLevel = new TrnFormLevel(this, null, m_Transaction.Structure.Root, form, trnNode);
			Prepare();
		}
	#endregion

	#region ' Public Properties '

		public Transaction Transaction
		{
			get { return m_Transaction; }
		}
		public XmlNode TransactionNode
		{
			get { return m_TransactionNode; }
		}
		public AuditoryLevels AuditoryLevels
		{
			get { return m_AuditLevels; }
		}
		public bool AuditoryData
		{
			get { return m_AuditData; }
		}
		public TrnFormLevel FirstLevel
		{
			get { return m_FirstLevel; }
		}

		/// <summary>
		/// A new list is built on each read, holding the XML nodes of the actions found while
		/// walking the tree.
		/// </summary>
		public ArrayList FormActions
		{
			get
			{
				ArrayList retVal = new ArrayList();
				LevelsFormActions(m_FirstLevel, retVal);
				return retVal;
			}
		}
	#endregion

	#region ' Private Methods '

		/// <summary>
		/// The transaction's auditData attribute decides: 'true' enables, '&lt;default&gt;' defers
		/// to the general configuration's AuditData setting, and any other value, including empty,
		/// disables. All comparisons ignore case.
		/// </summary>
		private bool AuditData(XmlNode trnNode)
		{
			bool enabled = GlobalConfigGeneral.Config.Audit("AuditData").ToLower() == "true";
			if ((Global.AttributeValue(trnNode, "auditData").ToLower() == "true" ||
				(Global.AttributeValue(trnNode, "auditData").ToLower() == "<default>" && enabled == true)))
			{
				return true;
			}
			return false;
		}

		private void Prepare()
		{
			m_FirstLevel.Prepare();
		}

		/// <summary>
		/// Walks depth-first and appends actions to formActions in member order: those directly in
		/// a level, those in a row, and those in nested levels, tabs, columns and rectangles.
		/// Actions are collected only one row deep, and labels, variables and attributes are
		/// skipped.
		/// </summary>
		private void LevelsFormActions(TrnFormLevel level, ArrayList formActions)
		{
			foreach (object member in level.Members)
			{
				if (member is TrnFormAction)
				{
					formActions.Add(((TrnFormAction)member).Node);
				}
                else if (member is TrnFormLevel)
                {
                    LevelsFormActions((TrnFormLevel)member, formActions);
                }
                else if (member is TrnFormTabs)
                {
                    // Each tab or column member is treated as a level and searched recursively.
                    foreach (object subMember in ((TrnFormTabs)member).Members)
                    {
                        LevelsFormActions((TrnFormLevel)subMember, formActions);
                    }
                }
                else if (member is TrnFormColumns)
                {
                    foreach (object subMember in ((TrnFormColumns)member).Members)
                    {
                        LevelsFormActions((TrnFormLevel)subMember, formActions);
                    }
                }
                else if (member is TrnFormRow)
                {
                    foreach (object subMember in ((TrnFormRow)member).Members)
                    {
                        if (subMember is TrnFormAction)
                        {
                            formActions.Add(((TrnFormAction)subMember).Node);
                        }
                    }
                }
                else if (member is TrnFormRectangle)
                {
                    // The rectangle's Members is passed as a level, so its contents are searched
                    // the same way.
                    LevelsFormActions(((TrnFormRectangle)member).Members, formActions);
                }
			}
		}
	#endregion       
	}

	/// <summary>
	/// One level of the form tree, whose members are attributes, variables, labels, actions, rows,
	/// tabs, columns, rectangles and nested levels; a grid level also holds its bottom attributes
	/// in SubMembers.
	/// </summary>
	public class TrnFormLevel
	{
		#region ' Private properties '

			private TrnFormLevel m_Parent;
			private TransactionLevel m_Level;
			private ArrayList m_Members;	//Spec: TrnFormAttribute, TrnFormRow, TrnFormVariable, TrnFormLevel (multigrid mode)
			private TrnFormLevel m_SubMembers;	//Attributes at the bottom of the grid in grid mode
			private string m_Type;	//Tabular/Grid
			private XmlNode m_TrnNode;
			/// <summary>
			/// True only for levels built from a grid node; child levels test it through
			/// ParentIsGridLevel.
			/// </summary>
			private bool m_IsGridLevel;
			/// <summary>
			/// Copied from the parent, so nested levels share the root level's form node.
			/// </summary>
			private XmlNode m_FormNode;
			private string m_Width = "";
			private string m_Height = "";
		#endregion

		#region ' Constructor '
			/// <summary>
			/// Structure-only constructor: adds one member per structure attribute, in structure
			/// order, and turns nested transaction levels into child levels only for the Web
			/// platform.
			/// </summary>
			internal TrnFormLevel(TrnFormStructure root, TrnFormLevel parent, TransactionLevel level, Global.Platform platform)
			{
				m_Parent = parent;
				m_Level = level;
				m_Members = new ArrayList();

				foreach (TransactionAttribute att in level.Attributes)
				{
					root.AuditoryLevels.AddAttribute(level, att);

					m_Members.Add(new TrnFormAttribute(this, att));
				}
				if (platform == Global.Platform.Web)
				{
					foreach (TransactionLevel subLevel in level.Levels)
					{
						m_Members.Add(new TrnFormLevel(root, this, subLevel, platform));
					}
				}
			}

			/// <summary>
			/// Form-driven constructor: only attributes, tabs and grid children of the form are
			/// read, and other top-level children are ignored. An attribute element that names no
			/// attribute of this structure level is skipped, and this name match is case-sensitive.
			/// </summary>
			internal TrnFormLevel(TrnFormStructure root, TrnFormLevel parent, TransactionLevel level, XmlNode form, XmlNode trnNode)
			{
				m_Parent = parent;
				m_Level = level;
				m_Members = new ArrayList();
				m_TrnNode = trnNode;
				m_FormNode = parent != null ? parent.FormNode : form;

				foreach (XmlNode formMember in form.ChildNodes)
				{
					if (formMember.Name == "attributes")
					{
						foreach (XmlNode attMember in formMember.ChildNodes)
						{
							if (attMember.Name == "attribute")
							{
								foreach (TransactionAttribute tAtt in level.Attributes)
								{
									if (tAtt.Name == Global.AttributeValue(attMember, "name"))
									{
										// On this path the form's XML node is registered rather
										// than the structure attribute.
										root.AuditoryLevels.AddAttribute(level, attMember);
										m_Members.Add(new TrnFormAttribute(this, tAtt, attMember));
										break;
									}
								}
							}
							else if (attMember.Name == "variable" || attMember.Name == "variableReference")
							{
								m_Members.Add(new TrnFormVariable(this, attMember));
							}
							else if (attMember.Name == "row")
							{
								m_Members.Add(new TrnFormRow(root, this, this, level, attMember));
							}
							else if (attMember.Name == "columns")
							{
								m_Members.Add(new TrnFormColumns(root, this, level, attMember, trnNode));
							}
							else if (attMember.Name == "label")
							{
								m_Members.Add(new TrnFormLabel(this, attMember));
							}
							else if (attMember.Name == "action" || attMember.Name == "actionReference")
							{
								m_Members.Add(new TrnFormAction(this, attMember));
							}
							else if (attMember.Name == "rectangle")
							{
								m_Members.Add(new TrnFormRectangle(root, this, level, attMember, trnNode));
							}
							else if (attMember.Name == "grid")
							{
								//We have to search the sublevel following the (columnAttributes)
								ArrayList notFound = new ArrayList();
								// The grid's sub-level is found by its column attributes, not by
								// name, and notFound receives one missing attribute name for each
								// rejected sub-level so the error can list them.
								TransactionLevel subLevel = ReturnTransactionSubLevel(attMember, level, notFound);
								if (subLevel != null)
								{
									// The two trailing 1s only select the grid constructor; their
									// values are never read.
									m_Members.Add(new TrnFormLevel(root, this, subLevel, attMember, trnNode, 1, 1));
								}
								else
								{
									string attNames = "";
									foreach (string attName in notFound)
									{
										attNames += (attNames == string.Empty ? "" : ",") + attName;
									}
									// A grid whose columns match no sub-level stops pattern
									// application and reports the names that failed to match.
									throw new PatternApplicationException("Transaction Grid Form contains attributes that not match with any of structure subLevels. Possible problems on: " + attNames);
								}
							}
						}
					}
					else if (formMember.Name == "tabs")
					{
						m_Members.Add(new TrnFormTabs(root, this, level, formMember, trnNode));
					}
					else if (formMember.Name == "grid")
					{
						//We have to search the sublevel following the (columnAttributes)
						ArrayList notFound = new ArrayList();
						TransactionLevel subLevel = ReturnTransactionSubLevel(formMember, level, notFound);
						if (subLevel != null)
						{
							m_Members.Add(new TrnFormLevel(root, this, subLevel, formMember, trnNode, 1, 1));
						}
						else
						{
							string attNames = "";
							foreach (string attName in notFound)
							{
								attNames += (attNames == string.Empty ? "" : ",") + attName;
							}
							throw new PatternApplicationException("Transaction Grid Form contains attributes that not match with any of structure subLevels. Possible problems on: " + attNames);
						}
					}
				}
			}

			/// <summary>
			/// Tab or bottom-attributes constructor: type defaults to 'Tabular' when missing, rows
			/// are read only for the Tabular type, and attribute names match ignoring case.
			/// dummyTabId is never read and only selects this overload.
			/// </summary>
			internal TrnFormLevel(TrnFormStructure root, TrnFormLevel parent, TransactionLevel level, XmlNode tab, XmlNode trnNode, int dummyTabId)
			{
				m_Parent = parent;
				m_Level = level;
				m_Members = new ArrayList();
				m_Type = Global.AttributeValue(tab, "type") != string.Empty ? Global.AttributeValue(tab, "type") : "Tabular";
				m_Width = Global.AttributeValue(tab, "width");
				m_Height = Global.AttributeValue(tab, "height");
				m_TrnNode = trnNode;
				// Null when built without a parent.
				m_FormNode = parent != null ? parent.FormNode : null;
				foreach (XmlNode tMember in tab.ChildNodes)
				{
					if (tMember.Name == "attribute")
					{
						foreach (TransactionAttribute att in level.Attributes)
						{
							if (att.Name.ToLower() == Global.AttributeValue(tMember, "name").ToLower())
							{
								root.AuditoryLevels.AddAttribute(level, tMember);
								m_Members.Add(new TrnFormAttribute(this, att, tMember));
								break;
							}
						}
					}
					else if (tMember.Name == "row" && m_Type == "Tabular")
					{
						m_Members.Add(new TrnFormRow(root, this, this, level, tMember));
					}
					else if (tMember.Name == "variable" || tMember.Name == "variableReference")
					{
						m_Members.Add(new TrnFormVariable(this, tMember));
					}
					else if (tMember.Name == "columns")
					{
						m_Members.Add(new TrnFormColumns(root, this, level, tMember, trnNode));
					}
					else if (tMember.Name == "label")
					{
						m_Members.Add(new TrnFormLabel(this, tMember));
					}
					else if (tMember.Name == "action" || tMember.Name == "actionReference")
					{
						m_Members.Add(new TrnFormAction(this, tMember));
					}
					else if (tMember.Name == "rectangle")
					{
						m_Members.Add(new TrnFormRectangle(root, this, level, tMember, trnNode));
					}
					else if (tMember.Name == "grid")
					{
						//We have to search the sublevel following the (columnAttributes)
						ArrayList notFound = new ArrayList();
						TransactionLevel subLevel = ReturnTransactionSubLevel(tMember, level, notFound);
						if (subLevel != null)
						{
							m_Members.Add(new TrnFormLevel(root, this, subLevel, tMember, trnNode, 1, 1));
						}
						else
						{
							string attNames = "";
							foreach (string attName in notFound)
							{
								attNames += (attNames == string.Empty ? "" : ",") + attName;
							}
							throw new PatternApplicationException("Transaction Grid Form contains attributes that not match with any of structure subLevels. Possible problems on: " + attNames);
						}
					}
				}
			}

			/// <summary>
			/// Grid constructor: only attribute and variable children of columnAttributes become
			/// members, so the grid node must have a columnAttributes child. The two int parameters
			/// only select this overload.
			/// </summary>
			internal TrnFormLevel(TrnFormStructure root, TrnFormLevel parent, TransactionLevel level, XmlNode grid, XmlNode trnNode, int dummyGridId, int dummyGridId2)
			{
				m_Parent = parent;
				m_Level = level;
				m_Members = new ArrayList();
				m_Type = "Grid";
				m_Width = Global.AttributeValue(grid, "width");
				m_Height = Global.AttributeValue(grid, "height");
				m_TrnNode = trnNode;
				m_IsGridLevel = true;
				m_FormNode = parent != null ? parent.FormNode : null;
				foreach(XmlNode member in grid.SelectSingleNode("columnAttributes").ChildNodes)
				{
					if (member.Name == "attribute")
					{
						foreach (TransactionAttribute att in level.Attributes)
						{
							if (att.Name.ToLower() == Global.AttributeValue(member, "name").ToLower())
							{
								root.AuditoryLevels.AddAttribute(level, member);
								m_Members.Add(new TrnFormAttribute(this, att, member));
								break;
							}
						}
					}
					else if (member.Name == "variable")
					{
						m_Members.Add(new TrnFormVariable(this, member));
					}
				}
				if (grid.SelectSingleNode("bottomAttributes") != null)
				{
					// Bottom attributes belong to the structure level that owns the grid, so they
					// are built with the tab constructor against level.Parent and kept apart from
					// the column members.
					m_SubMembers = new TrnFormLevel(root, this, level.Parent, grid.SelectSingleNode("bottomAttributes"), trnNode, 1); 
				}
			}
		#endregion

		#region ' Public Properties '

			public TransactionLevel Level
			{
				get { return m_Level; }
			}
			public ArrayList Members
			{
				get { return m_Members; }
			}

			public XmlNode TrnNode
			{
				get { return m_TrnNode; }
			}
			public XmlNode FormNode
			{
				get { return m_FormNode; }
			}
			/// <summary>
			/// Keeps only this level's direct attribute members; attributes inside rows, columns or
			/// nested levels are left out. A new list is built on each read.
			/// </summary>
			public ArrayList Attributes
			{
				get
				{
					ArrayList retVal = new ArrayList();
					foreach(object member in Members)
					{
						if (member is TrnFormAttribute)
						{
							retVal.Add(member);
						}
					}
					return retVal;
				}
			}
			public string Type
			{
				get { return m_Type; }
			}
			public string Width
			{
				get { return m_Width; }
			}
			public string Height
			{
				get { return m_Height; }
			}
			public TrnFormLevel SubMembers
			{
				get { return m_SubMembers; }
			}
			public bool IsGridLevel
			{
				get { return m_IsGridLevel; }
			}
		#endregion

		#region ' Public Methods '
			/// <summary>
			/// Only direct members are examined.
			/// </summary>
			public bool HasTabs()
			{
				foreach (object member in m_Members)
				{
					if (member is TrnFormTabs)
					{
						return true;
					}
				}
				return false;
			}
			public bool ParentIsGridLevel()
			{
				return (m_Parent != null && m_Parent.IsGridLevel);
			}
			/// <summary>
			/// True when a direct member is a level, or when a columns or rectangle member reports
			/// sub-levels of its own.
			/// </summary>
			public bool HasSubLevels()
			{
				foreach (object member in m_Members)
				{
					if (member is TrnFormLevel)
					{
						return true;
					}
					else if (member is TrnFormColumns)
					{
						TrnFormColumns columns = (TrnFormColumns)member;

						if (columns.HasSubLevels())
						{
							return true;
						}
					}
					else if (member is TrnFormRectangle)
					{
						TrnFormRectangle rectangle = (TrnFormRectangle)member;

						if (rectangle.HasSubLevels())
						{
							return true;
						}
					}
				}
				return false;
			}
		#endregion

		#region ' Internal Methods '

			/// <summary>
			/// Excluded attribute ids come from DefaultFormHelper for this structure level, and the
			/// redundant map is not used here. Each id removes at most one direct attribute member,
			/// then direct child levels are prepared recursively. Levels inside tabs, columns or
			/// rectangles are not visited from here.
			/// </summary>
			internal void Prepare()
			{
				IDictionary<TransactionAttribute, Artech.Genexus.Common.Objects.Attribute> redundant;
				IList<int> excluded = DefaultFormHelper.CalculateExcluded(m_Level, out redundant);

				foreach (int attId in excluded)
				{
					RemoveAttribute(attId);
				}

				for (int i = 0; i >= 0 && i < Members.Count; i++)
				{
					if (Members[i] is TrnFormLevel)
					{
						((TrnFormLevel)Members[i]).Prepare();
					}
				}
			}
			
		#endregion

		#region ' Private Methods '
			/// <summary>
			/// Removes only the first direct member whose attribute id matches, and returns whether
			/// one was removed.
			/// </summary>
			private bool RemoveAttribute(int attId)
			{
				for(int i=0;i<Members.Count;i++)
				{
					if (Members[i] is TrnFormAttribute)
					{
						if (((TrnFormAttribute)Members[i]).Attribute.Id == attId)
						{
							Members.RemoveAt(i);
							return true;
						}
					}
				}
				return false;
			}

			/// <summary>
			/// Returns the first sub-level, in structure order, that contains every column
			/// attribute of the grid, matching node names to attribute names ignoring case.
			/// Example: columns A and B, where sub-level 1 has only A and sub-level 2 has both; B
			/// is added to attsNotFound and sub-level 2 is returned. A grid with no column
			/// attributes matches the first sub-level, and the result is null when nothing matches.
			/// </summary>
			private TransactionLevel ReturnTransactionSubLevel(XmlNode gridNode, TransactionLevel level, ArrayList attsNotFound)
			{
				foreach(TransactionLevel subLevel in level.Levels)
				{
					bool isProperLevel = true;
					foreach(XmlNode attMember in gridNode.SelectNodes("columnAttributes/attribute"))
					{
						bool existsAttInLevel = false;
						foreach (TransactionAttribute att in subLevel.Attributes)
						{
							if (att.Name.ToLower() == attMember.NodeName().ToLower())
							{
								existsAttInLevel = true;
								break;
							}
						}
						if (!existsAttInLevel)
						{
							attsNotFound.Add(attMember.NodeName());
							isProperLevel = false;
							break;
						}
					}
					if (isProperLevel)
					{
						return subLevel;
					}
				}
				return null;
			}

		#endregion
	}

	/// <summary>
	/// A row of form items; its members are linked to the enclosing form level, not to the row
	/// itself.
	/// </summary>
	public class TrnFormRow
	{
		#region ' Private properties '
			private object m_Parent;
			private TransactionLevel m_Level;
			private ArrayList m_Members;	//Spec: TrnFormAttribute, TrnFormVariable
			private string m_Description;
			private XmlNode m_Node;
			#endregion

			#region ' Constructors '
			internal TrnFormRow(TrnFormStructure root, object parent, TrnFormLevel formLevel, TransactionLevel structureLevel, XmlNode row)
			{
				m_Parent = parent;
				m_Level = structureLevel;
				m_Members = new ArrayList();
				m_Description = Global.NodeDescription(row);
				m_Node = row;
				// Attribute names match ignoring case, and children with other element names are
				// ignored.
				foreach (XmlNode attMember in row.ChildNodes)
				{
					if (attMember.Name == "attribute")
					{
						foreach (TransactionAttribute att in structureLevel.Attributes)
						{
							if (att.Name.ToLower() == Global.AttributeValue(attMember, "name").ToLower())
							{
								root.AuditoryLevels.AddAttribute(structureLevel, attMember);
								m_Members.Add(new TrnFormAttribute(formLevel, att, attMember));
								break;
							}
						}
					}
					else if (attMember.Name == "variable" || attMember.Name == "variableReference")
					{
						m_Members.Add(new TrnFormVariable(formLevel, attMember));
					}
					else if (attMember.Name == "label")
					{
						m_Members.Add(new TrnFormLabel(formLevel, attMember));
					}
					else if (attMember.Name == "action" || attMember.Name == "actionReference")
					{
						m_Members.Add(new TrnFormAction(formLevel, attMember));
					}
				}
			}
		#endregion

		#region ' Public Properties '

			public string Description
			{
				get { return m_Description; }
			}

			public ArrayList Members
			{
				get { return m_Members; }
			}

			public XmlNode Node
			{
				get { return m_Node; }
			}
		#endregion       
	}
}
