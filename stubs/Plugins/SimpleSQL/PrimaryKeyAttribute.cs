// Stand-in for the SimpleSQL database kit: only the attribute that marks a table row's key.
using System;

namespace SimpleSQL
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class PrimaryKeyAttribute : Attribute { }
}
