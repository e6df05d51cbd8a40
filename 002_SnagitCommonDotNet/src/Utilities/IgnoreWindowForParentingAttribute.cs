/*
 * Declares a marker attribute with no data that can be placed only on classes.
 */
using System;

namespace SnagitCommonDotNet.Utilities
{
	[AttributeUsage( AttributeTargets.Class )]
	public sealed class IgnoreWindowForParentingAttribute : Attribute
	{
	}
}
