/*
 * Lists the kinds of component: grid, tabular, or unknown.
 */
namespace SyriVia.Patterns.PXWorkWith
{
	public enum ComponentType
	{
		Grid = 0,
		Tabular = 1,
		Unknown = 2,
	}
}
