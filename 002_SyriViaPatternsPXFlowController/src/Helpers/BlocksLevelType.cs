/*
 * Names three kinds of blocks level, Standard, Action and Confirm, with the fixed values 0, 1 and
 * 2.
 */
using System;
using System.ComponentModel.Design;

using Artech.Common;
using Artech.Common.Collections;
using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXFlowController.Helpers
{
	public enum BlocksLevelType
	{
		Standard = 0,
		Action = 1,
		Confirm = 2
	}

}
