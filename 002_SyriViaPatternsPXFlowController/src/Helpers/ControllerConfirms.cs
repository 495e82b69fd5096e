/*
 * Wraps a list of confirm nodes as ControllerConfirm objects that all share one enclosing level
 * and model, and finds one by name.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Udm.Framework;
using Artech.Genexus.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXFlowController.Helpers
{
    public class ControllerConfirms
    {
        private List<ControllerConfirm> m_ControllerConfirms = new List<ControllerConfirm>();

        public ControllerConfirms(XmlNodeList confirms, BlocksLevel blocksLevel, KBModel model)
        {
            foreach (XmlNode node in confirms)
            {
                m_ControllerConfirms.Add(new ControllerConfirm(node, blocksLevel, model));
            }
        }

        /// <summary>
        /// Compares names case-insensitively by lower-casing both sides. Returns the first match in
        /// node order, or null when none matches.
        /// </summary>
        public ControllerConfirm GetConfirm(string confirmName)
        {
            foreach (ControllerConfirm controllerConfirm in m_ControllerConfirms)
            {
                if (controllerConfirm.Name.ToLower() == confirmName.ToLower())
                {
                    return controllerConfirm;
                }
            }

            return null;
        }
    }
}
