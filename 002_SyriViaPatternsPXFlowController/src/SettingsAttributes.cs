/*
 * Attribute keys for settings elements, grouped by element; unlike the instance keys, they start
 * with a capital letter. As in InstanceAttributes, several groups reuse Name.
 */
using System;
using Artech.Common;

namespace SyriVia.Patterns.PXFlowController
{
	public static class SettingsAttributes
	{
		public static class Prefixs
		{
			public const string NamingConvention = "NamingConvention";
			public const string Controller = "Controller";
		}
		
		public static class MasterPages
		{
			public const string WebPanel = "WebPanel";
			/// <summary>
			/// Each value key comes paired with a Reference key, here and in
			/// TemplateWebSmartDevice, and the two are stored as separate attributes.
			/// </summary>
			public const string WebPanelReference = "WebPanelReference";
		}
		
		public static class ThemeClasses
		{
			public const string Label = "Label";
			public const string LabelTable = "LabelTable";
		}
		
		public static class Labels
		{
			public const string Processing = "Processing";
		}
		
		public static class ContextVariable
		{
			public const string Name = "Name";
			public const string BasedOn = "BasedOn";
			public const string Type = "Type";
			/// <summary>
			/// Each ContextVariable element stores its five values under these keys.
			/// </summary>
			public const string LoadProcedure = "LoadProcedure";
			public const string Platform = "Platform";
		}
		
		
		public static class DefaultTemplateGroup
		{
			public const string Name = "Name";
		}
		
		public static class TemplateWebSmartDevice
		{
			public const string Web = "Web";
			public const string WebReference = "WebReference";
			public const string SmartDevice = "SmartDevice";
			public const string SmartDeviceReference = "SmartDeviceReference";
		}
		
		public static class TemplatesGroup
		{
			public const string Name = "Name";
		}
		
	}
}
