/*
 * Declares the names of the composer's custom property types as string constants, each value
 * spelled exactly like its member name. Because they are const, their values are compiled into
 * every caller.
 */
using System;
using SyriVia.Patterns.PXComposer.Helpers;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXComposer
{
    #pragma warning disable 1591 // Debería tener un doc comment pero está mal hecho, ya estoy cansado del warning.
    /// <summary>
    /// PXComposer Custom Type.
    /// </summary>
    public static class PXComposerCustomType
    {
        /// <summary>
        /// Unlike the other members here, the value is "TemplateGroup", while the instance
        /// attribute in InstanceAttributes.Instance is "templatesGroup".
        /// </summary>
        public const string TemplateGroup =
    "TemplateGroup";

        public const string MasterPage =
            "MasterPage";

        public const string Theme =
            "Theme";

        public const string ThemeClass =
            "ThemeClass";

        public const string SDT =
            "SDT";

        public const string ActionCallType =
            "ActionCallType";

        public const string Subroutine =
            "Subroutine";

        public const string ActionControlType =
    "ActionControlType";

        public const string DefinedImages =
    "DefinedImages";

        public const string RectangleType =
    "RectangleType";

        public const string CodeType =
    "CodeType";
    }
}
