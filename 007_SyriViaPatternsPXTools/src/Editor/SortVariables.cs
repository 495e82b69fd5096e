/*
 * Sorts the children of the pattern element by their name attribute, ignoring case, through an
 * editor command labelled "Sort Variables...". Exec keeps scanning the children and moves the
 * first element that is out of order to the end of the list.
 */
using System;
using Artech.Common.Collections;
using Artech.Common.Framework.Commands;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXTools.Editor
{
	public class SortVariables : PatternEditorCommand
	{
		public SortVariables( PatternInstanceElement onElement) : base(onElement)
		{
		}

		public override string Text
		{
			get
			{
				return "Sort Variables...";
			}
		}
		
		public override void Exec( CommandData cmdData )
		{
			int iMax = BaseElement.Children.Count;
			
			int idx = 1;
			// idx counts elements checked since the last move, and a full pass with no move pushes
			// it past iMax to end the loop; for example, names B, A, C become A, C, B and then A,
			// B, C.
			while( idx < iMax )
			{
				foreach( PatternInstanceElement PIE in BaseElement.Children )
				{
					if( idx < iMax )
					{
						PatternInstanceElement next = PIE.GetNextElement();
						
						if( next.Attributes[ "name" ].ToString().ToLower().CompareTo( PIE.Attributes[ "name" ].ToString().ToLower() ) < 0 )
						{
							BaseElement.Children.RemoveElement( PIE );
							BaseElement.Children.Add( PIE );
							idx=1;
							break;
						}
					}
					idx++;
				}
			}
		}
	}
}
