/*
 * Sorts the children of BaseElement by their name attribute, ignoring case, by moving out-of-order
 * elements to the end until no neighbouring pair is out of order.
 */
using System;
using Artech.Packages.Patterns.Custom;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Objects;
using Artech.Common.Framework.Commands;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXFlowController.Editor
{
    class SortVariables : PatternEditorCommand
    {
        public SortVariables(PatternInstanceElement onElement)
            : base(onElement)
        {
 
        }

        public override string Text
        {
            get
            {
                return "Sort Variables...";
            }
        }

        /// <summary>
        /// Each pass moves the first element whose successor has a smaller name to the end and
        /// restarts; a clean pass lets k reach the count. For children B, A, the first pass gives
        /// A, B and the second finds nothing to move.
        /// </summary>
        public override void Exec(CommandData cmdData)
        {
            int tamanio = BaseElement.Children.Count;
            int k = 1;
            while (k < tamanio)
            {
                foreach (PatternInstanceElement elem in BaseElement.Children)
                {
                    // k is elem's position plus one, so the last child, which has no next element,
                    // is never compared.
                    if (k < tamanio)
                    {
                        PatternInstanceElement elemNext = elem.GetNextElement();
                        if (elemNext.Attributes["name"].ToString().ToLower().CompareTo(elem.Attributes["name"].ToString().ToLower()) < 0)
                        {
                            BaseElement.Children.RemoveElement(elem);
                            BaseElement.Children.Add(elem);
                            k = 1;
                            break;
                        }
                    }
                    k++;
                }
            }            
        }
    }
}
