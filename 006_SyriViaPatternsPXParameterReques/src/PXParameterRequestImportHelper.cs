/*
 * Imports instance files of the older format as PXParameterRequest instances. A file is accepted
 * only when its name contains ".PXParameterRequest" after at least one character. No parent object
 * is returned, so each imported instance stands alone. ConvertDocument then rewrites the XML in
 * place: it drops empty attributes, converts the level master page, and turns attribute, domain,
 * variable, prompt and image names into object references of the matching class.
 */
using System;
using Artech.Common.Helpers;
using Artech.Packages.Patterns.Custom;
using Artech.Genexus.Common.Objects;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXParameterRequest
{
	internal class PXParameterRequestImportHelper : PatternImportHelper
	{
        public PXParameterRequestImportHelper()
            : base(PXParameterRequestPattern.Definition)
        {	}

        public override KBObjectNameKey GetParentObject(KBModel model, OldInstanceFile instanceFile)
        {
            return null;
        }

        public override bool IsStandaloneInstance(KBModel model, OldInstanceFile instanceFile, out QualifiedName instanceName)
        {
            instanceName = null;
            // The instance is always created with an empty namespace.
            String nameSpace = "";
            String instanceNameDPL = "";
            // IndexOf is case-sensitive, and the marker must come after position zero. A bare
            // ".PXParameterRequest.xml" gives index 0 and is rejected.
            int extensionIndex = instanceFile.Filename.IndexOf(".PXParameterRequest");
            if (extensionIndex > 0)
            {
                int separatorIndex = instanceFile.Filename.LastIndexOfAny(new[] { '\\', '/' });
                // The instance name is the file name without folder and extension, prefixed with
                // "PXParameterRequest"; for example "C:\x\Cust.PXParameterRequest.xml" or
                // "/x/Cust.PXParameterRequest.xml" gives "PXParameterRequestCust". With no folder
                // separator, LastIndexOfAny returns -1 and the whole name is kept.
                instanceNameDPL = "PXParameterRequest" + instanceFile.Filename.Remove(extensionIndex).Substring(separatorIndex + 1);
                instanceName = new QualifiedName(nameSpace, instanceNameDPL);
                return true;
            }

            return false;
        }

        public override void ConvertDocument(OldInstanceFile instanceFile)
        {
            var root = instanceFile.Document.DocumentElement;

            RemoveEmptyAttributes(root, "//*");

            PXTools.Helper.ImportHelper.ConvertMasterPage(root, "//level", "masterPage");

            // Each call turns the names in one attribute of the matched elements into references
            // of the given object class. For example, a variable's basedOn becomes an Attribute
            // reference and a prompt's gxObject becomes a WebPanel reference.
            ConvertReferences(root, "//attribute", "name", ObjClass.Attribute);
            ConvertReferences(root, "//attribute", "domain", ObjClass.Domain);
            ConvertReferences(root, "//variable", "domain", ObjClass.Domain);
            ConvertReferences(root, "//variable", "basedOn", ObjClass.Attribute);
            ConvertReferences(root, "//controlInfo", "itemValue", ObjClass.Attribute);
            ConvertReferences(root, "//controlInfo", "itemDescription", ObjClass.Attribute);

            ConvertReferences(root, "//attribute/prompt", "gxObject", ObjClass.WebPanel);
            ConvertReferences(root, "//variable/prompt", "gxObject", ObjClass.WebPanel);

            // Each image attribute first goes through the image helper and only then becomes an
            // Image reference. The same pair of steps repeats for disabledImage.
            PXTools.Helper.ImportHelper.ConvertImageReferences(root, "//action", "image", "");
            ConvertReferences(root, "//action", "image", ObjClass.Image);
            PXTools.Helper.ImportHelper.ConvertImageReferences(root, "//action", "disabledImage", "");
            ConvertReferences(root, "//action", "disabledImage", ObjClass.Image);
		}
	}
}
