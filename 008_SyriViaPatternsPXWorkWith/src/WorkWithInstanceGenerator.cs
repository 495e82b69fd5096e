/*
 * Builds a PXWorkWith pattern instance from a GeneXus transaction. The main level gets a selection
 * grid, a view and a prompt, related transactions become extra levels, and view sections can carry
 * generated grids, actions and event code for OAV definition transactions. The public Generate
 * loads the model's PXWorkWith settings into the static GlobalWorkWithConfig first, because nearly
 * every helper reads names, prefixes and templates from that shared configuration. Control runs
 * from the private Generate through AddFirstLevel and AddSuborLevels into AddView and AddSections,
 * which choose between tabular, grid and OAV section builders. The finished PXWorkWithInstance is
 * copied into the framework's PatternInstance only at the end.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Framework;
using Artech.Architecture.Common.Packages;
using Artech.Architecture.Common.Descriptors;
using Artech.Common.Collections;
using Artech.Architecture.BL.Framework.Services;
using Artech.Architecture.Common.Services;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.UI.Framework.Services;
using Artech.Packages.Patterns.Custom;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Parts.Structure;
using Artech.Udm.Framework;
using Artech.Packages.Patterns.Objects;
using SyriVia.Patterns.PXWorkWith.Helpers;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Common.Properties;
using Artech.Common.Helpers.Structure;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Generator that the pattern framework drives through Generate and GetDependencies. Every
    /// other member is a helper that appends elements to the PXWorkWithInstance tree being built,
    /// and most read from the static GlobalWorkWithConfig, so none of them should be called before
    /// Generate has loaded the settings.
    /// </summary>
    internal class WorkWithInstanceGenerator : DefaultInstanceGenerator
    {

        /// <summary>
        /// Performs the instance generation
        /// </summary>
        /// <param name="baseObject">The object we want to generate the pattern instance from</param>
        /// <param name="instance">The newly created Pattern Instance we need to generate</param>
        public override void Generate(KBObject baseObject, PatternInstance instance)
        {
            // Only Transaction objects produce output. For any other base object the method
            // returns without touching the framework instance.
            if (baseObject as Transaction != null)
            {
                Transaction baseTransaction = (Transaction)baseObject;

                // The tree is built in a separate PXWorkWithInstance bound to the transaction's
                // model. It reaches the framework instance through SaveTo only after the whole
                // build has finished.
                PXWorkWithInstance newInstance = new PXWorkWithInstance(baseTransaction.Model);



                PXWorkWithSettings mySettings = PXWorkWithSettings.Get(baseTransaction.Model);

                // Fills the static GlobalWorkWithConfig from the model's settings. The private
                // Generate and its helpers read ModesTarget, AutoLinkAttributes, OAV names,
                // prefixes and system attribute names from it, so this call must come before the
                // build.
                GlobalWorkWithConfig.FromXml(mySettings.ToXmlDocument());

                Generate(baseTransaction, newInstance);

                newInstance.SaveTo(instance);
            }
        }

        /// <summary>
        /// Gets the dependencies of this pattern instance generator
        /// </summary>
        /// <param name="dependencies">The kb object descriptors this generator depends on</param>
        /// <returns>True if the list of dependencies is complete up to this point</returns>
        public override bool GetDependencies(IList<KBObjectDescriptor> dependencies)
        {
            // Declares that generated instances depend on transactions, tables and attributes. Per
            // the method's own doc comment, returning true reports that this list is complete.
            dependencies.Add(PackageManager.Manager.GetKBObjectDescriptor(ObjClass.Transaction));
            dependencies.Add(PackageManager.Manager.GetKBObjectDescriptor(ObjClass.Table));
            dependencies.Add(PackageManager.Manager.GetKBObjectDescriptor(ObjClass.Attribute));

            return true;
        }






        private void Generate(Transaction transaction, PXWorkWithInstance instance)
        {
            instance.UpdateTransaction = "Apply WW Style";
            instance.Transaction = new TransactionElement(transaction);

            instance.SmartDeviceName = transaction.Name;
            // The smart device description is the WorkWithTitle label with each <Object> replaced
            // by the transaction description, pluralized through GetDescription when it is not
            // already plural.
            instance.SmartDeviceDescription = GetDescription(instance.Settings.Labels.WorkWithTitle, transaction.Description);

            // ModesTarget is read from the template twice. New or Modal makes the transaction
            // element open as a popup, and any other value leaves the element's default type in
            // place.
            if (GlobalWorkWithConfig.Config.Template("ModesTarget") == "New" || GlobalWorkWithConfig.Config.Template("ModesTarget") == "Modal")
            {
                instance.Transaction.Type = "Popup";
            }

            // Parameters for adding a second level
            AddParameters(instance.Transaction.Parameters.Parameters, true, new List<TransactionAttribute>(transaction.Structure.Root.PrimaryKey), null);

            // Gives the top-level transaction element a single Web layout, replacing any layouts
            // it already had.
            AddTransactionLayouts((instance.Transaction));

            // Generate the General Node which has the <SomeTransaction> nodes as sections
            AddFirstLevel(transaction, instance, new List<TransactionAttribute>());
            // Runs after AddFirstLevel, so the main level is always the first level added to the
            // instance and the related transactions follow it in the order they are found.
            AddSuborLevels(transaction, instance, new List<TransactionAttribute>());

        }

        /// <summary>
        /// Pluralizer decides whether the description is already plural, and only a singular
        /// description is passed through ToPlural. The result is then substituted for
        /// &lt;Object&gt; in the given format label.
        /// </summary>
        private string GetDescription(string formatDescription, string description)
        {
            // Don´t modify if it already is the plural.
            string lowercase = Pluralizer.IsNounPlural(description) ? description : Pluralizer.ToPlural(description);
            return FormatString(formatDescription, lowercase);
        }

        /// <summary>
        /// Replaces the transaction element's layouts with a fresh collection holding exactly one
        /// Web layout.
        /// </summary>
        private void AddTransactionLayouts(TransactionElement transaction)
        {
            transaction.Layouts = new TransactionLayoutsElement();
            TransactionLayoutElement Layout = transaction.Layouts.AddTransactionLayout();
            Layout.Platform = "Web";
        }

        /// <summary>
        /// Add Sub-Transactions selections 
        /// </summary>
        private void AddSuborLevels(Transaction trn, PXWorkWithInstance instance, IList<TransactionAttribute> fixedAttris)
        {
            // Gathers the tables of the root's direct child levels. A child level mapped to the
            // root's own table is skipped, so only genuinely separate tables are searched for
            // related transactions.
            List<Table> tblLevels = new List<Table>();
            foreach (TransactionLevel trnLevel in trn.Structure.Root.Levels)
            {
                if (trnLevel.AssociatedTable != trn.Structure.Root.AssociatedTable)
                {
                    tblLevels.Add(trnLevel.AssociatedTable);
                }
            }

            // A transaction can be reached through several child tables. trnAdded keeps it from
            // producing more than one level.
            List<Transaction> trnAdded = new List<Transaction>();
            foreach (Table tbl in tblLevels)
            {
                foreach (Transaction trnAssoc in tbl.AssociatedTransactions)
                {
                    // A related transaction gets its own level only if its root table has
                    // subordinated tables, it is not the transaction being generated, and it has
                    // not been added already.
                    if (trnAssoc.Structure.Root.AssociatedTable.SubordinatedTables.Count > 0 && trnAssoc != trn && trnAdded.Contains(trnAssoc) == false)
                    {
                        AddASuborLevel(trnAssoc, instance, trn.Structure.Root.PrimaryKey);
                        trnAdded.Add(trnAssoc);
                    }
                }
            }
        }

        /// <summary>
        /// A secondary level is marked GenerateWeb and gets only a description attribute and a
        /// view. Unlike AddFirstLevel, it gets no selection grid and no prompt.
        /// </summary>
        private void AddASuborLevel(Transaction trn, PXWorkWithInstance instance, IList<TransactionAttribute> fixedAttris)
        {
            LevelElement lvlElement = instance.AddLevel();
            lvlElement.Name = trn.Name;
            lvlElement.GenerateWeb = true;
            AddDescriptionAttribute(lvlElement, trn.Structure.Root.DescriptionAttribute);
            AddView(trn, lvlElement, true, trn.Structure.Root.PrimaryKey, trn.Structure.Root, trn.Name, trn.Description, true, fixedAttris);
        }


        /// <summary>
        /// The main level receives, in this order, its description attribute, a selection grid, a
        /// view and a prompt, all based on the transaction's root level.
        /// </summary>
        private void AddFirstLevel(Transaction trn, PXWorkWithInstance instance, IList<TransactionAttribute> fixedAttris)
        {
            LevelElement lvlElement = instance.AddLevel();
            lvlElement.Name = trn.Name;
            AddDescriptionAttribute(lvlElement, trn.Structure.Root.DescriptionAttribute);
            AddSelection(trn, lvlElement);
            AddView(trn, lvlElement, true, trn.Structure.Root.PrimaryKey, trn.Structure.Root, trn.Name, trn.Description, true, fixedAttris);
            AddPrompt(trn, lvlElement);
        }

        /// <summary>
        /// When the transaction root has no description attribute, the level's DescriptionAttribute
        /// is left unset. Otherwise it gets the attribute's name and contextual title.
        /// </summary>
        private void AddDescriptionAttribute(LevelElement levelElement, TransactionAttribute da)
        {
            if (da != null)
            {
                DescriptionAttributeElement daEl = new DescriptionAttributeElement();

                daEl.Name = da.Attribute.Name;
                daEl.Description = da.Attribute.ContextualTitleProperty;

                levelElement.DescriptionAttribute = daEl;
            }
        }

        /// <summary>
        /// Builds a prompt for picking a row of the transaction. It uses a "Prompt &lt;Object&gt;"
        /// description with the pluralized transaction description, a Web layout listing the key
        /// and the description attribute, and a default order and filter on the description
        /// attribute.
        /// </summary>
        private void AddPrompt(Transaction trn, LevelElement levelElement)
        {
            PromptElement promptElement = new PromptElement();
            promptElement.Description = GetDescription("Prompt <Object>", trn.Description);
            promptElement.MasterPage = "<default>";

            InOutParameterElement inOutParameter;

            LayoutElement layoutElement = new LayoutElement();
            layoutElement.Platform = "Web";
            layoutElement.Page = "<default>";
            Artech.Genexus.Common.Objects.Attribute att;

            // Every primary key attribute becomes an Out parameter of the prompt and a column of
            // its layout, so the prompt hands back the complete key.
            foreach (TransactionAttribute da in trn.Structure.Root.PrimaryKey)
            {
                att = (Artech.Genexus.Common.Objects.Attribute)da;

                inOutParameter = new InOutParameterElement();
                inOutParameter.Name = att.Name;
                inOutParameter.Type = "Out";
                promptElement.InOutParameters.InOutParameters.Add(inOutParameter);
                layoutElement.Attributes.AddAttribute(att);
            }
            if (trn.Structure.Root.DescriptionAttribute != null)
            {
                // The description attribute can itself be one of the key attributes. This check
                // keeps it from appearing twice in the prompt layout.
                if (!(layoutElement.Attributes.FindAttribute(trn.Structure.Root.DescriptionAttribute) != null))
                {
                    layoutElement.Attributes.AddAttribute(trn.Structure.Root.DescriptionAttribute);
                }
            }
            promptElement.Layouts.Layouts.Add(layoutElement);

            // Orders and filter are added after the layout is attached to the prompt.
            // AddPromptFilter also writes the filter fields onto this same layout element.
            AddPromptOrders(promptElement, trn.Structure.Root.DescriptionAttribute);
            AddPromptFilter(promptElement, layoutElement, trn);
            levelElement.Prompts.Add(promptElement);
        }

        /// <summary>
        /// Builds the level's selection grid. Its title is the pluralized WorkWithTitle label, it
        /// has a Web layout with every root attribute as a column, a default order and filter on
        /// the description attribute, and an empty modes node.
        /// </summary>
        private void AddSelection(Transaction trn, LevelElement levelElement)
        {
            levelElement.Selection = new SelectionElement();
            levelElement.Selection.Description = GetDescription(levelElement.Instance.Settings.Labels.WorkWithTitle, trn.Description);
            levelElement.Selection.MasterPage = "<default>";

            LayoutElement layoutElement = new LayoutElement();
            layoutElement.Platform = "Web";
            layoutElement.Page = "<default>";
            levelElement.Selection.Layouts.Layouts.Add(layoutElement);

            // Every root attribute becomes a column with its column title. An attribute whose
            // dependence, as computed by DefaultFormHelper, is also in the root level is added
            // hidden.
            AddTransactionAttributes(layoutElement.Attributes, trn.Structure.Root, trn.Structure.Root.Attributes, Artech.Genexus.Common.Parts.AttributeTitle.Column);

            AddGridOrders(levelElement.Selection, trn, trn.Structure.Root);
            AddGridFilter(levelElement.Selection, layoutElement, trn, trn.Structure.Root);

            // An empty ModesElement is assigned so the selection always has a modes node, even
            // though this generator configures no mode on it.
            levelElement.Selection.Modes = new ModesElement();
        }

        /// <summary>
        /// Orders is always replaced here, so a level without a usable description attribute ends
        /// up with an empty order list rather than keeping an old one.
        /// </summary>
        private void AddGridOrders(UGridElement gridObject, Transaction trn, Artech.Genexus.Common.Parts.TransactionLevel level)
        {
            gridObject.Orders = new OrdersElement();
            TransactionAttribute descAtt = level.DescriptionAttribute;
            // Only a description attribute that is neither BLOB nor BINARY, and neither a
            // collection item nor a collection attribute, becomes the default grid order.
            if ((descAtt != null) &&
                (descAtt.Attribute.Type != Artech.Genexus.Common.eDBType.BLOB) &&
                (descAtt.Attribute.Type != Artech.Genexus.Common.eDBType.BINARY) &&
                (descAtt.Attribute.Class != Artech.Genexus.Common.AttributeClass.CollectionItem) &&
                (descAtt.Attribute.Class != Artech.Genexus.Common.AttributeClass.CollectionAttribute)
                )
            {
                AddOrder(gridObject.Orders, descAtt.Attribute);
            }
        }

        /// <summary>
        /// Uses the same test as AddGridOrders, but the Orders element is created only when the
        /// description attribute qualifies. Otherwise the prompt's Orders is left exactly as it
        /// was.
        /// </summary>
        private void AddPromptOrders(PromptElement Prompt, TransactionAttribute descAtt)
        {
            if ((descAtt != null) &&
                (descAtt.Attribute.Type != Artech.Genexus.Common.eDBType.BLOB) &&
                (descAtt.Attribute.Type != Artech.Genexus.Common.eDBType.BINARY) &&
                (descAtt.Attribute.Class != Artech.Genexus.Common.AttributeClass.CollectionItem) &&
                (descAtt.Attribute.Class != Artech.Genexus.Common.AttributeClass.CollectionAttribute)
                )
            {
                Prompt.Orders = new OrdersElement();
                AddOrder(Prompt.Orders, descAtt.Attribute);
            }
        }

        /// <summary>
        /// Creates one order named after the attribute, holding that attribute as its single
        /// ascending key, and appends it to the list.
        /// </summary>
        private void AddOrder(OrdersElement orders, Artech.Genexus.Common.Objects.Attribute attribute)
        {
            OrderElement orderNode = new OrderElement();
            orderNode.Name = attribute.Name;
            AddOrderAttribute(orderNode, attribute);
            orders.Orders.Add(orderNode);
        }

        /// <summary>
        /// Creates an order that has only a name and no attributes, appends it, and returns it so a
        /// caller can add order attributes afterwards.
        /// </summary>
        private OrderElement AddOrder(OrdersElement orders, string name)
        {
            OrderElement orderNode = new OrderElement();
            orderNode.Name = name;
            orders.Orders.Add(orderNode);
            return orderNode;
        }

        /// <summary>
        /// order.AddOrderAttribute creates the attribute node and attaches it to the order. The
        /// returned node is then filled with the attribute, its contextual title and ascending
        /// direction.
        /// </summary>
        private void AddOrderAttribute(OrderElement order, Artech.Genexus.Common.Objects.Attribute attribute)
        {
            OrderAttributeElement orderAttributeNode = order.AddOrderAttribute();
            orderAttributeNode.Name = attribute;
            orderAttributeNode.Description = attribute.ContextualTitleProperty;
            orderAttributeNode.Ascending = true;
        }

        /// <summary>
        /// Builds both halves of a grid filter: filter fields on the layout and matching conditions
        /// on the grid. Both come from the level's description attribute, so a level without one
        /// gets both elements present but empty.
        /// </summary>
        private void AddGridFilter(UGridElement gridElement, LayoutElement layout, Transaction trn, Artech.Genexus.Common.Parts.TransactionLevel level)
        {
            layout.Filter = new FilterLayoutElement();
            AddGridFilterAttributes(layout.Filter, trn, level);

            gridElement.Filter = new FilterElement();
            AddGridFilterConditions(gridElement.Filter, trn, level);
        }

        /// <summary>
        /// Same as AddGridFilter, but for the prompt, and it always uses the transaction's root
        /// level.
        /// </summary>
        private void AddPromptFilter(PromptElement Prompt, LayoutElement layout, Transaction trn)
        {
            layout.Filter = new FilterLayoutElement();
            AddGridFilterAttributes(layout.Filter, trn, trn.Structure.Root);

            Prompt.Filter = new FilterElement();
            AddGridFilterConditions(Prompt.Filter, trn, trn.Structure.Root);
        }

        /// <summary>
        /// Guards AddFilterAttribute, which reads level.DescriptionAttribute without checking it
        /// for null.
        /// </summary>
        private void AddGridFilterAttributes(FilterLayoutElement filterLayoutElement, Transaction trn, Artech.Genexus.Common.Parts.TransactionLevel level)
        {
            if (level.DescriptionAttribute != null)
            {
                AddFilterAttribute(level, filterLayoutElement, trn.Model);
            }
        }

        /// <summary>
        /// Adds the description attribute as a filter field placed to the left of its label with an
        /// empty default. Because domain stays null, the ternary below always looks the attribute
        /// up by name in the model to read its ControlType.
        /// </summary>
        private void AddFilterAttribute(Artech.Genexus.Common.Parts.TransactionLevel level, FilterLayoutElement filterLayoutElement, Artech.Architecture.Common.Objects.KBModel model)
        {
            Domain domain = null;
            string attName = level.DescriptionAttribute.Attribute.Name;
            FilterAttributeElement filterAttElement = filterLayoutElement.Attributes.AddFilterAttribute(level.DescriptionAttribute.Attribute);
            filterAttElement.Description = level.DescriptionAttribute.Attribute.Description;
            filterAttElement.Domain = domain;
            filterAttElement.Default = string.Empty;
            filterAttElement.DescriptionPosition = "Left";

            //Set defaults for more than a choice attributes
            PropertiesObject att = (domain != null ? (PropertiesObject)domain : Artech.Genexus.Common.Objects.Attribute.Get(model, attName));
            // A ControlType property of 0 sets AllValue on the filter field. If no attribute with
            // that name is found in the model, the flag is left unset.
            if (att != null && att.GetPropertyValue<int>("ControlType") == 0)
            {
                filterAttElement.AllValue = true;
            }
        }

        /// <summary>
        /// Appends the element to the collection before filling it and uses the attribute's Title.
        /// ControlType is read from the attribute object itself instead of through a lookup by
        /// name. The OAV class filter uses this overload and receives the element back to attach a
        /// dynamic combo.
        /// </summary>
        protected FilterAttributeElement AddFilterAttribute(FilterAttributesElement filterAttributesNode, Artech.Genexus.Common.Parts.TransactionAttribute att)
        {
            FilterAttributeElement filterAttElement = new FilterAttributeElement();
            filterAttributesNode.Add(filterAttElement);
            filterAttElement.Name = att.Attribute;
            filterAttElement.Description = att.Attribute.Title;
            PropertiesObject attPropObj = (att.Attribute as PropertiesObject);
            if (attPropObj != null && attPropObj.GetPropertyValue<int>("ControlType") == 0)
            {
                filterAttElement.AllValue = true;
            }
            return filterAttElement;
        }

        /// <summary>
        /// Guards AddFilterCondition, which needs the description attribute object. Without one the
        /// filter has no conditions.
        /// </summary>
        private void AddGridFilterConditions(FilterElement filterElement, Transaction trn, Artech.Genexus.Common.Parts.TransactionLevel level)
        {
            if (level.DescriptionAttribute != null)
            {
                AddFilterCondition(filterElement, level.DescriptionAttribute.Attribute);
            }
        }

        /// <summary>
        /// Adds one optional filter condition comparing the attribute with the variable of the same
        /// name. The generated "when not ... IsEmpty()" clause makes the condition apply only once
        /// the user has entered a value.
        /// </summary>
        private void AddFilterCondition(FilterElement filterElement, Artech.Genexus.Common.Objects.Attribute att)
        {
                                
            string condition;
            // The operator depends on the data type: VARCHAR, LONGVARCHAR and BINARY use like, BIT
            // uses =, and every other type uses >=.
            if (att.Type == Artech.Genexus.Common.eDBType.VARCHAR || att.Type == Artech.Genexus.Common.eDBType.LONGVARCHAR || att.Type == Artech.Genexus.Common.eDBType.BINARY)
            {
                condition = "like";
            }
            else if (att.Type == Artech.Genexus.Common.eDBType.BIT)
            {
                condition = "=";
            }
            else
            {
                condition = ">=";
            }

            // Example: a VARCHAR attribute CustomerName yields "CustomerName like &CustomerName
            // when not &CustomerName.IsEmpty()". A numeric Price yields "Price >= &Price when not
            // &Price.IsEmpty()".
            string cond = string.Format("{0} {1} &{0} when not &{0}.IsEmpty()", att.Name, condition);
            filterElement.Conditions.AddCondition(cond);
        }

        /// <summary>
        /// Wraps the given text verbatim in a new condition element. No operator or empty-value
        /// clause is added.
        /// </summary>
        protected void AddFilterCondition(ConditionsElement filterConditionsNode, string conditionText)
        {
            ConditionElement filterConditionElement = new ConditionElement();
            filterConditionsNode.Conditions.Add(filterConditionElement);
            filterConditionElement.Value = conditionText;
        }

        /// <summary>
        /// Returns the same condition text that AddFilterCondition builds, and being static it
        /// needs no generator instance. The two type-to-operator mappings are written separately,
        /// so a change to one has to be repeated in the other for filters to stay consistent.
        /// </summary>
        internal static string CreateDefaultCondition(Artech.Genexus.Common.Objects.Attribute att)
        {
            string condition;
            if (att.Type == Artech.Genexus.Common.eDBType.VARCHAR || att.Type == Artech.Genexus.Common.eDBType.LONGVARCHAR || att.Type == Artech.Genexus.Common.eDBType.BINARY)
            {
                condition = "like";
            }
            else if (att.Type == Artech.Genexus.Common.eDBType.BIT)
            {
                condition = "=";
            }
            else
            {
                condition = ">=";
            }

            return string.Format("{0} {1} &{0} when not &{0}.IsEmpty()", att.Name, condition); ;
        }

        /// <summary>
        /// Builds a level's view: its description, caption, key parameters, a fixed header showing
        /// the description attribute, and every section. pk becomes the view parameters without a
        /// &amp;Mode entry, and each one is marked nullable because no not-null list is passed.
        /// </summary>
        private void AddView(Transaction trn, LevelElement levelElement, bool backToSelection, IList<TransactionAttribute> pk, Artech.Genexus.Common.Parts.TransactionLevel level, string viewName, string description, bool needActions, IList<TransactionAttribute> fixedAttris)
        {
            levelElement.View = new ViewElement();
            // Unlike selection titles, the view description is not pluralized. Only <Object> in
            // the ViewDescription label is replaced by the given description.
            levelElement.View.Description = FormatString(levelElement.Instance.Settings.Labels.ViewDescription, description);
            levelElement.View.BackToSelection = backToSelection;
            levelElement.View.MasterPage = "<default>";

            ViewLayoutElement layoutElement = new ViewLayoutElement();
            levelElement.View.Layouts = new ViewLayoutsElement();
            levelElement.View.Layouts.Layouts.Add(layoutElement);
            layoutElement.Platform = "Web";

            // With a description attribute the caption is an expression, for example
            // CustomerName.ToString(). Without one it is the transaction description as a quoted
            // literal, for example "Customer".
            string caption = (level.DescriptionAttribute != null) ? string.Format("{0}.ToString()", level.DescriptionAttribute.Name) : string.Format("\"{0}\"", trn.Description);

            levelElement.View.Caption = caption;

            levelElement.View.Parameters = new ParametersElement();
            AddParameters(levelElement.View.Parameters.Parameters, false, pk);

            // The fixed data block is attached to the layout only when a description attribute
            // exists. Otherwise the view layout has no fixed data.
            FixedDataAttributesElement fixedDataElement = new FixedDataAttributesElement();
            if (level.DescriptionAttribute != null)
            {
                AttributeElement attElement = fixedDataElement.AddAttribute(level.DescriptionAttribute.Attribute);
                attElement.Description = level.DescriptionAttribute.Attribute.ContextualTitleProperty;
                attElement.DescriptionPosition = "Left";
                
                layoutElement.FixedData.Add(fixedDataElement);
            }

            AddSections(trn, levelElement.View, viewName, description, level, needActions);
        }

        /// <summary>
        /// Section order is General, then parallel transactions, then subordinates. MakeTabUniqueId
        /// checks new ids against sections already added, so this order decides which subordinate
        /// section receives a numeric suffix when names clash.
        /// </summary>
        private void AddSections(Transaction trn, ViewElement viewNode, string lvlName, string lvlDescription, Artech.Genexus.Common.Parts.TransactionLevel level, bool needActions)
        {
            AddTabularSection(viewNode, trn, level, lvlName, lvlDescription, needActions);

            // Parallel tabs need three things: the TabsForParallelTransactions template setting, a
            // call for the root level, and more than one transaction over the root's table, the
            // current transaction included.
            if (viewNode.Instance.Settings.Template.TabsForParallelTransactions && trn.Structure.Root == level && level.AssociatedTable.AssociatedTransactions.Count > 1)
            {
                AddParallelSections(viewNode, trn, level);
            }

            AddSuborSections(viewNode, trn, level);
        }

        /// <summary>
        /// The section id and code are always "General". Its visible name comes from the GeneralTab
        /// label, and its description is the given description followed by " Info".
        /// </summary>
        private void AddTabularSection(ViewElement viewElement, Transaction trn, Artech.Genexus.Common.Parts.TransactionLevel level, string lvlName, string wcDescription, bool needActions)
        {
            string id = "General";
            SectionElement sectionElement = viewElement.Sections.AddSection(id);
            sectionElement.Name = viewElement.Instance.Settings.Labels.GeneralTab;
            sectionElement.Code = id;
            sectionElement.Wcname = "<default>";
            sectionElement.Description = wcDescription + " Info";
            sectionElement.Type = "Tabular";
            AddTabularSectionAttributes(sectionElement, trn, level);
            // needActions adds only Update and Delete actions to the General section.
            if (needActions)
            {
                AddActions(sectionElement);
            }
        }

        /// <summary>
        /// Every other transaction built over the level's table gets its own tabular section keyed
        /// and coded by its name and titled by its description. Each has a transaction element with
        /// all key parameters nullable, the transaction's own root attributes, and Update and
        /// Delete actions.
        /// </summary>
        private void AddParallelSections(ViewElement viewElement, Transaction trn, Artech.Genexus.Common.Parts.TransactionLevel level)
        {
            SectionElement sectionElement;
            foreach (Transaction ptrn in level.AssociatedTable.AssociatedTransactions)
            {
                // Skips the transaction whose view is being built, which already has the General
                // section.
                if (!ptrn.Equals(trn))
                {
                    sectionElement = viewElement.Sections.AddSection(ptrn.Name);
                    sectionElement.Name = ptrn.Description;
                    sectionElement.Code = ptrn.Name;
                    sectionElement.Wcname = "<default>";
                    sectionElement.Type = "Tabular";
                    AddTrn(ptrn, sectionElement);
                    AddTabularSectionAttributes(sectionElement, ptrn, ptrn.Structure.Root);
                    AddActions(sectionElement);

                }
            }
        }

        /// <summary>
        /// Replaces the section's layouts with a single Web layout that lists all attributes of the
        /// given level with contextual titles, hiding dependent ones.
        /// </summary>
        private void AddTabularSectionAttributes(SectionElement sectionElement, Transaction trn, Artech.Genexus.Common.Parts.TransactionLevel level)
        {
            sectionElement.Layouts = new LayoutsElement();
            LayoutElement layoutElement = new LayoutElement();
            layoutElement.Platform = "Web";
            sectionElement.Layouts.Layouts.Add(layoutElement);
            layoutElement.Attributes = new AttributesElement();
            AddTransactionAttributes(layoutElement.Attributes, level, level.Attributes, Artech.Genexus.Common.Parts.AttributeTitle.Contextual);
        }

        /// <summary>
        /// Adds a grid section for each direct child level of the given level and records their
        /// tables. Then it adds sections for subordinated transactions whose data is not already
        /// shown by those child levels.
        /// </summary>
        private void AddSuborSections(ViewElement viewElement, Transaction trn, Artech.Genexus.Common.Parts.TransactionLevel fatherLvl)
        {
            List<Table> tblLevels = new List<Table>();
            foreach (TransactionLevel lvl in fatherLvl.Levels)
            {
                AddSuborSectionTrnLevel(viewElement, trn, lvl);
                tblLevels.Add(lvl.AssociatedTable);
            }

            foreach (Artech.Genexus.Common.Parts.Structure.TransactionLevelRelation subord in fatherLvl.GetSubordinations())
            {
                // A relation qualifies only if its related level is a root level, is not one of
                // this level's child levels, and its transaction's root table differs from the
                // table of every child level added above.
                if (subord.RelatedLevel.Parent == null && fatherLvl.Levels.Contains(subord.RelatedLevel) == false && tblLevels.Contains(subord.RelatedTransaction.Structure.Root.AssociatedTable) == false)
                {
                    string id = MakeTabUniqueId(fatherLvl, subord, viewElement);

                    // An empty DefinitionTransaction setting turns OAV detection off, so every
                    // subordinate then goes through AddSuborSectionTransaction.
                    string OAVDefinitionPostfix = GlobalWorkWithConfig.Config.OAV("DefinitionTransaction");
                    bool isOAVTransaction = false;
                    // The related transaction counts as an OAV definition when its name ends with
                    // the configured postfix and is not TOAVAttributes. The loop below then
                    // withdraws that status if its key includes the attribute named by the
                    // SystemObjectName setting.
                    if (OAVDefinitionPostfix != string.Empty && 
                        subord.RelatedTransaction.Name.EndsWith(OAVDefinitionPostfix) && 
                        subord.RelatedTransaction.Name != "TOAVAttributes")
                    {
                        isOAVTransaction = true;
                        Artech.Genexus.Common.Objects.Attribute attClass = Artech.Genexus.Common.Objects.Attribute.Get(viewElement.Instance.Model, GlobalWorkWithConfig.Config.SystemAttribute("SystemObjectName"));
                        foreach (TransactionAttribute att in subord.RelatedTransaction.Structure.Root.PrimaryKey)
                        {
                            // Compares by reference with the attribute loaded by name. If no
                            // attribute of that name exists, attClass is null, no key attribute
                            // matches, and the transaction stays OAV.
                            if (att.Attribute == attClass)
                            {
                                isOAVTransaction = false;
                                break;
                            }
                        }
                    }

                    if (isOAVTransaction)
                    {
                        AddSuborSectionOAVTransaction(viewElement, id, subord);
                    }
                    else
                    {
                        AddSuborSectionTransaction(viewElement, id, subord);
                    }
                }
            }
        }

        /// <summary>
        /// A child level becomes a grid section keyed and coded by the level name and titled by its
        /// description. All of the level's attributes become columns with column titles.
        /// </summary>
        private void AddSuborSectionTrnLevel(ViewElement viewElement, Transaction trn, Artech.Genexus.Common.Parts.TransactionLevel subLevel)
        {
            SectionElement sectionElement = viewElement.Sections.AddSection(subLevel.Name);
            sectionElement.Name = subLevel.Description;
            sectionElement.Code = subLevel.Name;
            sectionElement.Wcname = "<default>";
            sectionElement.Type = "Grid";
            AddGridSectionAttributes(sectionElement, trn, subLevel, subLevel.Attributes);
        }

        /// <summary>
        /// Adds a grid section for a subordinated transaction, showing its root attributes minus
        /// those used to relate it to the parent, together with a transaction element for editing
        /// rows.
        /// </summary>
        private void AddSuborSectionTransaction(ViewElement viewElement, string sectionId, Artech.Genexus.Common.Parts.Structure.TransactionLevelRelation relation)
        {
            BaseCollection<TransactionAttribute> atts = new BaseCollection<TransactionAttribute>(relation.RelatedTransaction.Structure.Root.Attributes);
            // Drops the attributes that take part in the relation. If nothing is left after that,
            // no section is added at all.
            atts.RemoveAll(trnAtt => relation.ContainsRelatedAttribute(trnAtt.Attribute));
            if (atts.Count > 0)
            {
                SectionElement sectionElement = viewElement.Sections.AddSection(sectionId);
                // A group relation's description takes precedence over the related transaction's
                // description as the section name.
                sectionElement.Name = (relation.GroupRelation != null) ? relation.GroupRelation.Description : relation.RelatedTransaction.Description;
                sectionElement.Code = sectionId;
                sectionElement.Wcname = "<default>";
                sectionElement.Type = "Grid";
                
                bool paramExplicit = false;
                IList<Artech.Genexus.Common.Objects.Attribute> relatedAttributes = new List<Artech.Genexus.Common.Objects.Attribute>();
                // paramExplicit becomes true as soon as one key pair links two different
                // attributes. For example, base CustomerId related to InvoiceCustomerId makes the
                // section pass InvoiceCustomerId explicitly. When every pair uses the same
                // attribute, Parameters stays unset.
                foreach (AttributeRelation attRel in relation.KeyAttributes)
                {
                    relatedAttributes.Add(attRel.Related);
                    paramExplicit = paramExplicit || (attRel.Base != attRel.Related);
                }
                if (paramExplicit)
                {
                    sectionElement.Parameters = new CalledCallerParametersElement();
                    foreach (Artech.Genexus.Common.Objects.Attribute relatedAttribute in relatedAttributes)
                    {
                        AddParameter(sectionElement.Parameters.Parameters, relatedAttribute.Name, true);
                    }
                }
                // Key attributes whose names match the base transaction's primary key are passed
                // to the related transaction as not null.
                AddTrn(relation.RelatedTransaction, sectionElement, relation.BaseTransaction.Structure.Root.PrimaryKey);
                AddGridSectionAttributes(sectionElement, relation.RelatedTransaction, relation.RelatedTransaction.Structure.Root, atts);
                // Assigns an empty modes node, as for the selection grid.
                sectionElement.Modes = new ModesElement();
            }
        }

        /// <summary>
        /// The transaction element's parameters are &amp;Mode followed by the transaction's key.
        /// Each key attribute is nullable except those whose names appear in fatherPK. Example: key
        /// [InvoiceId, LineId] with fatherPK [InvoiceId] gives &amp;Mode (null), InvoiceId (not
        /// null) and LineId (null).
        /// </summary>
        public void AddTrn(Transaction trn, SectionElement sectionElement, IList<TransactionAttribute> fatherPK)
        {
            sectionElement.Transaction = new TransactionElement(trn);
            sectionElement.Transaction.MasterPage = "<default>";
            AddParameters(sectionElement.Transaction.Parameters.Parameters, true, trn.Structure.Root.PrimaryKey, fatherPK);
        }


        /// <summary>
        /// Like AddTabularSectionAttributes, but with column titles and an explicit attribute list,
        /// so a caller can pass a filtered subset.
        /// </summary>
        private void AddGridSectionAttributes(SectionElement sectionElement, Transaction trn, Artech.Genexus.Common.Parts.TransactionLevel level, IList<TransactionAttribute> atts)
        {
            sectionElement.Layouts = new LayoutsElement();
            LayoutElement layoutElement = new LayoutElement();
            layoutElement.Platform = "Web";
            sectionElement.Layouts.Layouts.Add(layoutElement);
            layoutElement.Attributes = new AttributesElement();
            AddTransactionAttributes(layoutElement.Attributes, level, atts, Artech.Genexus.Common.Parts.AttributeTitle.Column);
        }

        /// <summary>
        /// Builds the grid section for an OAV definition transaction. Settings are reloaded here
        /// into GlobalWorkWithConfig and also into GlobalConfigGeneral, and OAVParameters is
        /// derived from the related transaction for the helpers below.
        /// </summary>
        private void AddSuborSectionOAVTransaction(ViewElement viewElement, string sectionId, Artech.Genexus.Common.Parts.Structure.TransactionLevelRelation relation)
        {
            PXWorkWithSettings mySettings = PXWorkWithSettings.Get(viewElement.Instance.Model);
            GlobalWorkWithConfig.FromXml(mySettings.ToXmlDocument());
            GlobalConfigGeneral.FromXml(mySettings.ToXmlDocument());

            OAVParameters oavParameters = new OAVParameters(relation.RelatedTransaction);

            // Each marker is the DefinitionAttributes setting followed by a specific Definition
            // setting. Root attributes are matched against it by name suffix.
            string definitionClassAttName = GlobalWorkWithConfig.Config.OAV("DefinitionAttributes") + GlobalWorkWithConfig.Config.OAV("DefinitionClass");
            string definitionOrderAttName = GlobalWorkWithConfig.Config.OAV("DefinitionAttributes") + GlobalWorkWithConfig.Config.OAV("DefinitionOrder");
            string definitionRequiredAttName = GlobalWorkWithConfig.Config.OAV("DefinitionAttributes") + GlobalWorkWithConfig.Config.OAV("DefinitionRequired");
            string definitionCategoryAttName = GlobalWorkWithConfig.Config.OAV("DefinitionAttributes") + GlobalWorkWithConfig.Config.OAV("DefinitionCategory");
            TransactionAttribute attriOAVDefinitionClass = null;
            TransactionAttribute attriOAVDefinitionOrder = null;
            TransactionAttribute attriOAVDefinitionRequired = null;
            TransactionAttribute attriOAVDefinitionCategory = null;
            // The loop has no break, so when several attributes end with the same marker, the last
            // one in the root's attribute order wins. AddDefinitionSuffixToAttriList instead keeps
            // the first match.
            foreach (TransactionAttribute att in relation.RelatedTransaction.Structure.Root.Attributes)
            {
                if (att.Name.EndsWith(definitionClassAttName))
                {
                    attriOAVDefinitionClass = att;
                }
                if (att.Name.EndsWith(definitionOrderAttName))
                {
                    attriOAVDefinitionOrder = att;
                }
                if (att.Name.EndsWith(definitionCategoryAttName))
                {
                    attriOAVDefinitionCategory = att;
                }
                if (att.Name.EndsWith(definitionRequiredAttName))
                {
                    attriOAVDefinitionRequired = att;
                }
            }

            // The Order, Category and Required markers must all be found, or no section is
            // produced. The Class marker is optional and only decides whether a class filter is
            // added.
            if ((attriOAVDefinitionOrder != null) &&
                (attriOAVDefinitionCategory != null) &&
                (attriOAVDefinitionRequired != null)
                )
            {
                SectionElement sectionElement = viewElement.Sections.AddSection(sectionId);
                sectionElement.Name = (relation.GroupRelation != null) ? relation.GroupRelation.Description : relation.RelatedTransaction.Description;
                sectionElement.Code = sectionId;
                sectionElement.Wcname = "<default>";
                sectionElement.Type = "Grid";
                // ForceGridLoad and the PXTools paging style are set only on these OAV grids.
                sectionElement.ForceGridLoad = true;
                sectionElement.PagingProgrammingStyle = "PXTools";

                sectionElement.Layouts = new LayoutsElement();
                LayoutElement layoutElement = new LayoutElement();
                layoutElement.Platform = "Web";
                layoutElement.Page = "<default>";
                sectionElement.Layouts.Layouts.Add(layoutElement);

                // Helpers run in this order: load code, grid columns, transaction form, insert
                // variables, optional class filter, actions, variables. The Load code and the
                // Insert action refer to the id collection and SUVValStr variables, which
                // AddGridSectionOAVVariables declares last.
                AddGridSectionOAVCodes(sectionElement, oavParameters, relation.BaseLevel.Transaction, relation.RelatedTransaction);
                AddGridSectionOAVAttributes(layoutElement, oavParameters, relation.RelatedTransaction, relation.RelatedTransaction.Structure.Root, attriOAVDefinitionRequired, attriOAVDefinitionCategory);

                AddOAVTrn(relation.RelatedTransaction, oavParameters, sectionElement, relation.BaseTransaction.Structure.Root.PrimaryKey);
                AddGridSectionOAVInsertVariables(sectionElement, oavParameters);

                if (attriOAVDefinitionClass != null)
                {
                    AddGridSectionOAVFilter(sectionElement, layoutElement, relation.RelatedTransaction, relation.RelatedTransaction.Structure.Root, attriOAVDefinitionClass);
                }
                AddGridSectionOAVActions(sectionElement, oavParameters, relation.BaseLevel.Transaction, relation.RelatedTransaction, attriOAVDefinitionClass, attriOAVDefinitionRequired, attriOAVDefinitionCategory);
                AddGridSectionOAVVariables(sectionElement, oavParameters);
            }
        }

        /// <summary>
        /// Writes event code for the OAV grid. trnName is the related transaction's name up to the
        /// first occurrence of the DefinitionTransaction postfix. Reaching here requires the name
        /// to end with that postfix, so the index is always found.
        /// </summary>
        private void AddGridSectionOAVCodes(SectionElement sectionElement, OAVParameters oavParameters, Transaction parentTrn, Transaction suborTrn)
        {
            CodeElement codeElement = new CodeElement();
            codeElement.Type = "Load";

            string trnName = suborTrn.Name.Substring(0, suborTrn.Name.IndexOf(GlobalWorkWithConfig.Config.OAV("DefinitionTransaction")));
            string proc = trnName + "OAVIdCollection";
            // Procedure names come from Global.FormatPanelName with the Return prefix. The
            // OAVAttributeId procedure further down is named the same way.
            string procOAVId = Global.FormatPanelName(GlobalWorkWithConfig.Config.Prefix("Return"), proc, "Return");

            string definitionIdAtt = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.OAV("DefinitionId");
            string definitionSystemAtt = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.SystemAttributeSuffix("OAVAttributeSubtypePrefix") + GlobalWorkWithConfig.Config.SystemAttributeSuffix("OAVAttributeId");
            // The loop variable is the definition Id attribute when the definition has one, and
            // otherwise the system id subtype attribute. AddGridSectionOAVVariables makes the same
            // choice, so the collection declared there matches the one iterated here.
            string idAtt = oavParameters.HasDefinitionId ? definitionIdAtt : definitionSystemAtt;
            string idAttName = GlobalWorkWithConfig.Config.SystemAttribute("OAVAttributeId");
            string codeAttName = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.SystemAttributeSuffix("OAVAttributeSubtypePrefix") + GlobalWorkWithConfig.Config.SystemAttributeSuffix("OAVAttributeCode");
            string requiredAttName = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.OAV("DefinitionRequired");
            string categoryAttName = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.OAV("DefinitionCategory");
            string descriptionAttName = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.SystemAttributeSuffix("OAVAttributeSubtypePrefix") + GlobalWorkWithConfig.Config.SystemAttributeSuffix("OAVAttributeDescription");
            string parentIdAttName = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.OAV("DefinitionParentId");
            string parentValueAttName = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.OAV("DefinitionParentValue");
            string valueAttName = GlobalWorkWithConfig.Config.SystemAttribute("OAVAttributeValueCode");
            string descriptionValueAttName = GlobalWorkWithConfig.Config.SystemAttribute("OAVAttributeValueDescription");

            // The generated Load event fetches the id collection from the procedure, passing the
            // parent key as variables. For each id it runs a For Each over the subordinate
            // filtered by its key, copies fields into variables and loads one grid row. With
            // parent key [ProductId] the first line reads "&<id>Collection =
            // <proc>.Udp(&ProductId)".
            codeElement.Data = "&" + idAtt + "Collection = " + procOAVId + ".Udp(" + AddParametersAsVariables(parentTrn.Structure.Root.PrimaryKey) + ")\r\n\r\nFor &" + idAtt + " in &" + idAtt + "Collection\r\n    For Each\r\n";
            foreach (TransactionAttribute att in suborTrn.Structure.Root.PrimaryKey)
            {
                // Adds one Where line per subordinate key attribute, each compared with the
                // variable of the same name.
                codeElement.Data += "        Where " + att.Name + " = &" + att.Name + "\r\n";
            }

            codeElement.Data += "        &" + codeAttName + " = " + codeAttName + "\r\n        &" + requiredAttName + " = " + requiredAttName + "\r\n        &" + categoryAttName + " = " + categoryAttName + "\r\n        &" + descriptionAttName + " = " + descriptionAttName + "\r\n";
            // The key-description and dependency fields are copied only when OAVParameters enables
            // them, matching the columns AddGridSectionOAVAttributes adds.
            if (oavParameters.HasKeyAttributes)
            {
                string descriptionAttsAttName = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.OAV("DefinitionAttributesDescription");
                codeElement.Data += "        &" + descriptionAttsAttName + " = " + descriptionAttsAttName + "\r\n";
            }
            if (oavParameters.AllowDependencies)
            {
                codeElement.Data += "        &" + parentIdAttName + " = " + parentIdAttName + "\r\n        &" + parentValueAttName + " = " + parentValueAttName + "\r\n";
            }
            // Closes both loops. Load emits a row for every record the inner For Each visits.
            codeElement.Data += "        Load\r\n    EndFor\r\nEndFor\r\n";

            sectionElement.Codes.Add(codeElement);

            // With dependencies allowed, a Click event on the parent-id variable is registered
            // with no code of its own. A LoadGridCode block is then added to refill the
            // parent-value combo for each row.
            if (oavParameters.AllowDependencies)
            {
                codeElement = new CodeElement();
                codeElement.Type = "ControlEvent";
                codeElement.Name = "&" + parentIdAttName + ".Click";

                sectionElement.Codes.Add(codeElement);

                proc = trnName + "OAVAttributeId";
                procOAVId = Global.FormatPanelName(GlobalWorkWithConfig.Config.Prefix("Return"), proc, "Return");

                codeElement = new CodeElement();
                codeElement.Type = "LoadGridCode";
                // If a parent id is chosen, the OAVAttributeId procedure resolves it to a system
                // id. The parent-value combo is then cleared, filled with that attribute's value
                // code and description pairs, and the category is disabled. With no parent the
                // combo is emptied and the category re-enabled.
                codeElement.Data = "If not &" + parentIdAttName + ".IsEmpty()\r\n\t&" + definitionSystemAtt + " = " + procOAVId + ".Udp(" + AddParametersAsVariables(parentTrn.Structure.Root.PrimaryKey) + " ,&" + parentIdAttName + ")\r\n\t&" + parentValueAttName + ".Clear()\r\n\tFor Each\r\n\t\tWhere " + idAttName + " = &" + definitionSystemAtt + "\r\n\t\t&" + parentValueAttName + ".additem(" + valueAttName + "," + descriptionValueAttName + ")\r\n\tEndFor\r\n\t&" + categoryAttName + ".Enabled = 0\r\nElse\r\n\t&" + parentValueAttName + ".Clear()\r\n\t&" + categoryAttName + ".Enabled = 1\r\nEndIf\r\n";

                sectionElement.Codes.Add(codeElement);
            }
        }

        /// <summary>
        /// Appends grid columns in a fixed order: id, code, required, optional category,
        /// description, key description and dependency columns. After each append, the last item is
        /// read back as the new variable. That holds only when the lookup actually appended one,
        /// because a failed lookup only writes a message and adds nothing.
        /// </summary>
        protected virtual void AddGridSectionOAVAttributes(LayoutElement layoutElement, OAVParameters oavParameters, Transaction trn, Artech.Genexus.Common.Parts.TransactionLevel level, TransactionAttribute attRequired, TransactionAttribute attCategory)
        {
            string definitionIdAtt = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.OAV("DefinitionId");
            string definitionDescriptionAtt = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.OAV("DefinitionAttributesDescription");
            string definitionParentIdAtt = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.OAV("DefinitionParentId");
            string definitionParentValueAtt = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.OAV("DefinitionParentValue");
            string definitionSystemAtt = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.SystemAttributeSuffix("OAVAttributeSubtypePrefix") + GlobalWorkWithConfig.Config.SystemAttributeSuffix("OAVAttributeDataType");

            layoutElement.Attributes = new AttributesElement();

            //ID
            BaseCollection<TransactionAttribute> atts;
            VariableElement varEl;
            // With a definition Id, a visible read-only column shows it. Otherwise the system id
            // subtype column is added hidden and read-only.
            if (oavParameters.HasDefinitionId)
            {
                atts = new BaseCollection<TransactionAttribute>();
                AddOAVAttributeToAttriList(atts, definitionIdAtt, trn);
                AddBasedOnVariables(layoutElement.Attributes, atts, Artech.Genexus.Common.Parts.AttributeTitle.Column);
                varEl = (VariableElement)layoutElement.Attributes.Items[layoutElement.Attributes.Items.Count - 1];
                varEl.ReadOnly = true;
            }
            else
            {
                atts = new BaseCollection<TransactionAttribute>();
                AddOAVAttributeSuffixToAttriList(atts, "Id", trn);
                AddBasedOnVariables(layoutElement.Attributes, atts, Artech.Genexus.Common.Parts.AttributeTitle.Column, false);
                VariableElement systemIdVar = (VariableElement)layoutElement.Attributes.Items[layoutElement.Attributes.Items.Count - 1];
                systemIdVar.ReadOnly = true;
            }

            //CODE
            atts = new BaseCollection<TransactionAttribute>();
            AddOAVAttributeSuffixToAttriList(atts, "Code", trn);
            AddBasedOnVariables(layoutElement.Attributes, atts, Artech.Genexus.Common.Parts.AttributeTitle.Column);
            // Code is shown read-only, since its value comes from the system attribute record
            // copied in the Load code.
            VariableElement attrCodeVar = (VariableElement)layoutElement.Attributes.Items[layoutElement.Attributes.Items.Count - 1];
            attrCodeVar.ReadOnly = true;

            //REQUIRED
            atts = new BaseCollection<TransactionAttribute>();
            atts.Add(attRequired);
            AddBasedOnVariables(layoutElement.Attributes, atts, Artech.Genexus.Common.Parts.AttributeTitle.Column);
            VariableElement attrRequiredVar = (VariableElement)layoutElement.Attributes.Items[layoutElement.Attributes.Items.Count - 1];
            // Required is edited as a check box whose checked and unchecked values are the strings
            // true and false.
            AddCheckBoxControlInfo(attrRequiredVar, "true", "false", "");

            //CATEGORY
            if (attCategory != null)
            {
                // Category keeps its default control. The only caller passes a category attribute
                // that was found, so this branch always runs from there.
                atts = new BaseCollection<TransactionAttribute>();
                atts.Add(attCategory);
                AddBasedOnVariables(layoutElement.Attributes, atts, Artech.Genexus.Common.Parts.AttributeTitle.Column);
            }

            //DESCRIPTION
            atts = new BaseCollection<TransactionAttribute>();
            AddOAVAttributeSuffixToAttriList(atts, "Description", trn);
            AddBasedOnVariables(layoutElement.Attributes, atts, Artech.Genexus.Common.Parts.AttributeTitle.Column);
            // The system description column is read-only, filled by the Load code.
            VariableElement systemVar = (VariableElement)layoutElement.Attributes.Items[layoutElement.Attributes.Items.Count - 1];
            systemVar.ReadOnly = true;

            //KEY
            if (oavParameters.HasKeyAttributes)
            {
                // Shown only when OAVParameters reports key attributes, matching the extra
                // variable the Load code assigns in that case.
                atts = new BaseCollection<TransactionAttribute>();
                AddOAVAttributeToAttriList(atts, definitionDescriptionAtt, trn);
                AddBasedOnVariables(layoutElement.Attributes, atts, Artech.Genexus.Common.Parts.AttributeTitle.Column);
                VariableElement descAttrsVar = (VariableElement)layoutElement.Attributes.Items[layoutElement.Attributes.Items.Count - 1];
                descAttrsVar.ReadOnly = true;
            }

            //DEPENDENCY
            if (oavParameters.AllowDependencies)
            {
                // The parent-id column is a dynamic combo over definition ids, limited to rows
                // whose data-type attribute is Character or Numeric, with an empty item labelled
                // None.
                BaseCollection<TransactionAttribute> dynAtts = new BaseCollection<TransactionAttribute>();
                AddOAVAttributeToAttriList(dynAtts, definitionParentIdAtt, trn);
                AddBasedOnVariables(layoutElement.Attributes, dynAtts, Artech.Genexus.Common.Parts.AttributeTitle.Column);
                VariableElement dynAttrVar = (VariableElement)layoutElement.Attributes.Items[layoutElement.Attributes.Items.Count - 1];
                AddDynamicComboControlInfo(dynAttrVar, definitionIdAtt, definitionIdAtt, definitionSystemAtt + " = DataType.Character or " + definitionSystemAtt + " = DataType.Numeric;", true, "None");

                atts = new BaseCollection<TransactionAttribute>();
                AddOAVAttributeToAttriList(atts, definitionParentValueAtt, trn);
                AddBasedOnVariables(layoutElement.Attributes, atts, Artech.Genexus.Common.Parts.AttributeTitle.Column);
                VariableElement attrVar = (VariableElement)layoutElement.Attributes.Items[layoutElement.Attributes.Items.Count - 1];
                // The parent-value column is a plain combo. Its items are added at runtime by the
                // LoadGridCode block.
                AddComboControlInfo(attrVar);
            }
        }

        /// <summary>
        /// Exact, case-sensitive name match over the root attributes. It returns the first match,
        /// or writes a message to the output window and returns null.
        /// </summary>
        private TransactionAttribute TransactionOAVAttribute(string attName, Transaction trn)
        {
            foreach (TransactionAttribute att in trn.Structure.Root.Attributes)
            {
                if (att.Name == attName)
                {
                    return att;
                }
            }
            OutputWindow.WriteLine(string.Format("Attribute {0} not found in Definition Transaction. ", attName));
            return null;
        }

        private TransactionAttribute TransactionOAVAttributeSuffix(string attSuffix, Transaction trn)
        {
            // Two names are built from the same setting key. The attribute's name must end with
            // SubtypePrefix plus the suffix, and its supertype must be named OAVAttributePrefix
            // plus the same suffix. Both conditions must hold.
            string attDomainSuffix = GlobalWorkWithConfig.Config.SystemAttributeSuffix("OAVAttributeSubtypePrefix") + GlobalWorkWithConfig.Config.SystemAttributeSuffix("OAVAttribute" + attSuffix);
            string attSubTypeSuffix = GlobalWorkWithConfig.Config.SystemAttributeSuffix("OAVAttributePrefix") + GlobalWorkWithConfig.Config.SystemAttributeSuffix("OAVAttribute" + attSuffix);

            foreach (TransactionAttribute att in trn.Structure.Root.Attributes)
            {
                if (att.Name.EndsWith(attDomainSuffix) && (att.Attribute.SuperType != null) && (att.Attribute.SuperType.Name == attSubTypeSuffix))
                {
                    return att;
                }
            }
            // On no match, reports the expected suffix and supertype in the output window and
            // returns null. Callers that dereference the result need the attribute to exist.
            OutputWindow.WriteLine(string.Format("Suffix {0} not found. Must be subtype of {1}.", attDomainSuffix, attSubTypeSuffix));
            return null;
        }

        /// <summary>
        /// Appends only when the attribute is found, so the list can come back shorter than
        /// requested and callers get no error for a missing one.
        /// </summary>
        private void AddOAVAttributeToAttriList(BaseCollection<TransactionAttribute> atts, string attName, Transaction trn)
        {
            TransactionAttribute attri = TransactionOAVAttribute(attName, trn);
            if (attri != null)
            {
                atts.Add(attri);
            }
        }

        private void AddOAVAttributeSuffixToAttriList(BaseCollection<TransactionAttribute> atts, string attSuffix, Transaction trn)
        {
            TransactionAttribute attri = TransactionOAVAttributeSuffix(attSuffix, trn);
            if (attri != null)
            {
                atts.Add(attri);
            }
        }

        /// <summary>
        /// Like AddTrn, but it also replaces the transaction element's layouts with the OAV form
        /// built by AddOAVTrnForm.
        /// </summary>
        public void AddOAVTrn(Transaction trn, OAVParameters oavParameters, SectionElement node, IList<TransactionAttribute> fatherPK)
        {
            TransactionElement trnElement = new TransactionElement(trn);
            node.Transaction = trnElement;
            trnElement.MasterPage = "<default>";
            AddParameters(trnElement.Parameters.Parameters, true, trn.Structure.Root.PrimaryKey, fatherPK);

            AddOAVTrnForm(oavParameters, trn, trnElement, fatherPK);
        }

        /// <summary>
        /// Builds a Web form with the tabs Basic, optional Others, and Advanced. Each tab is filled
        /// from attributes of the definition transaction located by name or by suffix.
        /// </summary>
        public void AddOAVTrnForm(OAVParameters oavParameters, Transaction trn, TransactionElement node, IList<TransactionAttribute> fatherPK)
        {
            string definitionIdAtt = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.OAV("DefinitionId");

            TransactionLayoutsElement layoutsElement = new TransactionLayoutsElement();
            node.Layouts = layoutsElement;

            TransactionLayoutElement layoutElement = layoutsElement.AddTransactionLayout();
            layoutElement.Platform = "Web";

            layoutElement.Tabs = new TransactionFormTabsElement();

            //BASIC
            TransactionFormTabElement tabElement = layoutElement.Tabs.AddTransactionFormTab();
            tabElement.Description = "Basic";

            BaseCollection<TransactionAttribute> atts = new BaseCollection<TransactionAttribute>();

            // Basic lists the definition Id when present, the system id subtype, one definition
            // attribute per key element, then Required and Category.
            if (oavParameters.HasDefinitionId)
            {
                AddOAVAttributeToAttriList(atts, definitionIdAtt, trn);
            }
            AddOAVAttributeSuffixToAttriList(atts, "Id", trn);

            foreach (PatternInstanceElement oavAttElem in oavParameters.AttributeKeyElements)
            {
                // A key element names its attribute either as an attribute object under "name" or
                // as a reference under "nameReference". For a reference, XmlFix.RemoveGuid strips
                // the GUID from its key string. The definition attribute is DefinitionPrefix plus
                // that name.
                object objectKeyRel = oavAttElem.Attributes[@"name"];
                string keyAttrName;
                if (objectKeyRel is Artech.Genexus.Common.Objects.Attribute)
                {
                    keyAttrName = ((Artech.Genexus.Common.Objects.Attribute)objectKeyRel).Name;
                }
                else
                {
                    keyAttrName = XmlFix.RemoveGuid(((KBObjectReference)oavAttElem.Attributes[@"nameReference"]).KeyString);
                }
                string definitionAttName = oavParameters.DefinitionPrefix + keyAttrName;
                AddOAVAttributeToAttriList(atts, definitionAttName, trn);
            }

            AddDefinitionSuffixToAttriList(atts, "Required", trn);
            AddDefinitionSuffixToAttriList(atts, "Category", trn);

            AddTransactionAttributes(tabElement, trn.Structure.Root, atts, Artech.Genexus.Common.Parts.AttributeTitle.Contextual);

            // Control info is chosen by name suffix. Required gets a True/False check box, and the
            // system id gets a dynamic combo over OAVAttributeId and OAVAttributeCode with an
            // empty item.
            foreach (TransactionAttributeElement att in tabElement.Attributes)
            {
                if (att.Name.Name.EndsWith(GlobalWorkWithConfig.Config.OAV("DefinitionRequired")))
                {
                    AddCheckBoxControlInfo(att, "True", "False", "");
                }
                else if (att.Name.Name.EndsWith(GlobalWorkWithConfig.Config.SystemAttributeSuffix("OAVAttributeId")))
                {
                    AddDynamicComboControlInfo(att, GlobalWorkWithConfig.Config.SystemAttribute("OAVAttributeId"), GlobalWorkWithConfig.Config.SystemAttribute("OAVAttributeCode"), true);
                }
            }

            // DESCRIPTIONS
            if (oavParameters.HasNotKeyAttributes)
            {
                // Without non-key attributes no Others tab is created and tabElement still points
                // at Basic, so anything the next loop finds is appended to Basic.
                tabElement = layoutElement.Tabs.AddTransactionFormTab();
                tabElement.Description = "Others";
            }

            atts = new BaseCollection<TransactionAttribute>();
            foreach (PatternInstanceElement oavAttElem in oavParameters.AttributeNotKeyElements)
            {
                object objectNotKeyRel = oavAttElem.Attributes[@"name"];
                string attrName;
                if (objectNotKeyRel is Artech.Genexus.Common.Objects.Attribute)
                {
                    attrName = ((Artech.Genexus.Common.Objects.Attribute)objectNotKeyRel).Name;
                }
                else
                {
                    attrName = XmlFix.RemoveGuid(((KBObjectReference)oavAttElem.Attributes[@"nameReference"]).KeyString);
                }

                string definitionAttName = oavParameters.DefinitionPrefix + attrName;
                AddOAVAttributeToAttriList(atts, definitionAttName, trn);
            }
            // Non-key definition attributes use contextual titles, as on the Basic tab.
            AddTransactionAttributes(tabElement, trn.Structure.Root, atts, Artech.Genexus.Common.Parts.AttributeTitle.Contextual);

            //ADVANCED
            tabElement = layoutElement.Tabs.AddTransactionFormTab();
            // Advanced holds, in order, ValidationId, Formula as a based-on variable, then
            // ReadOnly, DynamicReadOnlyId and DefaultId.
            tabElement.Description = "Advanced";

            atts = new BaseCollection<TransactionAttribute>();
            AddDefinitionSuffixToAttriList(atts, "ValidationId", trn);
            AddTransactionAttributes(tabElement, trn.Structure.Root, atts, Artech.Genexus.Common.Parts.AttributeTitle.Contextual);

            atts = new BaseCollection<TransactionAttribute>();
            AddDefinitionSuffixToAttriList(atts, "Formula", trn);
            AddBasedOnVariables(tabElement, atts, Artech.Genexus.Common.Parts.AttributeTitle.Contextual);

            atts = new BaseCollection<TransactionAttribute>();
            AddDefinitionSuffixToAttriList(atts, "ReadOnly", trn);
            AddDefinitionSuffixToAttriList(atts, "DynamicReadOnlyId", trn);
            AddDefinitionSuffixToAttriList(atts, "DefaultId", trn);
            AddTransactionAttributes(tabElement, trn.Structure.Root, atts, Artech.Genexus.Common.Parts.AttributeTitle.Contextual);

            foreach (TransactionAttributeElement att in tabElement.Attributes)
            {
                // ReadOnly becomes a True/False check box. ValidationId and DynamicReadOnlyId
                // become dynamic combos over the DynamicCallReference id and description
                // attributes.
                if (att.Name.Name.EndsWith(GlobalWorkWithConfig.Config.OAV("DefinitionReadOnly")))
                {
                    AddCheckBoxControlInfo(att, "True", "False", "");
                }
                else if (att.Name.Name.EndsWith(GlobalWorkWithConfig.Config.OAV("DefinitionValidationId")) || att.Name.Name.EndsWith(GlobalWorkWithConfig.Config.OAV("DefinitionDynamicReadOnlyId")))
                {
                    AddDynamicComboControlInfo(att, GlobalWorkWithConfig.Config.SystemAttribute("DynamicCallReferenceId"), GlobalWorkWithConfig.Config.SystemAttribute("DynamicCallReferenceDescription"), true);
                }
                else if (att.Name.Name.EndsWith(GlobalWorkWithConfig.Config.OAV("DefinitionDefaultId")))
                {
                    // DefaultId offers only other definition rows of the same parent. The
                    // conditions are one equality line per parent key attribute plus an inequality
                    // that excludes the current id. Example: fatherPK [ProductId] with id
                    // attribute X gives "ProductId = &ProductId ;" and "X <> &X ;" on separate
                    // lines.
                    string conditions = "";
                    foreach (TransactionAttribute parentAtt in fatherPK)
                    {
                        conditions += string.Format("{0} = &{0} ;", parentAtt.Name) + "\r\n";
                    }
                    // Both system subtype attributes are dereferenced directly, so they must exist
                    // in the definition transaction.
                    TransactionAttribute attIdAtt = TransactionOAVAttributeSuffix("Id", trn);
                    TransactionAttribute attCodeAtt = TransactionOAVAttributeSuffix("Code", trn);
                    conditions += string.Format("{0} <> &{0} ;", attIdAtt.Name) + "\r\n";
                    AddDynamicComboControlInfo(att, attIdAtt.Name, attCodeAtt.Name, conditions, true);
                }
            }
        }

        /// <summary>
        /// Adds the first root attribute whose name ends with DefinitionAttributes plus the
        /// Definition&lt;suffix&gt; setting, then stops. If nothing matches, it adds nothing.
        /// Example: the suffix Required reads the DefinitionRequired setting.
        /// </summary>
        private void AddDefinitionSuffixToAttriList(BaseCollection<TransactionAttribute> atts, string attSuffix, Transaction trn)
        {
            string definitionAttProp = GlobalWorkWithConfig.Config.OAV("DefinitionAttributes") + GlobalWorkWithConfig.Config.OAV("Definition" + attSuffix);
            foreach (TransactionAttribute att in trn.Structure.Root.Attributes)
            {
                if (att.Name.EndsWith(definitionAttProp))
                {
                    atts.Add(att);
                    return;
                }
            }
        }

        /// <summary>
        /// Declares the variables used when inserting a row: the system attribute id as a dynamic
        /// combo with an empty item "(Create New)", followed by one variable per key element.
        /// </summary>
        protected virtual void AddGridSectionOAVInsertVariables(SectionElement parentNode, OAVParameters oavParameters)
        {
            InsertVariablesElement variablesElement = new InsertVariablesElement();
            parentNode.InsertVariables = variablesElement;

            //ID
            Artech.Genexus.Common.Objects.Attribute systemIdAtt = Artech.Genexus.Common.Objects.Attribute.Get(parentNode.Instance.Model, GlobalWorkWithConfig.Config.SystemAttribute("OAVAttributeId"));
            // Attribute.Get must find the OAVAttributeId attribute, because its Name and
            // ColumnTitle are read immediately.
            VariableElement attrIdVar = AddBasedOnVariable(variablesElement, systemIdAtt.Name, systemIdAtt.ColumnTitle, true);
            AddDynamicComboControlInfo(attrIdVar, GlobalWorkWithConfig.Config.SystemAttribute("OAVAttributeId"), GlobalWorkWithConfig.Config.SystemAttribute("OAVAttributeCode"), "", true, "(Create New)");

            foreach (PatternInstanceElement oavAttElem in oavParameters.AttributeKeyElements)
            {
                object objectKeyRel = oavAttElem.Attributes[@"name"];
                // Key elements given as attribute objects become variables based on
                // DefinitionPrefix plus the attribute name. The others become domain-typed
                // variables using the element's "domain" object.
                if (objectKeyRel is Artech.Genexus.Common.Objects.Attribute)
                {
                    Artech.Genexus.Common.Objects.Attribute keyAtt = (Artech.Genexus.Common.Objects.Attribute)objectKeyRel;
                    string reference = oavParameters.DefinitionPrefix + keyAtt.Name;
                    AddBasedOnVariable(variablesElement, reference, keyAtt.Title, true);
                }
                else
                {
                    KBObjectReference objectKeyReference = (KBObjectReference)oavAttElem.Attributes[@"nameReference"];
                    string varName = oavParameters.DefinitionPrefix + XmlFix.RemoveGuid(objectKeyReference.KeyString);
                    Artech.Genexus.Common.Objects.Domain domainKey = (Artech.Genexus.Common.Objects.Domain)oavAttElem.Attributes[@"domain"];
                    AddDomainVariable(variablesElement, varName, "", domainKey.Name);
                }
            }
        }

        /// <summary>
        /// Filters the grid by definition class. It adds a filter field on attClass, shown as a
        /// dynamic combo over class codes and descriptions limited to the system object named after
        /// this definition's transaction prefix, and an equality condition built from attClass's
        /// string form.
        /// </summary>
        protected void AddGridSectionOAVFilter(SectionElement parentNode, LayoutElement layoutElement, Transaction trn, Artech.Genexus.Common.Parts.TransactionLevel level, TransactionAttribute attClass)
        {
            FilterElement filterElement = new FilterElement();
            parentNode.Filter = filterElement;

            FilterLayoutElement filterLayoutElement = new FilterLayoutElement();
            layoutElement.Filter = filterLayoutElement;
            FilterAttributesElement filterAttributesNode = filterLayoutElement.Attributes;

            FilterAttributeElement filterAttributeNode = AddFilterAttribute(filterAttributesNode, attClass);

            AddDynamicComboControlInfo(filterAttributeNode, GlobalWorkWithConfig.Config.SystemAttribute("SystemObjectOAVClassCode"), GlobalWorkWithConfig.Config.SystemAttribute("SystemObjectOAVClassDescription"), GlobalWorkWithConfig.Config.SystemAttribute("SystemObjectName") + " = \"" + OAVDefinitionTransactionPrefix(trn) + "\" ;");

            ConditionsElement filterConditionsNode = filterElement.Conditions;
            AddFilterCondition(filterConditionsNode, attClass + " = &" + attClass);
        }

        /// <summary>
        /// Replaces any existing actions with, in order, Insert, Update, Delete, move up, move down
        /// and Enter.
        /// </summary>
        private void AddGridSectionOAVActions(SectionElement parentNode, OAVParameters oavParameters, Transaction parentTrn, Transaction suborTrn, TransactionAttribute attClass, TransactionAttribute attRequired, TransactionAttribute attCategory)
        {
            parentNode.Actions = new ActionsElement();
            ActionsElement actionsElement = parentNode.Actions;

            AddGridSectionOAVInsertAction(oavParameters, actionsElement, parentTrn, suborTrn, attClass);
            AddGridSectionOAVUpdateAction(actionsElement, suborTrn);
            AddGridSectionOAVDeleteAction(actionsElement, suborTrn);
            AddGridSectionOAVMoveAction(actionsElement, suborTrn, "MoveUp");
            AddGridSectionOAVMoveAction(actionsElement, suborTrn, "MoveDown");
            AddGridSectionOAVEnterAction(actionsElement, oavParameters, suborTrn, attRequired, attCategory);
        }

        private void AddGridSectionOAVInsertAction(OAVParameters oavParameters, ActionsElement parentNode, Transaction parentTrn, Transaction suborTrn, TransactionAttribute attClass)
        {
            // The id variable name comes from the configured system attribute and is reused for
            // the post code and both conditional calls.
            string attIdName = GlobalWorkWithConfig.Config.SystemAttribute("OAVAttributeId");

            ActionElement actionElement = new ActionElement();
            parentNode.Actions.Add(actionElement);
            actionElement.Name = "Insert";
            actionElement.ControlType = "Image";
            actionElement.DefinedImages = "Insert";
            actionElement.CallType = "Link";
            actionElement.Target = "New";

            string trnName = suborTrn.Name.Substring(0, suborTrn.Name.IndexOf(GlobalWorkWithConfig.Config.OAV("DefinitionTransaction")));
            string proc = trnName + "OAVAttribute";
            string procOAVAdd = Global.FormatPanelName(GlobalWorkWithConfig.Config.Prefix("Add"), proc, "Add");

            // The post code reads a value for TOAVAttributes and OAVAttributeId through
            // PPEXE_DeSUV01 into SUVValStr, loads it into the id variable, resets it through
            // PPEXE_AcSUV01, and calls the Add procedure when the id is set.
            actionElement.ActionPostCode = "&SUVValStr = PPEXE_DeSUV01.Udp('TOAVAttributes','OAVAttributeId')\r\n&" + attIdName + ".FromString(&SUVValStr)\r\nPPEXE_AcSUV01('TOAVAttributes','OAVAttributeId','')\r\n\r\nIf not &OAVAttributeId.IsEmpty()\r\n    " + procOAVAdd + ".Call(" + AddParametersAsVariables(parentTrn.Structure.Root.PrimaryKey) + " ,&" + attIdName + " " + oavParameters.AttributesKeyAsVariables + ")\r\nEndIf";
            actionElement.ActionConditionalCalls = new ActionConditionalCallsElement();
            // First conditional call: when an id is chosen, it calls the Add procedure, found by
            // qualified name in the subordinate transaction's module. It passes the parent key,
            // the class when present, the id and each key variable.
            ConditionalCallElement conditionalCallElement = actionElement.ActionConditionalCalls.AddConditionalCall();
            conditionalCallElement.Condition = "not &" + attIdName + ".IsEmpty()";
            conditionalCallElement.CallType = "Call";
            conditionalCallElement.GxObject = Procedure.Get(parentNode.Parent.Instance.Model, Global.KBQualifiedName(suborTrn.Module, procOAVAdd));

            conditionalCallElement.Parameters = new ParametersElement();
            // Parent key variables come first and are nullable. The class, id and key parameters
            // are added as not null.
            AddParametersAsVariables(conditionalCallElement.Parameters.Parameters, false, parentTrn.Structure.Root.PrimaryKey);
            if (attClass != null)
            {
                AddParameter(conditionalCallElement.Parameters.Parameters, "&" + attClass.Attribute.Name, false);
            }
            AddParameter(conditionalCallElement.Parameters.Parameters, "&" + attIdName, false);

            string keyReference;
            foreach (PatternInstanceElement oavAttElem in oavParameters.AttributeKeyElements)
            {
                object objectKeyRel = oavAttElem.Attributes[@"name"];
                if (objectKeyRel is Artech.Genexus.Common.Objects.Attribute)
                {
                    keyReference = ((Artech.Genexus.Common.Objects.Attribute)objectKeyRel).Name;
                }
                else
                {
                    keyReference = XmlFix.RemoveGuid(((KBObjectReference)oavAttElem.Attributes[@"nameReference"]).KeyString);
                }
                string varKeyName = oavParameters.DefinitionPrefix + keyReference;
                AddParameter(conditionalCallElement.Parameters.Parameters, "&" + varKeyName, false);
            }

            // Otherwise branch: opens TOAVAttributes in insert mode in a new window, passing
            // TrnMode.Insert and 0.
            conditionalCallElement = actionElement.ActionConditionalCalls.AddConditionalCall();
            conditionalCallElement.Condition = "Otherwise";
            conditionalCallElement.CallType = "Link";
            conditionalCallElement.Target = "New";
            conditionalCallElement.GxObject = Transaction.Get(parentNode.Parent.Instance.Model, Global.PXToolsQualifiedName("TOAVAttributes"));
            conditionalCallElement.Parameters = new ParametersElement();
            AddParameter(conditionalCallElement.Parameters.Parameters, "TrnMode.Insert", false);
            AddParameter(conditionalCallElement.Parameters.Parameters, "0", false);
        }

        /// <summary>
        /// Per-row link that opens the definition transaction itself in update mode, keyed by the
        /// row's primary key variables.
        /// </summary>
        private void AddGridSectionOAVUpdateAction(ActionsElement parentNode, Transaction trn)
        {
            ActionElement actionElement = new ActionElement();
            parentNode.Actions.Add(actionElement);
            actionElement.Name = "Update";
            actionElement.ControlType = "Image";
            actionElement.DefinedImages = "Update";
            actionElement.InGrid = true;
            actionElement.CallType = "Link";
            actionElement.GxObject = trn;

            actionElement.Parameters = new ParametersElement();
            AddParameter(actionElement.Parameters.Parameters, "TrnMode.Update", false);
            AddParametersAsVariables(actionElement.Parameters.Parameters, false, trn.Structure.Root.PrimaryKey);
        }

        /// <summary>
        /// Per-row call to the Delete procedure. Its name is built from the transaction prefix plus
        /// OAVAttribute with the Delete prefix, and it receives the row key.
        /// </summary>
        private void AddGridSectionOAVDeleteAction(ActionsElement parentNode, Transaction trn)
        {
            ActionElement actionElement = new ActionElement();
            parentNode.Actions.Add(actionElement);
            actionElement.Name = "Delete";
            actionElement.ControlType = "Image";
            actionElement.DefinedImages = "Delete";
            actionElement.InGrid = true;
            actionElement.CallType = "Call";

            string trnName = trn.Name.Substring(0, trn.Name.IndexOf(GlobalWorkWithConfig.Config.OAV("DefinitionTransaction")));
            string proc = trnName + "OAVAttribute";
            string procOAVDelete = Global.FormatPanelName(GlobalWorkWithConfig.Config.Prefix("Delete"), proc, "Delete");

            actionElement.GxObject = Procedure.Get(parentNode.Parent.Instance.Model, Global.KBQualifiedName(trn.Module, procOAVDelete));
            actionElement.Parameters = new ParametersElement();
            AddParametersAsVariables(actionElement.Parameters.Parameters, false, trn.Structure.Root.PrimaryKey);
        }

        /// <summary>
        /// Returns the transaction name up to the first occurrence of the DefinitionTransaction
        /// postfix. Several methods compute the same prefix inline, so a change here has to be
        /// repeated there.
        /// </summary>
        private string OAVDefinitionTransactionPrefix(Transaction trn)
        {
            return trn.Name.Substring(0, trn.Name.IndexOf(GlobalWorkWithConfig.Config.OAV("DefinitionTransaction")));
        }

        /// <summary>
        /// The callers pass MoveUp or MoveDown. The action name then becomes MoveMoveUp or
        /// MoveMoveDown and the image is the given action. Remove(0, 4) strips Move, so the last
        /// parameter is Positions.Up or Positions.Down.
        /// </summary>
        private void AddGridSectionOAVMoveAction(ActionsElement parentNode, Transaction trn, string action)
        {
            ActionElement actionElement = new ActionElement();
            parentNode.Actions.Add(actionElement);
            actionElement.Name = "Move" + action;
            actionElement.ControlType = "Image";
            actionElement.DefinedImages = action;
            actionElement.InGrid = true;
            actionElement.CallType = "Call";

            string trnName = OAVDefinitionTransactionPrefix(trn);
            string proc = trnName + "OAVAttribute";
            string procOAVDelete = Global.FormatPanelName(GlobalWorkWithConfig.Config.Prefix("Move"), proc, "Move");

            actionElement.GxObject = Procedure.Get(parentNode.Parent.Instance.Model, Global.KBQualifiedName(trn.Module, procOAVDelete));
            actionElement.Parameters = new ParametersElement();
            AddParametersAsVariables(actionElement.Parameters.Parameters, false, trn.Structure.Root.PrimaryKey);

            AddParameter(actionElement.Parameters.Parameters, "Positions." + action.Remove(0, 4), false);
        }

        /// <summary>
        /// Text action that runs on every row of the grid and calls the Update procedure, named
        /// from the prefix plus OAVAttributes. It passes the key, required and category variables,
        /// and the parent id and value when dependencies are allowed.
        /// </summary>
        private void AddGridSectionOAVEnterAction(ActionsElement parentNode, OAVParameters oavParameters, Transaction trn, TransactionAttribute attRequired, TransactionAttribute attCategory)
        {
            string definitionParentIdAtt = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.OAV("DefinitionParentId");
            string definitionParentValueAtt = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.OAV("DefinitionParentValue");

            ActionElement actionElement = new ActionElement();
            parentNode.Actions.Add(actionElement);
            actionElement.Name = "Enter";
            actionElement.ControlType = "Text";
            actionElement.MultiRowSelection = true;
            actionElement.SaveRows = "Execute on Each Line";
            actionElement.SelectRows = "All Rows";
            actionElement.CallType = "Call";

            string trnName = trn.Name.Substring(0, trn.Name.IndexOf(GlobalWorkWithConfig.Config.OAV("DefinitionTransaction")));
            string proc = trnName + "OAVAttributes";
            string procOAVAdd = Global.FormatPanelName(GlobalWorkWithConfig.Config.Prefix("Update"), proc, "Update");

            actionElement.GxObject = Procedure.Get(parentNode.Parent.Instance.Model, Global.KBQualifiedName(trn.Module, procOAVAdd));

            actionElement.Parameters = new ParametersElement();
            AddParametersAsVariables(actionElement.Parameters.Parameters, false, trn.Structure.Root.PrimaryKey);
            AddParameter(actionElement.Parameters.Parameters, "&" + attRequired.Name, false);
            // attCategory is dereferenced here. The only caller builds actions after confirming
            // that a category attribute was found.
            AddParameter(actionElement.Parameters.Parameters, "&" + attCategory.Name, false);
            if (oavParameters.AllowDependencies)
            {
                AddParameter(actionElement.Parameters.Parameters, "&" + definitionParentIdAtt, false);
                AddParameter(actionElement.Parameters.Parameters, "&" + definitionParentValueAtt, false);
            }
        }

        /// <summary>
        /// Declares the id collection that the Load code iterates and the SUVValStr variable on the
        /// MaxStr domain that the Insert post code uses.
        /// </summary>
        protected virtual void AddGridSectionOAVVariables(SectionElement parentNode, OAVParameters oavParameters)
        {
            string definitionIdAtt = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.OAV("DefinitionId");
            string definitionSystemAtt = oavParameters.DefinitionPrefix + GlobalWorkWithConfig.Config.SystemAttributeSuffix("OAVAttributeSubtypePrefix") + GlobalWorkWithConfig.Config.SystemAttributeSuffix("OAVAttributeId");
            string idAtt = oavParameters.HasDefinitionId ? definitionIdAtt : definitionSystemAtt;

            // The variable is created under idAtt so that BasedOn resolves that attribute. It is
            // then renamed with a Collection suffix and marked as a collection, matching
            // "&<id>Collection" in the Load code.
            VariableElement varElement = AddBasedOnVariable(parentNode.Variables, idAtt, "", true);
            varElement.Name = idAtt + "Collection";
            varElement.Collection = true;

            AddDomainVariable(parentNode.Variables, "SUVValStr", "", "MaxStr");
        }

        /// <summary>
        /// Starts from the related level's name and, while a section with that id exists, tries the
        /// name with 1, 2 and so on appended. Example: with Line and Line1 taken, it tries Line1,
        /// then trims back to Line and returns Line2.
        /// </summary>
        private string MakeTabUniqueId(Artech.Genexus.Common.Parts.TransactionLevel level, Artech.Genexus.Common.Parts.Structure.TransactionLevelRelation subord, ViewElement viewElement)
        {
            int i = 0;
            bool flag = false;
            string candidatedId = subord.RelatedLevel.Name;
            while (viewElement.Sections.FindSection(candidatedId) != null)
            {
                if (flag)
                {
                    // Trims back to the base name before appending the next number, so numbers
                    // replace each other rather than stack, as in Line12.
                    candidatedId = candidatedId.Substring(0, subord.RelatedLevel.Name.Length);
                }
                i++;
                candidatedId = candidatedId + i.ToString();
                flag = true;
            };

            string id = candidatedId;

            return id;
        }

        private void AddActions(SectionElement sectionElement)
        {
            // Replaces any actions with just Update and Delete, added by name.
            sectionElement.Actions = new ActionsElement();
            sectionElement.Actions.AddAction("Update");
            sectionElement.Actions.AddAction("Delete");
        }

        /// <summary>
        /// CalculateRelations maps attributes to the attribute they depend on. An attribute is
        /// added hidden when its dependence is also contained in the level. With a null level every
        /// attribute is added visible.
        /// </summary>
        private void AddTransactionAttributes(AttributesElement attributesElement, Artech.Genexus.Common.Parts.TransactionLevel level, IEnumerable<TransactionAttribute> attris, Artech.Genexus.Common.Parts.AttributeTitle descType)
        {
            IDictionary<TransactionAttribute, Artech.Genexus.Common.Objects.Attribute> dependents = null;
            if (level != null)
            {
                dependents = Artech.Genexus.Common.Parts.DefaultFormHelper.CalculateRelations(level);
            }

            foreach (TransactionAttribute att in attris)
            {
                bool visible = true;
                if (dependents != null && dependents.ContainsKey(att))
                {
                    Artech.Genexus.Common.Objects.Attribute dependence = dependents[att];
                    if (level.ContainsAttribute(dependence, false))
                    {
                        visible = false;
                    }
                }
                AddTransactionAttribute(attributesElement, att, att.GetTitle(descType), visible);
            }
        }

        /// <summary>
        /// Same visibility rule as the AttributesElement overload, but writing into a transaction
        /// attributes collection.
        /// </summary>
        private void AddTransactionAttributes(TransactionAttributesElement attributesElement, Artech.Genexus.Common.Parts.TransactionLevel level, IEnumerable<TransactionAttribute> attris, Artech.Genexus.Common.Parts.AttributeTitle descType)
        {
            IDictionary<TransactionAttribute, Artech.Genexus.Common.Objects.Attribute> dependents = null;
            if (level != null)
            {
                dependents = Artech.Genexus.Common.Parts.DefaultFormHelper.CalculateRelations(level);
            }

            foreach (TransactionAttribute att in attris)
            {
                bool visible = true;
                if (dependents != null && dependents.ContainsKey(att))
                {
                    Artech.Genexus.Common.Objects.Attribute dependence = dependents[att];
                    if (level.ContainsAttribute(dependence, false))
                    {
                        visible = false;
                    }
                }
                AddTransactionAttribute(attributesElement, att, att.GetTitle(descType), visible);
            }
        }

        /// <summary>
        /// Same visibility rule again, writing into a form tab. The OAV transaction form is filled
        /// through this overload.
        /// </summary>
        private void AddTransactionAttributes(TransactionFormTabElement attributesElement, Artech.Genexus.Common.Parts.TransactionLevel level, IEnumerable<TransactionAttribute> attris, Artech.Genexus.Common.Parts.AttributeTitle descType)
        {
            IDictionary<TransactionAttribute, Artech.Genexus.Common.Objects.Attribute> dependents = null;
            if (level != null)
            {
                dependents = Artech.Genexus.Common.Parts.DefaultFormHelper.CalculateRelations(level);
            }

            foreach (TransactionAttribute att in attris)
            {
                bool visible = true;
                if (dependents != null && dependents.ContainsKey(att))
                {
                    Artech.Genexus.Common.Objects.Attribute dependence = dependents[att];
                    if (level.ContainsAttribute(dependence, false))
                    {
                        visible = false;
                    }
                }
                AddTransactionAttribute(attributesElement, att, att.GetTitle(descType), visible);
            }
        }

        /// <summary>
        /// Adds every attribute hidden and without a level. The title is the attribute's column or
        /// contextual title, falling back to its description when descType is neither Column nor
        /// Contextual.
        /// </summary>
        private void AddTransactionAttributesInvisible(AttributesElement attributesNode, IEnumerable<TransactionAttribute> attris, Artech.Genexus.Common.Parts.AttributeTitle descType)
        {
            string title;
            foreach (TransactionAttribute att in attris)
            {
                title = att.Attribute.Description;
                switch (descType)
                {
                    case Artech.Genexus.Common.Parts.AttributeTitle.Column:
                        title = att.Attribute.ColumnTitle;
                        break;

                    case Artech.Genexus.Common.Parts.AttributeTitle.Contextual:
                        title = att.Attribute.ContextualTitleProperty;
                        break;
                }
                AddTransactionAttribute(attributesNode, att, title, false);
            }
        }

        /// <summary>
        /// Adds one variable per attribute, named after it and based on it, with the title chosen
        /// by descType as in AddTransactionAttributesInvisible.
        /// </summary>
        private void AddBasedOnVariables(TransactionAttributesElement attributesNode, IEnumerable<TransactionAttribute> attris, Artech.Genexus.Common.Parts.AttributeTitle descType)
        {
            string title;
            foreach (TransactionAttribute att in attris)
            {
                title = att.Attribute.Description;
                switch (descType)
                {
                    case Artech.Genexus.Common.Parts.AttributeTitle.Column:
                        title = att.Attribute.ColumnTitle;
                        break;

                    case Artech.Genexus.Common.Parts.AttributeTitle.Contextual:
                        title = att.Attribute.ContextualTitleProperty;
                        break;
                }
                AddBasedOnVariable(attributesNode, att.Name, title, true);
            }
        }

        /// <summary>
        /// Form-tab variant of the same rule. The Formula field of the OAV Advanced tab is added
        /// through it.
        /// </summary>
        private void AddBasedOnVariables(TransactionFormTabElement attributesNode, IEnumerable<TransactionAttribute> attris, Artech.Genexus.Common.Parts.AttributeTitle descType)
        {
            string title;
            foreach (TransactionAttribute att in attris)
            {
                title = att.Attribute.Description;
                switch (descType)
                {
                    case Artech.Genexus.Common.Parts.AttributeTitle.Column:
                        title = att.Attribute.ColumnTitle;
                        break;

                    case Artech.Genexus.Common.Parts.AttributeTitle.Contextual:
                        title = att.Attribute.ContextualTitleProperty;
                        break;
                }
                AddBasedOnVariable(attributesNode, att.Name, title, true);
            }
        }

        private void AddBasedOnVariables(AttributesElement attributesNode, IEnumerable<TransactionAttribute> attris, Artech.Genexus.Common.Parts.AttributeTitle descType)
        {
            // Defaults visibility to true.
            AddBasedOnVariables(attributesNode, attris, descType, true);
        }

        /// <summary>
        /// Passes visibility through, which is how the system id column is added hidden.
        /// </summary>
        private void AddBasedOnVariables(AttributesElement attributesNode, IEnumerable<TransactionAttribute> attris, Artech.Genexus.Common.Parts.AttributeTitle descType, bool visible)
        {
            string title;
            foreach (TransactionAttribute att in attris)
            {
                title = att.Attribute.Description;
                switch (descType)
                {
                    case Artech.Genexus.Common.Parts.AttributeTitle.Column:
                        title = att.Attribute.ColumnTitle;
                        break;

                    case Artech.Genexus.Common.Parts.AttributeTitle.Contextual:
                        title = att.Attribute.ContextualTitleProperty;
                        break;
                }
                AddBasedOnVariable(attributesNode, att.Name, title, visible);
            }
        }

        /// <summary>
        /// Insert-variables variant using the same title rule, with every variable visible.
        /// </summary>
        private void AddBasedOnVariables(InsertVariablesElement attributesNode, IEnumerable<TransactionAttribute> attris, Artech.Genexus.Common.Parts.AttributeTitle descType)
        {
            string title;
            foreach (TransactionAttribute att in attris)
            {
                title = att.Attribute.Description;
                switch (descType)
                {
                    case Artech.Genexus.Common.Parts.AttributeTitle.Column:
                        title = att.Attribute.ColumnTitle;
                        break;

                    case Artech.Genexus.Common.Parts.AttributeTitle.Contextual:
                        title = att.Attribute.ContextualTitleProperty;
                        break;
                }
                AddBasedOnVariable(attributesNode, att.Name, title, true);
            }
        }

        /// <summary>
        /// Silently skips a null attribute or a null collection, so a failed lookup upstream adds
        /// nothing.
        /// </summary>
        private void AddTransactionAttribute(TransactionAttributesElement attributesElement, TransactionAttribute att, string description, bool visible)
        {
            if (att != null && attributesElement != null)
            {
                TransactionAttributeElement attElement = attributesElement.AddTransactionAttribute(att.Attribute);
                attElement.Description = description;
                attElement.Visible = visible;
            }
        }

        private void AddTransactionAttribute(TransactionFormTabElement attributesElement, TransactionAttribute att, string description, bool visible)
        {
            if (att != null && attributesElement != null)
            {
                TransactionAttributeElement attElement = attributesElement.AddTransactionAttribute(att.Attribute);
                attElement.Description = description;
                attElement.Visible = visible;
            }
        }

        /// <summary>
        /// Has no null check. Autolink follows the template's AutoLinkAttributes value, compared
        /// with "true" after lowering its case.
        /// </summary>
        private void AddTransactionAttribute(AttributesElement attributesElement, TransactionAttribute att, string description, bool visible)
        {
            AttributeElement attElement = attributesElement.AddAttribute(att.Attribute);
            attElement.Description = description;
            attElement.Visible = visible;
            attElement.Autolink = GlobalWorkWithConfig.Config.Template("AutoLinkAttributes").ToLower() == "true";
        }

        /// <summary>
        /// BasedOn is found by looking up the variable's name as an attribute in the model. The
        /// name must therefore equal an attribute name for the variable to be typed, and callers
        /// that need another name rename it afterwards.
        /// </summary>
        protected VariableElement AddBasedOnVariable(TransactionAttributesElement attributesNode, string name, string description, bool visible)
        {
            VariableElement varElement = new VariableElement();
            attributesNode.Add(varElement);
            varElement.Name = name;
            varElement.Description = description;
            varElement.BasedOn = Artech.Genexus.Common.Objects.Attribute.Get(attributesNode.Instance.Model, name);
            varElement.Visible = visible;
            return varElement;
        }

        protected VariableElement AddBasedOnVariable(TransactionFormTabElement attributesNode, string name, string description, bool visible)
        {
            VariableElement varElement = new VariableElement();
            attributesNode.Add(varElement);
            varElement.Name = name;
            varElement.Description = description;
            varElement.BasedOn = Artech.Genexus.Common.Objects.Attribute.Get(attributesNode.Instance.Model, name);
            varElement.Visible = visible;
            return varElement;
        }

        protected VariableElement AddBasedOnVariable(AttributesElement attributesNode, string name, string description, bool visible)
        {
            VariableElement varElement = new VariableElement();
            attributesNode.Add(varElement);
            varElement.Name = name;
            varElement.Description = description;
            varElement.BasedOn = Artech.Genexus.Common.Objects.Attribute.Get(attributesNode.Instance.Model, name);
            varElement.Visible = visible;
            return varElement;
        }

        /// <summary>
        /// Insert variables reach the model through their parent's instance and are added to its
        /// Variables list.
        /// </summary>
        protected VariableElement AddBasedOnVariable(InsertVariablesElement attributesNode, string name, string description, bool visible)
        {
            VariableElement varElement = new VariableElement();
            attributesNode.Variables.Add(varElement);
            varElement.Name = name;
            varElement.Description = description;
            varElement.BasedOn = Artech.Genexus.Common.Objects.Attribute.Get(attributesNode.Parent.Instance.Model, name);
            varElement.Visible = visible;
            return varElement;
        }

        protected VariableElement AddBasedOnVariable(VariablesElement attributesNode, string name, string description, bool visible)
        {
            VariableElement varElement = new VariableElement();
            attributesNode.Add(varElement);
            varElement.Name = name;
            varElement.Description = description;
            varElement.BasedOn = Artech.Genexus.Common.Objects.Attribute.Get(attributesNode.Parent.Instance.Model, name);
            varElement.Visible = visible;
            return varElement;
        }

        /// <summary>
        /// Creates a domain-typed variable. The domain is looked up by name in the parent's model.
        /// </summary>
        protected VariableElement AddDomainVariable(InsertVariablesElement attributesNode, string name, string description, string domain)
        {
            VariableElement varElement = new VariableElement();
            attributesNode.Variables.Add(varElement);
            varElement.Name = name;
            varElement.Description = description;
            varElement.Domain = Artech.Genexus.Common.Objects.Domain.Get(attributesNode.Parent.Instance.Model, domain);
            return varElement;
        }

        protected VariableElement AddDomainVariable(VariablesElement attributesNode, string name, string description, string domain)
        {
            VariableElement varElement = new VariableElement();
            attributesNode.Add(varElement);
            varElement.Name = name;
            varElement.Description = description;
            varElement.Domain = Artech.Genexus.Common.Objects.Domain.Get(attributesNode.Parent.Instance.Model, domain);
            return varElement;
        }

        /// <summary>
        /// Control info can attach only to attribute, variable or transaction attribute elements.
        /// For any other element type nothing is set and the new element is discarded.
        /// </summary>
        protected void AddComboControlInfo(IPXWorkWithInstanceElement parentNode)
        {
            ControlInfoElement controlInfoElement = new ControlInfoElement();
            if (parentNode as AttributeElement != null)
            {
                ((AttributeElement)parentNode).ControlInfo = controlInfoElement;
            }
            else if (parentNode as VariableElement != null)
            {
                ((VariableElement)parentNode).ControlInfo = controlInfoElement;
            }
            else if (parentNode as TransactionAttributeElement != null)
            {
                ((TransactionAttributeElement)parentNode).ControlInfo = controlInfoElement;
            }
            else
            {
                controlInfoElement = null;
            }

            if (controlInfoElement != null)
            {
                controlInfoElement.ControlType = "Combo Box";
            }
        }

        /// <summary>
        /// The shorter overloads fill in defaults: no conditions, no empty item, and empty item
        /// text left unset.
        /// </summary>
        protected void AddDynamicComboControlInfo(IPXWorkWithInstanceElement parentNode, string itemValue, string itemDescription)
        {
            AddDynamicComboControlInfo(parentNode, itemValue, itemDescription, "", false);
        }

        protected void AddDynamicComboControlInfo(IPXWorkWithInstanceElement parentNode, string itemValue, string itemDescription, string conditions)
        {
            AddDynamicComboControlInfo(parentNode, itemValue, itemDescription, conditions, false);
        }

        protected void AddDynamicComboControlInfo(IPXWorkWithInstanceElement parentNode, string itemValue, string itemDescription, bool emptyItem)
        {
            AddDynamicComboControlInfo(parentNode, itemValue, itemDescription, "", emptyItem);
        }

        protected void AddDynamicComboControlInfo(IPXWorkWithInstanceElement parentNode, string itemValue, string itemDescription, string conditions, bool emptyItem)
        {
            AddDynamicComboControlInfo(parentNode, itemValue, itemDescription, conditions, emptyItem, "");
        }

        /// <summary>
        /// Attaches a dynamic combo. Its item value and item description are looked up as
        /// attributes by name in the element's model.
        /// </summary>
        protected void AddDynamicComboControlInfo(IPXWorkWithInstanceElement parentNode, string itemValue, string itemDescription, string conditions, bool emptyItem, string emptyItemText)
        {
            ControlInfoElement controlInfoElement = new ControlInfoElement();
            if (parentNode as AttributeElement != null)
            {
                ((AttributeElement)parentNode).ControlInfo = controlInfoElement;
            }
            else if (parentNode as VariableElement != null)
            {
                ((VariableElement)parentNode).ControlInfo = controlInfoElement;
            }
            else if (parentNode as TransactionAttributeElement != null)
            {
                ((TransactionAttributeElement)parentNode).ControlInfo = controlInfoElement;
            }
            else
            {
                controlInfoElement = null;
            }

            if (controlInfoElement != null)
            {
                controlInfoElement.ControlType = "Dynamic Combo Box";
                controlInfoElement.ItemValue = Artech.Genexus.Common.Objects.Attribute.Get(parentNode.Instance.Model, itemValue);
                controlInfoElement.ItemDescription = Artech.Genexus.Common.Objects.Attribute.Get(parentNode.Instance.Model, itemDescription);
                controlInfoElement.Conditions = conditions;
                controlInfoElement.EmptyItem = emptyItem;
                // An empty emptyItemText leaves the element's own default text unchanged.
                if (emptyItemText != string.Empty)
                {
                    controlInfoElement.EmptyItemText = emptyItemText;
                }
            }
        }

        /// <summary>
        /// Attaches a check box with the given checked and unchecked values and title, using the
        /// same element-type dispatch as the combo helpers.
        /// </summary>
        protected void AddCheckBoxControlInfo(IPXWorkWithInstanceElement parentNode, string checkedValue, string uncheckValue, string controlTitle)
        {
            ControlInfoElement controlInfoElement = new ControlInfoElement();
            if (parentNode as AttributeElement != null)
            {
                ((AttributeElement)parentNode).ControlInfo = controlInfoElement;
            }
            else if (parentNode as VariableElement != null)
            {
                ((VariableElement)parentNode).ControlInfo = controlInfoElement;
            }
            else if (parentNode as TransactionAttributeElement != null)
            {
                ((TransactionAttributeElement)parentNode).ControlInfo = controlInfoElement;
            }
            else
            {
                controlInfoElement = null;
            }

            if (controlInfoElement != null)
            {
                controlInfoElement.ControlType = "Check Box";
                controlInfoElement.CheckedValue = checkedValue;
                controlInfoElement.UncheckValue = uncheckValue;
                controlInfoElement.ControlTitle = controlTitle;
            }
        }

        /// <summary>
        /// No father key is given, so every key parameter of the transaction is nullable.
        /// </summary>
        public void AddTrn(Transaction trn, SectionElement node)
        {
            AddTrn(trn, node, new List<TransactionAttribute>());
        }

        private void AddParameters(ICollection<ParameterElement> parametersElement, bool addMode, IList<TransactionAttribute> attris)
        {
            AddParameters(parametersElement, addMode, attris, null);
        }

        /// <summary>
        /// &amp;Mode is added first when addMode is set. Each attribute is nullable unless an
        /// attribute with the same name is in notNullAttris. Matching is by name, so distinct
        /// attribute objects with equal names also count.
        /// </summary>
        private void AddParameters(ICollection<ParameterElement> parametersElement, bool addMode, IList<TransactionAttribute> attris, IList<TransactionAttribute> notNullAttris)
        {
            if (addMode)
            {
                AddParameter(parametersElement, "&Mode", true);
            }
            bool nullAttri;
            foreach (TransactionAttribute att in attris)
            {
                nullAttri = true;
                if (notNullAttris != null)
                {
                    foreach (TransactionAttribute notNullAtt in notNullAttris)
                    {
                        if (att.Name == notNullAtt.Name)
                        {
                            nullAttri = false;
                        }
                    }
                }
                AddParameter(parametersElement, att.Name, nullAttri);
            }
        }

        private void AddParametersAsVariables(ICollection<ParameterElement> parametersElement, bool addMode, IList<TransactionAttribute> attris)
        {
            AddParametersAsVariables(parametersElement, addMode, attris, null);
        }

        /// <summary>
        /// Same as AddParameters, but it prefixes each name with &amp; so values are passed from
        /// variables rather than attributes.
        /// </summary>
        private void AddParametersAsVariables(ICollection<ParameterElement> parametersElement, bool addMode, IList<TransactionAttribute> attris, IList<TransactionAttribute> notNullAttris)
        {
            if (addMode)
            {
                AddParameter(parametersElement, "&Mode", true);
            }
            bool nullAttri;
            foreach (TransactionAttribute att in attris)
            {
                nullAttri = true;
                if (notNullAttris != null)
                {
                    foreach (TransactionAttribute notNullAtt in notNullAttris)
                    {
                        if (att.Name == notNullAtt.Name)
                        {
                            nullAttri = false;
                        }
                    }
                }
                AddParameter(parametersElement, "&" + att.Name, nullAttri);
            }
        }

        /// <summary>
        /// Builds a separated list for generated code. Example: [ProductId, LineId] gives
        /// "&amp;ProductId ,&amp;LineId", and an empty list gives an empty string.
        /// </summary>
        private string AddParametersAsVariables(IList<TransactionAttribute> attris)
        {
            string parameters = "";
            bool commaRequired = true;
            foreach (TransactionAttribute att in attris)
            {
                if (commaRequired == false)
                {
                    parameters += " ,";
                }
                else
                {
                    commaRequired = false;
                }
                parameters += "&" + att.Name;
            }
            return parameters;
        }


        /// <summary>
        /// Transaction, view and action calls use ParameterElement. The overload below builds
        /// CalledCallerParameterElement for explicit section parameters.
        /// </summary>
        private void AddParameter(ICollection<ParameterElement> parametersElement, string parValue, bool nullAttri)
        {
            ParameterElement param = new ParameterElement();
            param.Name = parValue;
            param.Null = nullAttri;
            parametersElement.Add(param);
        }

        private void AddParameter(ICollection<CalledCallerParameterElement> parametersElement, string parValue, bool nullAttri)
        {
            CalledCallerParameterElement param = new CalledCallerParameterElement();
            param.Name = parValue;
            param.Null = nullAttri;
            parametersElement.Add(param);
        }

        /// <summary>
        /// Replaces every &lt;Object&gt; in the label. Example: "View &lt;Object&gt;" with Customer
        /// gives "View Customer", and a label without the token comes back unchanged.
        /// </summary>
        private string FormatString(string formatStr, string obj)
        {
            return formatStr.Replace("<Object>", obj);
        }
    }

}
