/*
 * Marker attribute with no data; reflection discovery requires it on each definition class.
 */
using System;

namespace DslEditorPowerToy.Controls
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false)]
	public class HostedEditorDefinitionAttribute : Attribute
	{
		public HostedEditorDefinitionAttribute()
		{
		}
	}
}
