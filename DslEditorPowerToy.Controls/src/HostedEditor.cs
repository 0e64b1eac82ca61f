/*
 * Immutable description of one hosted editor: its Id, the control shown for it, a caption and an
 * optional image, all fixed by the constructor. LeafedHostedEditorControl uses it as toolbar
 * button tag and combo box item.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DslEditorPowerToy.Controls
{
	public class HostedEditor
	{
		#region Member variables

		Guid _id;
		Control _control = null;
		string _caption = string.Empty;
		Bitmap _image = null;
		
		#endregion
		
		#region Constructors

		public HostedEditor(Guid id, Control control, string caption, Bitmap image)
		{
			_id = id;
			_control = control;
			_caption = caption;
			_image = image;
		}

		#endregion

		#region Properties

		public Guid Id
		{
			get { return _id; }
		}

        public Control Control
		{
			get { return _control; }
		}

		public string Caption
		{
			get { return _caption; }
		}

		public Bitmap Image
		{
			get { return _image; }
		}

		/// <summary>
		/// The combo box shows items by ToString, so the caption is shown, or the type name when
		/// the caption is null or empty.
		/// </summary>
		public override string ToString()
		{
			if (!String.IsNullOrEmpty(Caption)) return _caption;
			return base.ToString();
		}

		#endregion
	}
}
