/*
 * Defines the shared vocabulary of the synchronization pattern. Two interfaces let each element of
 * the instance tree and of the settings tree reach its root object and its parent, and copy
 * itself. The rest are string constants for element names, child names and attribute names.
 * Instance names come in two spellings: InstanceElements uses PascalCase, while InstanceChildren
 * and InstanceAttributes mostly use camelCase, nested in classes named after the owning element.
 * Settings names are PascalCase throughout. PXSynchronizationCustomType.SDT is a const, so
 * CustomTypeSupport can use it directly as a switch label.
 */
using System;
using System.Collections.Generic;

namespace SyriVia.Patterns.PXSynchronization
{
	#region Interfaces

	/// <summary>
	/// Nodes of an instance tree: Instance gives the root instance object, Parent the enclosing
	/// element, and Clone returns a copy typed as this interface.
	/// </summary>
	public interface IPXSynchronizationInstanceElement
	{
		PXSynchronizationInstance Instance { get; }

		IPXSynchronizationInstanceElement Parent
		{
			get;
		}

		IPXSynchronizationInstanceElement Clone();
	}

	/// <summary>
	/// Settings-side counterpart of IPXSynchronizationInstanceElement, with the same three members
	/// built on PXSynchronizationSettings.
	/// </summary>
	public interface IPXSynchronizationSettingsElement
	{
		PXSynchronizationSettings Settings { get; }

		IPXSynchronizationSettingsElement Parent
		{
			get;
		}

		IPXSynchronizationSettingsElement Clone();
	}

	#endregion

	#region Constants

	/// <summary>
	/// List of Elements in PXSynchronization instance
	/// </summary>
	public static class InstanceElements
	{
		/// <summary>
		/// These element names are not interchangeable with the child names in InstanceChildren:
		/// InstanceElements.TableKeys is "TableKeys", while InstanceChildren.Instance.TableKeys is
		/// "tableKeys".
		/// </summary>
		public const string Instance = "Instance";
		public const string TableKeys = "TableKeys";
		public const string GlobalKeys = "GlobalKeys";
        /// <summary>
        /// ParentKeys and EntityKeys sit beside GlobalKeys and PublicKeys as the four key groups,
        /// the same four that InstanceChildren.TableKeys lists as children.
        /// </summary>
        public const string ParentKeys = "ParentKeys";
        public const string EntityKeys = "EntityKeys";
		public const string PublicKeys = "PublicKeys";
		public const string RecordDescription = "RecordDescription";
		public const string Attribute = "Attribute";
		public const string Attributes = "Attributes";
		/// <summary>
		/// SubordinateEntities and ForeignEntities both contain elements named Entity.
		/// </summary>
		public const string SubordinateEntities = "SubordinateEntities";
		public const string ForeignEntities = "ForeignEntities";
		public const string Entity = "Entity";
		public const string Import = "Import";
		public const string ImportProcedure = "ImportProcedure";
		public const string ImportCodes = "ImportCodes";
		public const string ImportCode = "ImportCode";
		public const string DeleteProcedure = "DeleteProcedure";
		public const string AddDeletedRecordProcedure = "AddDeletedRecordProcedure";
		public const string ReturnPositionAttributeProcedure = "ReturnPositionAttributeProcedure";
        public const string Export = "Export";
        
        /// <summary>
        /// IterationProcedures and ExportProcedure are listed in InstanceChildren.Export as the two
        /// children of Export.
        /// </summary>
        public const string IterationProcedures = "IterationProcedures";
        public const string ExportProcedure = "ExportProcedure";
        public const string IterationProcedure = "IterationProcedure";
        public const string Parameters = "Parameters";
        public const string Parameter = "Parameter";
        public const string ExportConditions = "ExportConditions";
        /// <summary>
        /// Both condition lists use the single Condition element name.
        /// </summary>
        public const string ExistingRecordsConditions = "ExistingRecordsConditions";
        public const string DeletedRecordsConditions = "DeletedRecordsConditions";
        public const string Condition = "Condition";
        public const string ExportCodes = "ExportCodes";
        public const string ExportCode = "ExportCode";
        public const string Variables = "Variables";
		/// <summary>
		/// Variables appears as a child of both IterationProcedure and ImportProcedure in
		/// InstanceChildren.
		/// </summary>
		public const string Variable = "Variable";

    }

	/// <summary>
	/// List of InstanceChildren
	/// </summary>
	public static class InstanceChildren
	{
		/// <summary>
		/// Children of the root Instance element. The subordinate list is spelled
		/// subordinatedEntities here, while the element name in InstanceElements is
		/// SubordinateEntities.
		/// </summary>
		public static class Instance
		{
			public const string TableKeys = "tableKeys";
			public const string RecordDescription = "recordDescription";
			public const string Attributes = "attributes";
			public const string SubordinatedEntities = "subordinatedEntities";
			public const string ForeignEntities = "foreignEntities";
			public const string Export = "export";
			public const string Import = "import";
		}

		/// <summary>
		/// The generator adds one default entry to the export's IterationProcedures list.
		/// </summary>
		public static class Export
        {
			public const string IterationProcedures = "iterationProcedures";
			public const string ExportProcedure = "exportProcedure";
        }

        /// <summary>
        /// The generator fills GlobalKeys, ParentKeys and EntityKeys from the transaction's primary
        /// key and from the parent entity's keys.
        /// </summary>
        public static class TableKeys
        {
            public const string GlobalKeys = "globalKeys";
            public const string ParentKeys = "parentKeys";
            public const string EntityKeys = "entityKeys";
			public const string PublicKeys = "publicKeys";
        }

		public static class IterationProcedures
		{
			public const string IterationProcedure = "iterationProcedure";
		}

		/// <summary>
		/// Child names inside a single iteration procedure. Codes and Variables share their strings
		/// with the children of ImportProcedure.
		/// </summary>
		public static class IterationProcedure
		{
			public const string Parameters = "parameters";
			public const string Conditions = "conditions";
			public const string Codes = "codes";
			public const string Variables = "variables";
		}

		public static class Parameters
		{
			public const string Parameter = "parameter";
		}

		/// <summary>
		/// Both condition lists name their items "condition", so only the enclosing list tells
		/// existing-record conditions apart from deleted-record conditions.
		/// </summary>
		public static class ExportConditions
		{
			public const string ExistingRecordsConditions = "existingRecordsConditions";
			public const string DeletedRecordsConditions = "deletedRecordsConditions";
		}

		public static class ExistingRecordsConditions
		{
			public const string Condition = "condition";
		}

		public static class DeletedRecordsConditions
		{
			public const string Condition = "condition";
		}

		/// <summary>
		/// Export code lists name items "code", the same string as ImportCodes.Code.
		/// </summary>
		public static class ExportCodes
		{
			public const string Code = "code";
		}

		public static class Variables
		{
			public const string Variable = "variable";
		}

		/// <summary>
		/// Every key group, and the Attributes list further down, names its items "attribute".
		/// </summary>
		public static class GlobalKeys
        {
            public const string Attribute = "attribute";
        }

        public static class ParentKeys
        {
            public const string Attribute = "attribute";
        }

        public static class EntityKeys
        {
            public const string Attribute = "attribute";
        }

		public static class PublicKeys
		{
			public const string Attribute = "attribute";
		}

        public static class Attributes
        {
            public const string Attribute = "attribute";
        }

        /// <summary>
        /// Subordinate and foreign entity lists both use "entity". Each entity carries its own keys
        /// child, given by Entity.Keys.
        /// </summary>
        public static class SubordinateEntities
        {
            public const string Entity = "entity";
        }

        public static class ForeignEntities
        {
            public const string Entity = "entity";
        }

        public static class Entity
        {
            public const string Keys = "keys";
        }

        /// <summary>
        /// The four procedure kinds under Import, with the same words as the matching
        /// InstanceElements names but starting in lower case.
        /// </summary>
        public static class Import
        {
            public const string ImportProcedure = "importProcedure";
            public const string DeleteProcedure = "deleteProcedure";
            public const string AddDeletedRecordProcedure = "addDeletedRecordProcedure";
            public const string ReturnPositionAttributeProcedure = "returnPositionAttributeProcedure";
        }

        /// <summary>
        /// An import procedure holds codes and variables. Unlike IterationProcedure, it lists no
        /// parameters or conditions children.
        /// </summary>
        public static class ImportProcedure
        {
            public const string Codes = "codes";
            public const string Variables = "variables";
        }

        public static class ImportCodes
        {
            public const string Code = "code";
        }



    }

    /// <summary>
    /// List of Elements in PXSynchronization Settings
    /// </summary>
    public static class SettingsElements
    {
        /// <summary>
        /// Settings element names. SettingsChildren.Config repeats eight of them with identical
        /// values, so the two classes must be changed together.
        /// </summary>
        public const string Config            = "Config";
        public const string Template          = "Template";
        public const string Attributes        = "Attributes";
        public const string Prefixs           = "Prefixs";
        public const string Labels            = "Labels";
        public const string GlobalTables      = "GlobalTables";
        public const string Table             = "Table";
		public const string SystemAttributes  = "SystemAttributes";
		public const string SystemDomains     = "SystemDomains";
		public const string SystemSDTs        = "SystemSDTs";
	}

	/// <summary>
	/// List of SettingsChildren
	/// </summary>
	public static class SettingsChildren
	{
		/// <summary>
		/// The eight sections under Config, each with the same string as its SettingsElements
		/// constant.
		/// </summary>
		public static class Config
		{
			public const string Template = "Template";
			public const string Attributes = "Attributes";
			public const string Prefixs = "Prefixs";
			public const string Labels = "Labels";
			public const string GlobalTables = "GlobalTables";
			public const string SystemAttributes = "SystemAttributes";
			public const string SystemDomains = "SystemDomains";
			public const string SystemSDTs = "SystemSDTs";
		}
		/// <summary>
		/// Each global table entry is a Table element. The generator reads the primary keys of
		/// these tables to decide which keys count as global.
		/// </summary>
		public static class GlobalTables
		{
			public const string Table = "Table";
		}
	}

    /// <summary>
    /// List of Attributes in PXSynchronization Instance
    /// </summary>
    public static class InstanceAttributes
    {
        /// <summary>
        /// Attributes of the root Instance element. The generator sets the instance's Hierarchy to
        /// "Main" or "Subordinated", and sets AttributesPrefix from an updated-date-time or
        /// updated-node attribute name.
        /// </summary>
        public static class Instance
        {
            public const string Hierarchy = "hierarchy";
            public const string AllowDelete = "allowDelete";
            public const string AttributesPrefix = "attributesPrefix";
            public const string SupportUpdatedDateTime = "supportUpdatedDateTime";
            public const string SupportUpdatedNodeId = "supportUpdatedNodeId";
            public const string TableVirtualName = "tableVirtualName";
        }

        /// <summary>
        /// Several attributes come as a value plus Reference pair: name/nameReference,
        /// table/tableReference, descriptionAttribute/descriptionAttributeReference,
        /// domain/domainReference and basedOn/basedOnReference. When one side is renamed, keep its
        /// partner in step.
        /// </summary>
        public static class Attribute
        {
            public const string Name = "name";
            public const string NameReference = "nameReference";
        }


        public static class Entity
        {
            public const string Table = "table";
            public const string TableReference = "tableReference";
        }

        public static class RecordDescription
        {
            public const string Value = "value";
        }

        public static class Condition
        {
            public const string Value = "value";
        }

        public static class Import
        {
            public const string DescriptionAttribute = "descriptionAttribute";
            public const string DescriptionAttributeReference = "descriptionAttributeReference";
        }

        /// <summary>
        /// Attributes of one iteration procedure. The generator sets DateRangeFilter to false when
        /// no attribute ends with the updated-date-time suffix.
        /// </summary>
        public static class IterationProcedure
        {
            public const string Name = "name";
            public const string DateRangeFilter = "dateRangeFilter";
            public const string CommunicationNodeCheck = "communicationNodeCheck";
            public const string BaseTable = "baseTable";
        }

        public static class Parameter
        {
            public const string Name = "name";
        }

        /// <summary>
        /// ExportCode and ImportCode (further down) use the same three attribute names: type, name
        /// and data.
        /// </summary>
        public static class ExportCode
        {
            public const string Type = "type";
            public const string Name = "name";
            public const string Data = "data";
        }

        /// <summary>
        /// Attributes of an import procedure: the code that precedes it, a condition, and the text
        /// and type of the message it reports.
        /// </summary>
        public static class ImportProcedure
        {
            public const string PreviousCode = "previousCode";
            public const string Condition = "condition";
            public const string ErrorMessage = "errorMessage";
            public const string MessageType = "messageType";
        }

        public static class ImportCode
        {
            public const string Type = "type";
            public const string Name = "name";
            public const string Data = "data";
        }

        /// <summary>
        /// Variable attributes. SDT is the only all-uppercase value among the instance attribute
        /// names, and it matches the string of PXSynchronizationCustomType.SDT.
        /// </summary>
        public static class Variable
        {
            public const string Name = "name";
            public const string Description = "description";
            public const string Domain = "domain";
            public const string DomainReference = "domainReference";
            public const string BasedOn = "basedOn";
            public const string BasedOnReference = "basedOnReference";
            public const string SDT = "SDT";
            public const string DataType = "dataType";
            public const string Length = "length";
            public const string Decimals = "decimals";
            public const string Signed = "signed";
            public const string Collection = "collection";
            public const string Dimension = "dimension";
            public const string Rows = "rows";
            public const string Columns = "columns";
        }


    }

    /// <summary>
    /// List of Attributes in PXSynchronization Settings
    /// </summary>

    public static class SettingsAttributes
    {
        /// <summary>
        /// These template switches use the same words as the instance attributes
        /// supportUpdatedDateTime and supportUpdatedNodeId, but start with a capital letter.
        /// </summary>
        public static class Template
        {
            public const string GenerateStructure = "GenerateStructure";
            public const string SupportUpdatedDateTime = "SupportUpdatedDateTime";
            public const string SupportUpdatedNodeId = "SupportUpdatedNodeId";
        }

        /// <summary>
        /// The generator reads settings properties named UpdatedDateTimeSuffix and
        /// UpdatedNodeSuffix. It uses them to pick out attributes that stay off the instance
        /// attribute list and that set AttributesPrefix.
        /// </summary>
        public static class Attributes
        {
            public const string UpdatedDateTimeSuffix = "UpdatedDateTimeSuffix";
            public const string UpdatedNodeSuffix = "UpdatedNodeSuffix";
            public const string UpdatedNodeFunction = "UpdatedNodeFunction";
        }

        /// <summary>
        /// Keys of the Prefixs section, spelled the same way in SettingsElements and
        /// SettingsChildren.
        /// </summary>
        public static class Prefixs
        {
            public const string NamingConvention = "NamingConvention";
            public const string ExportIteration = "ExportIteration";
            public const string ExportRecord = "ExportRecord";
            public const string ImportRecords = "ImportRecords";
            public const string EntitySDT = "EntitySDT";
            public const string DeleteRecord = "DeleteRecord";
            public const string AddDeletedRecord = "AddDeletedRecord";
            public const string ReturnPositionAttribute = "ReturnPositionAttribute";
        }

        /// <summary>
        /// Keys for the eight record-level result messages. They run from record created, updated
        /// and deleted, through newer-local-record cases, to the three sub-level import outcomes.
        /// </summary>
        public static class Labels
        {
			public const string RecordSuccessfullyCreated = "RecordSuccessfullyCreated";
			public const string RecordSuccessfullyUpdated = "RecordSuccessfullyUpdated";
			public const string RecordSuccessfullyDeleted = "RecordSuccessfullyDeleted";
			public const string RecordLocalToUpdateIsNewer = "RecordLocalToUpdateIsNewer";
			public const string RecordLocalToDeleteIsNewer = "RecordLocalToDeleteIsNewer";
			public const string RecordSubLevelImportedSuccessfully = "RecordSubLevelImportedSuccessfully";
			public const string RecordSubLevelImportedWithErrors = "RecordSubLevelImportedWithErrors";
			public const string RecordSubLevelImportedWithWarnings = "RecordSubLevelImportedWithWarnings";
        }


		/// <summary>
		/// Names of the four system domains, followed by the single system SDT in SystemSDTs.
		/// </summary>
		public static class SystemDomains
		{
			public const string SynchronizationNodeId = "SynchronizationNodeId";
			public const string SynchronizationTables = "SynchronizationTables";
			public const string SynchronizationMessageType = "SynchronizationMessageType";
			public const string SynchronizationLog = "SynchronizationLog";
		}

		public static class SystemSDTs
		{
			public const string SynchronizationEntityLog = "SynchronizationEntityLog";
		}

		/// <summary>
		/// Deleted-record system attributes: ten numbered id slots, Id1 to Id10, alongside prefix,
		/// table id, description, date-time and node id, fifteen names in all.
		/// </summary>
		public static class SystemAttributes
        {
            public const string SynchronizationDeletedRecordPrefix = "SynchronizationDeletedRecordPrefix";
            public const string SynchronizationDeletedRecordTableId = "SynchronizationDeletedRecordTableId";
            public const string SynchronizationDeletedRecordId1 = "SynchronizationDeletedRecordId1";
            public const string SynchronizationDeletedRecordId2 = "SynchronizationDeletedRecordId2";
            public const string SynchronizationDeletedRecordId3 = "SynchronizationDeletedRecordId3";
            public const string SynchronizationDeletedRecordId4 = "SynchronizationDeletedRecordId4";
            public const string SynchronizationDeletedRecordId5 = "SynchronizationDeletedRecordId5";
            public const string SynchronizationDeletedRecordId6 = "SynchronizationDeletedRecordId6";
            public const string SynchronizationDeletedRecordId7 = "SynchronizationDeletedRecordId7";
            public const string SynchronizationDeletedRecordId8 = "SynchronizationDeletedRecordId8";
            public const string SynchronizationDeletedRecordId9 = "SynchronizationDeletedRecordId9";
            public const string SynchronizationDeletedRecordId10 = "SynchronizationDeletedRecordId10";
            public const string SynchronizationDeletedRecordDescription = "SynchronizationDeletedRecordDescription";
            public const string SynchronizationDeletedRecordDateTime = "SynchronizationDeletedRecordDateTime";
            public const string SynchronizationDeletedRecordNodeId = "SynchronizationDeletedRecordNodeId";
        }

        /// <summary>
        /// Table element attributes, again a Name and NameReference pair.
        /// </summary>
        public static class Table
        {
            public const string Name = "Name";
            public const string NameReference = "NameReference";
        }


    }

	#endregion

	#region Pattern SDTs custom types
	public static class PXSynchronizationCustomType
	{
		/// <summary>
		/// CustomTypeSupport.GetTypeEditor compares typeId against this value, so changing it
		/// changes which id returns the SDT editor.
		/// </summary>
		public const string SDT = "SDT";
	}
	#endregion

}
