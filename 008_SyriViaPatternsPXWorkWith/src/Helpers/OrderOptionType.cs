/*
 * Lists sort directions with fixed integer values; None is 3, and no member has 2.
 */
using SyriVia.Patterns.PXWorkWith.Helpers;
using SyriVia.Patterns.PXTools;
using Artech.Architecture.Common.Objects;
using Artech.Common.Framework;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
    public enum OrderOptionType
    {
        Ascending = 0,
        Descending = 1,
        None = 3
    }   
}
