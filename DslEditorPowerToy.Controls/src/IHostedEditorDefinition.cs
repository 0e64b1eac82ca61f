using System;
using System.Drawing;
using System.Windows.Forms;

namespace DslEditorPowerToy.Controls
{
	/// <summary>
	/// Defines the interface to support DSL editting
	/// </summary>
	public interface IHostedEditorDefinition
	{
		/// <summary>
		/// Gets the GUID that identifies the editor
		/// </summary>
		Guid Id { get;}
		/// <summary>
		/// Gets the editor caption
		/// </summary>
		string Caption { get;}
		/// <summary>
		/// Gets the editor bitmap
		/// </summary>
		Bitmap Image { get;}
		/// <summary>
		/// Gets the editor control to be shown
		/// </summary>
		Control Control { get;}
	}
}
