/*
 * Upgrades saved pattern instance data from older versions. ConvertBeforeRead edits the raw
 * XmlDocument before loading: it changes "Subrutine" values to "Subroutine", turns gxObject names
 * into type-prefixed references by looking them up in the KB model, and moves per-level code
 * attributes into codes/code child elements. ConvertAfterRead runs later on the loaded
 * PatternInstance, rewriting variable SDT attributes and giving maximized columns a 100% height.
 * Each step runs only when the upgrade crosses its version, steps run in ascending version order,
 * and each method returns true if any of its steps ran.
 */
using System.Linq;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Common.Properties;
using Artech.Genexus.Common;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;
using SyriVia.Patterns.PXTools.Helper;
using System;
using Artech.Genexus.Common.Objects;

namespace SyriVia.Patterns.PXComposer.Custom
{
	internal class PXComposerInstanceVersionAdapter : PatternInstanceVersionAdapter
	{
		#region Conversion Before Read
		/// <summary>
		/// A step runs only when fromVersion is below its threshold and toVersion reaches it, so
		/// one call can run several steps; for example, 102.19 to 102.20.2 runs all three groups,
		/// while 102.20.0 to 102.20.2 skips the first. Within the first group the callType rename
		/// must come before the gxObject conversion, so that old "Subrutine" calls reach the
		/// "Subroutine" case there.
		/// </summary>
		protected override bool ConvertBeforeRead(PatternBaseData settings, XmlDocument document, Version fromVersion, Version toVersion)
		{
			bool changed = false;
			if (fromVersion < new Version(102, 20, 0) && toVersion >= new Version(102, 20, 0))
			{
				SubrutinesToSubroutine(document);
				NodesWithGXObjectToReference(document, settings.Model);
				NodesAttributesCodeToCodesNode(document);
				changed = true;
			}
			if (fromVersion < new Version(102, 20, 1) && toVersion >= new Version(102, 20, 1))
			{
				CodeSubrutinesToSubroutine(document);
				changed = true;
			}
			if (fromVersion < new Version(102, 20, 2) && toVersion >= new Version(102, 20, 2))
			{
				EmbeddedsWithGXObjectToReference(document, settings.Model);
				changed = true;
			}
			// True when at least one step ran, whether or not the document content actually
			// differed.
			return changed;
		}

		void EmbeddedsWithGXObjectToReference(XmlDocument document, KBModel model)
		{
			foreach (XmlNode node in document.SelectNodes("//embedded"))
				EmbeddedWithGXObjectToReference(node, model);
		}

		/// <summary>
		/// Unlike the call-node variant, a non-empty embedded reference is always rewritten: a
		/// found object gives its Type text, a hyphen and the original name, and an unfound one
		/// gets the GXType.Empty prefix instead.
		/// </summary>
		void EmbeddedWithGXObjectToReference(XmlNode node, KBModel model)
		{
			string gxObjectName = Global.AttributeValue(node, "gxObject");
			if (gxObjectName != string.Empty)
			{
				QualifiedName qualGxObjected = Global.KBQualifiedName(gxObjectName);
				// Lookup order is web panel, procedure, transaction, then report; the first match
				// wins, so a name shared by two kinds resolves to the earlier kind.
				KBObject gxObject = WebPanel.Get(model, qualGxObjected);
				if (gxObject == null)
				{
					gxObject = Procedure.Get(model, qualGxObjected);
					if (gxObject == null)
					{
						gxObject = Transaction.Get(model, qualGxObjected);
						if (gxObject == null)
						{
							gxObject = Report.Get(model, qualGxObjected);
						}
					}
				}

				if (gxObject != null)
					node.Attributes["gxObject"].Value = gxObject.Type.ToString() + "-" + gxObjectName;
				else
					node.Attributes["gxObject"].Value = Global.GXType.Empty.ToString() + "-" + gxObjectName;
			}
		}


		void CodeSubrutinesToSubroutine(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//code"))
			{
				CodeTypeSubrutineToSubroutine(node);
			}
		}

		/// <summary>
		/// Only the exact value "Subrutine" is changed; any other value is left alone.
		/// </summary>
		void CodeTypeSubrutineToSubroutine(XmlNode node)
		{
			if (Global.AttributeValue(node, "type") == "Subrutine")
				node.Attributes["type"].Value = "Subroutine";
		}

		/// <summary>
		/// Covers the four call-bearing node kinds, action, actionConditionalCall, confirm and
		/// response, at any depth.
		/// </summary>
		void SubrutinesToSubroutine(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//action"))
				CallTypeSubrutineToSubroutine(node);
			foreach (XmlNode node in document.SelectNodes("//actionConditionalCall"))
				CallTypeSubrutineToSubroutine(node);
			foreach (XmlNode node in document.SelectNodes("//confirm"))
				CallTypeSubrutineToSubroutine(node);
			foreach (XmlNode node in document.SelectNodes("//response"))
				CallTypeSubrutineToSubroutine(node);
		}

		void CallTypeSubrutineToSubroutine(XmlNode node)
		{
			if (Global.AttributeValue(node, "callType") == "Subrutine")
				node.Attributes["callType"].Value = "Subroutine";
		}

		void NodesWithGXObjectToReference(XmlDocument document, KBModel model)
		{
			foreach (XmlNode node in document.SelectNodes("//action"))
				NodeWithGXObjectToReference(node, model);
			foreach (XmlNode node in document.SelectNodes("//actionConditionalCall"))
				NodeWithGXObjectToReference(node, model);
			foreach (XmlNode node in document.SelectNodes("//confirm"))
				NodeWithGXObjectToReference(node, model);
			foreach (XmlNode node in document.SelectNodes("//response"))
				NodeWithGXObjectToReference(node, model);
		}

		/// <summary>
		/// Rewrites one call node's reference according to its callType; a node with an empty
		/// gxObject is skipped.
		/// </summary>
		void NodeWithGXObjectToReference(XmlNode node, KBModel model)
		{
			string gxObjectName = Global.AttributeValue(node, "gxObject");
			if (gxObjectName != string.Empty)
			{
				string callType = Global.AttributeValue(node, "callType");
				// A node with no callType is treated as a Link.
				if (callType == string.Empty) callType = "Link";

				//search the object in the model
				KBObject gxObject = null;
				// Subroutine and any other callType skip the model search, leaving gxObject null.
				if (callType == "Link" || callType == "Call" ||
					callType == "Prompt" || callType == "External Link" || callType == "Submit")
				{
					QualifiedName qualGxObjected = Global.KBQualifiedName(gxObjectName);
					gxObject = WebPanel.Get(model, qualGxObjected);
					if (gxObject == null)
					{
						gxObject = Procedure.Get(model, qualGxObjected);
						if (gxObject == null)
						{
							gxObject = Transaction.Get(model, qualGxObjected);
							if (gxObject == null)
							{
								gxObject = Report.Get(model, qualGxObjected);
							}
						}
					}
				}

				switch (callType)
				{
					case "Link":
					case "Call":
					case "Submit":
					case "Prompt":
						// For these types an object that is not found leaves gxObject unchanged,
						// unlike External Link and embedded nodes.
						if (gxObject != null)
							node.Attributes["gxObject"].Value = gxObject.Type.ToString() + "-" + gxObjectName;
						break;
					// The gxObject attribute itself is kept; the reference goes into a new
					// externalObject attribute, typed when the object was found, otherwise the
					// bare name.
					case "External Link":
						XmlAttribute typeAttr = node.OwnerDocument.CreateAttribute("externalObject");
						if(gxObject != null)
							typeAttr.Value = gxObject.Type.ToString() + "-" + gxObjectName;
						else
							typeAttr.Value = gxObjectName;
						node.Attributes.Append(typeAttr);
						break;
					// The name is copied into a new subroutine attribute and gxObject stays as is;
					// any callType not listed falls through with no change.
					case "Subroutine":
						XmlAttribute subroutineAttr = node.OwnerDocument.CreateAttribute("subroutine");
						subroutineAttr.Value = gxObjectName;
						node.Attributes.Append(subroutineAttr);
						break;
				}
			}
		}

		/// <summary>
		/// Each level element, at any depth, gets its startCode, refreshCode, loadCode and
		/// subrutinesCode attributes folded into codes/code children.
		/// </summary>
		void NodesAttributesCodeToCodesNode(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//level"))
			{
				NodeAttributesCodeToCodesNode(node);
			}
		}

		void NodeAttributesCodeToCodesNode(XmlNode node)
		{
			NodeAttributeCodeToCodeNode(node, "startCode", "Start");
			NodeAttributeCodeToCodeNode(node, "refreshCode", "Refresh");
			NodeAttributeCodeToCodeNode(node, "loadCode", "Load");
			// The subrutinesCode attribute maps to the code type "Subroutine".
			NodeAttributeCodeToCodeNode(node, "subrutinesCode", "Subroutine");
		}

		/// <summary>
		/// Finds or creates the level's codes element; then, if the attribute is non-empty, reuses
		/// the code child with that type and an empty name or creates a new one, and appends the
		/// attribute text to its CDATA. Example: an existing Start code holding "a" plus startCode
		/// "b" gives "a\r\nb"; with no existing code the result is just "b".
		/// </summary>
		void NodeAttributeCodeToCodeNode(XmlNode node, string attributeName, string codeType)
		{
			XmlNode parentNode = node.SelectSingleNode("codes");
			if (parentNode == null)
				parentNode = node.OwnerDocument.CreateNode(node.NodeType, "codes", node.NamespaceURI);

			if (Global.AttributeValue(node, attributeName) != string.Empty)
			{
				XmlAttribute typeAttr = null;
				XmlCDataSection cdatasection = null;

				// The @name='' test matches only a code whose name attribute exists and is empty,
				// so a code without that attribute is not reused.
				XmlNode codeNode = node.SelectSingleNode ("codes/code[@type='" + codeType + "' and @name='']");
				if (codeNode == null)
				{
					codeNode = node.OwnerDocument.CreateNode(node.NodeType, "code", node.NamespaceURI);
					parentNode.AppendChild(codeNode);
				}
				else
				{
					typeAttr = codeNode.Attributes["type"];
					XmlNode innerNode = codeNode.ChildNodes[0];
					// Only a first child that is a CDATA section is kept; other content is not
					// carried into the merged text.
					if (innerNode is XmlCDataSection)
						cdatasection = innerNode as XmlCDataSection;
				}

				if(typeAttr == null)
				{
					typeAttr = parentNode.OwnerDocument.CreateAttribute("type");
					codeNode.Attributes.Append(typeAttr);
				}
				typeAttr.Value = codeType;

				if(cdatasection == null) 
				   cdatasection = parentNode.OwnerDocument.CreateCDataSection("");

				// InnerXml replaces all children of the code node with one CDATA section; the CRLF
				// separator is added only when earlier text exists.
				codeNode.InnerXml = "<![CDATA[" + cdatasection.Value + (cdatasection.Value != string.Empty ? "\r\n":"") + Global.AttributeValue(node, attributeName) + "]]>"; 
			}
			
			// Appending a codes element that is already attached moves it to the end of the
			// level's children; a new empty one is never attached.
			if(parentNode.ChildNodes.Count > 0)
				node.AppendChild(parentNode);
		}

		#endregion

		#region Conversion after read
		/// <summary>
		/// Works on the loaded instance rather than raw XML, with its own 10.30.x thresholds
		/// checked the same way as in ConvertBeforeRead.
		/// </summary>
		protected override bool ConvertAfterRead(PatternInstance instance, XmlDocument rawData, Version fromVersion, Version toVersion)
		{
			bool changed = false;
			if (fromVersion < new Version(10, 30, 1) && toVersion >= new Version(10, 30, 1))
			{
				SDTTypeToString(instance);
				changed = true;
			}
			if (fromVersion < new Version(10, 30, 2) && toVersion >= new Version(10, 30, 2))
			{
				ColumnsMaximizedToHeight(instance);
				changed = true;
			}
			return changed;
		}

		void SDTTypeToString(PatternInstance instance)
		{
			foreach(var variable in instance.PatternPart.SelectElements("//variable"))
			{
				// Each variable's SDT attribute is passed with the model through
				// ImportHelper.ReplaceGuidToSDTName, and the result is stored back.
				variable.Attributes["SDT"] = ImportHelper.ReplaceGuidToSDTName(instance.Model, (string)variable.Attributes["SDT"]);
			}
		}

		void ColumnsMaximizedToHeight(PatternInstance instance)
		{
			foreach(var columns in instance.PatternPart.SelectElements("//columns"))
			{
				// The unboxing cast requires maximized to hold a bool; columns that are not
				// maximized keep their height.
				if((bool)columns.Attributes["maximized"])
					columns.Attributes["height"] = "100%";
			}
		}

		


		
 
	}
	#endregion
}
