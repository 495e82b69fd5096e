/*
 * Builds the default content of a synchronization pattern instance from a GeneXus transaction. The
 * public Generate checks that the base object is a Transaction, loads the settings for its model,
 * fills a new PXSynchronizationInstance and saves it into the pattern instance. The private
 * Generate depends on that Load, because it reads PXSynchronizationSettings.Current throughout.
 * Filling runs in stages: record description, plain attributes, subordinated entities, foreign
 * entities grouped per relation, the hierarchy and key groups derived from those foreign entities,
 * and finally one default iteration procedure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Helpers.Structure;
using Artech.Genexus.Common;
using SyriVia.Patterns.PXTools;
using Artech.Architecture.Common.Packages;
using Artech.Packages.Patterns;
using Artech.Genexus.Common.Parts;

namespace SyriVia.Patterns.PXSynchronization
{
	internal class PXSynchronizationInstanceGenerator : DefaultInstanceGenerator
	{
		#region Public Methods

		public override void Generate(Artech.Architecture.Common.Objects.KBObject baseObject, Artech.Packages.Patterns.Objects.PatternInstance instance)
		{
			// Any base object that is not a Transaction, null included, throws before any settings
			// are loaded.
			if (baseObject as Artech.Genexus.Common.Objects.Transaction == null)
			{
				throw new PatternException(Resources.Messages.ParentMustBeTransaction);
			}




			Transaction transaction = baseObject as Artech.Genexus.Common.Objects.Transaction;

			PXSynchronizationInstance PXSynchronizationInstance = new PXSynchronizationInstance(baseObject.Model);

			// The settings must be loaded before the private Generate runs, since it reads
			// PXSynchronizationSettings.Current for global tables and attribute suffixes.
			PXSynchronizationSettings.Load(baseObject.Model);

            this.Generate(transaction, PXSynchronizationInstance);

			// This method writes to the pattern instance only here, after filling has finished.
			PXSynchronizationInstance.SaveTo(instance);
		}

		public override bool GetDependencies(IList<KBObjectDescriptor> dependencies)
		{
			// Declares Transaction, Table and Attribute objects as dependencies, and always
			// returns true.
			dependencies.Add(PackageManager.Manager.GetKBObjectDescriptor(Artech.Genexus.Common.ObjClass.Transaction));
			dependencies.Add(PackageManager.Manager.GetKBObjectDescriptor(Artech.Genexus.Common.ObjClass.Table));
			dependencies.Add(PackageManager.Manager.GetKBObjectDescriptor(Artech.Genexus.Common.ObjClass.Attribute));

			return true;
		}

		#endregion

		#region Private Methods

		private void Generate(Transaction transaction, PXSynchronizationInstance instance)
		{
            // Collects the primary-key attributes of each configured global table. Any transaction
            // or parent key found in this list is routed to GlobalKeys instead of EntityKeys or
            // ParentKeys.
            BaseCollection<Artech.Genexus.Common.Objects.Attribute> globalAttributes = new BaseCollection<Artech.Genexus.Common.Objects.Attribute>();

            //Cargo la lista de atributos globales
            foreach (SettingsTableElement table in PXSynchronizationSettings.Current.GlobalTables)
            {

                foreach (Artech.Genexus.Common.Parts.TableAttribute tableAttribute in table.Name.TableStructure.PrimaryKey)
                {
                    Artech.Genexus.Common.Objects.Attribute attribute = (Artech.Genexus.Common.Objects.Attribute)tableAttribute;
                    globalAttributes.Add(attribute);
                }

            }

			// When the root level has a description attribute, its name becomes the record
			// description.
			TransactionAttribute descriptionAttribute = transaction.Structure.Root.DescriptionAttribute;

            if (descriptionAttribute != null)
            {
				RecordDescriptionElement recordDescription = new RecordDescriptionElement();
                recordDescription.Value = descriptionAttribute.Attribute.Name;
                instance.RecordDescription = recordDescription;
            }


            // Set by the first attribute whose name ends with the updated-date-time suffix. Once
            // set, no further date-time matches are made, and at the end it decides whether the
            // iteration procedure keeps its date range filter.
            bool foundedPrefixAttribute = false;

			foreach (TransactionAttribute attribute in transaction.Structure.Root.Attributes)
			{
                // A local attribute qualifies unless it is a formula or inferred; a non-local one
                // only has to be non-inferred. Primary-key attributes are then dropped, since they
                // are handled in the key groups.
                bool provideAttribute = false;

                if (attribute.IsLocal)
                {
                    if (!attribute.TableAttribute.IsFormula && !attribute.IsInferred)
					{
						provideAttribute = true;
                    }
                }
                else
                {
                    if (!attribute.IsInferred)
					{
						provideAttribute = true;
                    }
                }


                if (provideAttribute && transaction.Structure.Root.PrimaryKey.Contains(attribute))
				{
					provideAttribute = false;
				}

                if (provideAttribute)
				{
					bool isUpdateDateTime = false;
					bool isNodeId = false;

                    if (!foundedPrefixAttribute)
                    {
                        // A non-empty suffix is required, because EndsWith with an empty string is
                        // true for any name. The prefix is the name minus the suffix: suffix
                        // "UpdDT" on "CusUpdDT" has lengths 5 and 8, so Substring(0, 3) gives
                        // "Cus".
                        if (PXSynchronizationSettings.Current.Attributes.UpdatedDateTimeSuffix != string.Empty && attribute.Name.EndsWith(PXSynchronizationSettings.Current.Attributes.UpdatedDateTimeSuffix))
                        {
                            int nameLength = attribute.Name.Length;
                            int suffixLength = PXSynchronizationSettings.Current.Attributes.UpdatedDateTimeSuffix.Length;
                            int LengthPrefix = nameLength - suffixLength;

                            instance.AttributesPrefix = attribute.Name.Substring(0, LengthPrefix);
                            isUpdateDateTime = true;
                            foundedPrefixAttribute = true;
                        }
                    }

                    if (!isUpdateDateTime)
                    {
                        // A node-suffix attribute sets the prefix only if no date-time attribute
                        // has set it yet, but it is always kept off the attribute list.
                        if ((PXSynchronizationSettings.Current.Attributes.UpdatedNodeSuffix != string.Empty && attribute.Name.EndsWith(PXSynchronizationSettings.Current.Attributes.UpdatedNodeSuffix)))
                        {
                            if (!foundedPrefixAttribute)
                            {
                                int nameLength = attribute.Name.Length;
                                int suffixLength = PXSynchronizationSettings.Current.Attributes.UpdatedNodeSuffix.Length;
                                int LengthPrefix = nameLength - suffixLength;

                                instance.AttributesPrefix = attribute.Name.Substring(0, LengthPrefix);
                            }

                            isNodeId = true;
                        }
                    }


                    // Attributes matching either suffix are left out of Attributes. After the
                    // first date-time match, later names with that suffix are no longer tested as
                    // date-time and fall through to the node-suffix check.
                    if (!isUpdateDateTime && !isNodeId)
                    {
                        instance.Attributes.Add(new AttributeElement(attribute.Attribute));
                    }
				}
			}

            //Suboordinados
            foreach (Artech.Genexus.Common.TableRelation tableRelation in transaction.Structure.Root.AssociatedTable.SubordinatedTables)
            {
                // A related table already in SubordinatedEntities is skipped, so each table is
                // added at most once.
                bool provideSubordinated = false;

                foreach (EntityElement subordinated in instance.SubordinatedEntities)
                {
                    if (subordinated.Table == tableRelation.RelatedTable)
                    {
                        provideSubordinated = true;
                        break;
                    }
                }

                if (!provideSubordinated)
                {
                    bool provideEntity = true;

                    // The table counts as subordinated only if every transaction primary-key
                    // attribute appears in its primary key, either directly or as the supertype of
                    // one of its key attributes.
                    foreach (TransactionAttribute transactionAttribute in transaction.Structure.Root.PrimaryKey)
			        {
				        bool pkFound = false;
				       
				        foreach (TableAttribute tableAttribute in tableRelation.RelatedTable.TableStructure.PrimaryKey)
				        {
					        if (transactionAttribute.Attribute == tableAttribute.Attribute || transactionAttribute.Attribute == tableAttribute.Attribute.SuperType)
					        {
						        pkFound = true;
						        break;
					        }                    
                        }

				        if (!pkFound)
				        {
					        provideEntity = false;
					        break;
				        }
			        }

                    if (provideEntity == true)
                    {
                        EntityElement entity = new EntityElement();
                        entity.Table = tableRelation.RelatedTable;

                        instance.SubordinatedEntities.Add(entity);

                        // The entity's keys are the related table's primary-key attributes beyond
                        // the transaction's own. For example, transaction PK {OrderId} and table
                        // PK {OrderId, LineId} give the single key LineId.
                        foreach (TableAttribute tableAttribute in entity.Table.TableStructure.PrimaryKey)
                        {
                            bool pkFound = false;

                            foreach (TransactionAttribute transactionAttribute in transaction.Structure.Root.PrimaryKey)
                            {
                                if (tableAttribute.Attribute == transactionAttribute.Attribute || tableAttribute.Attribute.SuperType == transactionAttribute.Attribute)
                                {
                                    pkFound = true;
                                    break;
                                }
                            }

                            if (!pkFound)
                            {
                                entity.Keys.Add(new AttributeElement(tableAttribute.Attribute));
                            }
                        }
                    }

                }
                    
            }

            //Foraneos
			ArrayList foraneosKeys = new ArrayList();

            // foraneosKeys holds one three-item ArrayList per foreign entity: group relation,
            // related table, EntityElement. A foreign-key attribute joins an existing entity by
            // its group relation when it has one, and otherwise by its related table. This puts
            // the attributes sharing a relation together as keys of one entity.
            foreach (TransactionAttribute transactionAttribute in transaction.Structure.Root.ForeignKeyAttributes)
			{
                EntityElement entity = new EntityElement();
				bool entityFound = false;

				foreach (ArrayList obj in foraneosKeys)
				{
					if ((transactionAttribute.ForeignKeyTo.GroupRelation != null && transactionAttribute.ForeignKeyTo.GroupRelation == (Group)obj[0]) ||
						(transactionAttribute.ForeignKeyTo.GroupRelation == null && transactionAttribute.ForeignKeyTo.RelatedLevel.AssociatedTable == (Table)obj[1]))
					{
						entityFound = true;
						entity = (EntityElement)obj[2];
						break;
					}

                }

                // The first attribute of a new relation creates the entity and adds it to
                // ForeignEntities. It also stores group, table and entity in foraneosKeys in that
                // order, which the index casts above rely on.
                if (!entityFound)
                {
					entity = new EntityElement();
                    entity.Table = transactionAttribute.ForeignKeyTo.RelatedLevel.AssociatedTable;
                    instance.ForeignEntities.Add(entity);
					ArrayList obj = new ArrayList();
					obj.Add(transactionAttribute.ForeignKeyTo.GroupRelation);
					obj.Add(transactionAttribute.ForeignKeyTo.RelatedLevel.AssociatedTable);
					obj.Add(entity);
					foraneosKeys.Add(obj);
                }

                entity.Keys.Add(new AttributeElement(transactionAttribute.Attribute));

			}					

			//Hierarchy
			bool hierarchyAmbiguous = true;
			ArrayList superordinated = new ArrayList();
			hierarchyAmbiguous = false;



            // A foreign entity becomes a superordinate candidate when each of its keys, compared
            // by attribute name, is in the transaction's primary key.
            foreach (EntityElement entityForeign in instance.ForeignEntities)
            {
                bool hierarchyFound = true;

                foreach (AttributeElement attributeKey in entityForeign.Keys)
                {
                    bool isKeyFound = false;

                    foreach (TransactionAttribute transactionAttribute in transaction.Structure.Root.PrimaryKey)
                    {
                        if (transactionAttribute.Attribute.Name == attributeKey.Name.Name)
                        {
                            isKeyFound = true;
                            break;
                        }
                    }

                    if (!isKeyFound)
                    {
                        hierarchyFound = false;
                        break;
                    }

                }

                if (hierarchyFound)
                {
                    superordinated.Add(entityForeign);
                }


            }


            EntityElement parent = null;


            // Exactly one candidate becomes the parent and makes the hierarchy Subordinated; none
            // or several leave it Main. For example, PK {CountryId, CustomerId} with a single
            // foreign entity keyed on CountryId makes that entity the parent.
            if (superordinated.Count == 0 || superordinated.Count > 1)
            {
                hierarchyAmbiguous = true;
            }
            else
            {
                hierarchyAmbiguous = false;
                parent = (EntityElement)superordinated[0];
            }



            if (hierarchyAmbiguous)
            {
                instance.Hierarchy = "Main";
            }
            else
            {
                instance.Hierarchy = "Subordinated";
            }

			if (hierarchyAmbiguous)
			{
                // Main: each primary-key attribute becomes either a global key or an entity key.
                foreach (TransactionAttribute transactionAtribute in transaction.Structure.Root.PrimaryKey)
                {
                    if (!globalAttributes.Contains(transactionAtribute.Attribute))
                    {
                        instance.TableKeys.EntityKeys.Add(new AttributeElement(transactionAtribute.Attribute));
                    }
                    else
                    {
						instance.TableKeys.GlobalKeys.Add(new AttributeElement(transactionAtribute.Attribute));
                    }
                }
            }
			else
			{
                // Subordinated: the parent's keys are split into global keys and parent keys. The
                // parent is then removed from the foreign-entity list through its Parent, so it is
                // not also listed as a foreign entity.
                foreach (AttributeElement attributeElement in parent.Keys)
                {
                    if (!globalAttributes.Contains(attributeElement.Name))
                    {
                        instance.TableKeys.ParentKeys.Add(attributeElement);
                    }
                    else
                    {
						instance.TableKeys.GlobalKeys.Add(attributeElement);
                    }
                }

				parent.Parent.ForeignEntities.Remove(parent);

                // Primary-key attributes not already taken as parent or global keys become entity
                // keys. In the example above, CustomerId becomes an entity key, and CountryId a
                // parent key unless it belongs to a global table.
                foreach (TransactionAttribute transactionAtribute in transaction.Structure.Root.PrimaryKey)
                {
                    bool isKeyParent = true;

                    foreach (AttributeElement attributeElement in instance.TableKeys.ParentKeys)
                    {
                        if (attributeElement.Name == transactionAtribute.Attribute)
                        {
                            isKeyParent = false;
                            break;
                        }
                    }

                    foreach (AttributeElement attributeElement in instance.TableKeys.GlobalKeys)
                    {
                        if (attributeElement.Name == transactionAtribute.Attribute)
                        {
                            isKeyParent = false;
                            break;
                        }
                    }

                    if (isKeyParent)
                    {
                        instance.TableKeys.EntityKeys.Add(new AttributeElement(transactionAtribute.Attribute));
                    }
                }

            }

            // One default iteration procedure is always added, and its date range filter is turned
            // off when no updated-date-time attribute was found.
            IterationProcedureElement iterationProcedure = new IterationProcedureElement();
            instance.Export.IterationProcedures.Add(iterationProcedure);

            if (!foundedPrefixAttribute)
            {
                iterationProcedure.DateRangeFilter = false;
			}

        }

		#endregion

		#region Public Static Methods

		/// <summary>
		/// Replaces every "&lt;Object&gt;" placeholder in formatStr with obj, matching
		/// case-sensitively. For example, "Export&lt;Object&gt;" with "Customer" gives
		/// "ExportCustomer".
		/// </summary>
		public static string Format(string formatStr, string obj)
		{
			return formatStr.Replace("<Object>", obj);
		}

		#endregion

    }
}
