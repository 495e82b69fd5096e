/*
 * Declares two interfaces over work-with instance elements: UComponentElement adds read-only
 * component details to IPXWorkWithInstanceElement, and UGridElement builds on it with the grid's
 * parts and its transaction.
 */
using Artech.Common.Framework;
using Artech.Common.Properties;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Genexus = Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Common.Helpers.Structure;
using Artech.Genexus.Common;

namespace SyriVia.Patterns.PXWorkWith
{
    public interface UComponentElement : IPXWorkWithInstanceElement
    {
        string ObjectName { get; }
        string Description { get; }
        IPXWorkWithInstanceElement ComponentParameters { get; }
        ComponentType ComponentType { get; }
    }

    public interface UGridElement : UComponentElement
    {
        LevelElement Level { get; }
        LayoutsElement Layouts { get; }
        ModesElement Modes { get; }
        /// <summary>
        /// Orders and Filter are the only members of either interface with setters, so
        /// implementations have to let callers replace them.
        /// </summary>
        OrdersElement Orders { get; set; }
        ActionsElement Actions { get; }
        FilterElement Filter { get; set; }
        Artech.Genexus.Common.Objects.Transaction Transaction { get; }
    }
}
