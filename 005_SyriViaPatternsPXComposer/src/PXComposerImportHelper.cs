using System.Xml;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Custom;
using Artech.Genexus.Common;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXComposer
{
	class PXComposerImportHelper : PatternImportHelper
	{
		public PXComposerImportHelper()
			: base(PXComposerPattern.Definition)
		{ }

		public override KBObjectNameKey GetParentObject(KBModel model, OldInstanceFile instanceFile)
		{
			// El padre de este objeto siempre es nulo!!
			return null;
		}

		public override bool IsStandaloneInstance(KBModel model, OldInstanceFile instanceFile, out QualifiedName instanceName)
		{
            instanceName = null;
            string nameSpace = "";
            string objectName = "";
            // Only files whose name holds ".PXComposer" past the first character are standalone
            // instances; a match at position 0 is treated as no match.
            int iPos = instanceFile.Filename.IndexOf(".PXComposer");
            if (iPos > 0)
            {
                // The name is taken from after the last folder separator (\ or /) up to ".PXComposer";
                // when there is none, LastIndexOfAny gives -1 and Substring(0) keeps the whole prefix.
                int separatorIndex = instanceFile.Filename.LastIndexOfAny(new char[] { '\\', '/' });
                objectName = "PXComposer" + instanceFile.Filename.Remove(iPos).Substring(separatorIndex + 1);
                // The namespace part is always empty, so every imported instance lands at the root
                // with a "PXComposer" prefix.
                instanceName = new QualifiedName(nameSpace, objectName);
                return true;
            }
            return false;
		}

		public override void ConvertDocument(OldInstanceFile instanceFile)
		{
			XmlElement componentNode = instanceFile.Document.DocumentElement;

                // Hack:
                // The attribute to convert needs to be deleted if the string is "", because the program was converting empty
                // strings into another empty. This checks if the attribute has an empty string in it. If so, it will delete the
                // whole attribute from the XML.
                RemoveEmptyAttributes(componentNode, @"//*");

                ImportHelper.ConvertMasterPage(componentNode, @"//level", "masterPage");

                ConvertReferences(componentNode, @"//variable", "domain", ObjClass.Domain);
                ConvertReferences(componentNode, @"//variable", "basedOn", ObjClass.Attribute);
                ConvertReferences(componentNode, @"//component", "gxObject", ObjClass.WebPanel);
                // Image attributes go through the image-reference conversion before the generic
                // reference conversion, and disabledImage follows the same two steps.
                ImportHelper.ConvertImageReferences(componentNode, @"//action", "image", "");
                ConvertReferences(componentNode, @"//action", "image", ObjClass.Image);
                ImportHelper.ConvertImageReferences(componentNode, @"//action", "disabledImage", "");
                ConvertReferences(componentNode, @"//action", "disabledImage", ObjClass.Image);

		}

		public override IEnumerable<KBObjectNameKey> GetObsoleteObjects(Artech.Packages.Patterns.Objects.PatternInstance instance, OldInstanceFile instanceFile)
		{
			yield break;
		}
	}
}
