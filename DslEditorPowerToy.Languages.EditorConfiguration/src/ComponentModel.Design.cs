/*
 * Supplies two property-grid editors: one picks the full type name of a Windows Forms Control, the
 * other picks an image file path. ControlBrowserEditor reads the property's
 * ClassBrowserAssemblyExclusionAttribute from the descriptor context, hands it to
 * GetControlTypeNames to filter the loaded assemblies, and shows the names in a modal list.
 * ImageBrowserEditor routes its OpenFileDialog through an overridable ShowDialog method. Both
 * editors return the incoming value unchanged when the user cancels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DslEditorPowerToy.ComponentModel.Design
{
	/// <summary>
	/// Names, separated by ';', the assemblies whose classes a class browser leaves out for the property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class ClassBrowserAssemblyExclusionAttribute : Attribute
	{
		private string assemblyNames;

		public ClassBrowserAssemblyExclusionAttribute(string assemblyNames)
		{
			this.assemblyNames = assemblyNames;
		}

		public string AssemblyNames
		{
			get { return this.assemblyNames; }
		}

		/// <summary>
		/// Whether the assembly is one of those named.
		/// </summary>
		public bool Excludes(Assembly assembly)
		{
			// Only the simple name is compared, so version, culture and key make no difference to
			// a match.
			string name = assembly.GetName().Name;
			// Each entry is trimmed, so "A; B" excludes assembly B, but the comparison is exact
			// and case-sensitive.
			foreach (string excluded in this.assemblyNames.Split(';'))
			{
				if (name == excluded.Trim())
					return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Lets the user pick the type name of an editor control among the Control types of the loaded
	/// assemblies, other than those of the framework and those the property's
	/// ClassBrowserAssemblyExclusion attribute names.
	/// </summary>
	public class ControlBrowserEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService editorService = null;
			if (null != provider)
				editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			// With no provider, or a provider without the Windows Forms editor service, no dialog
			// can be shown, so the value is kept.
			if (null == editorService)
				return value;
			ClassBrowserAssemblyExclusionAttribute exclusion = null;
			// When the property carries no such attribute, the lookup gives null and only the
			// dynamic and global assembly cache filters apply.
			if (null != context && null != context.PropertyDescriptor)
				exclusion = (ClassBrowserAssemblyExclusionAttribute)context.PropertyDescriptor.Attributes[typeof(ClassBrowserAssemblyExclusionAttribute)];

			using (Form dialog = new Form())
			{
				ListBox typeList = new ListBox();
				typeList.Dock = DockStyle.Fill;
				typeList.Sorted = true;
				typeList.Items.AddRange(GetControlTypeNames(exclusion).ToArray());
				// The current type name is preselected only when it appears among the listed
				// names; otherwise nothing is selected.
				typeList.SelectedItem = value;
				Button okButton = new Button();
				okButton.Text = "OK";
				okButton.DialogResult = DialogResult.OK;
				okButton.Dock = DockStyle.Bottom;
				dialog.Text = "Select Editor Control";
				dialog.AcceptButton = okButton;
				dialog.Controls.Add(typeList);
				dialog.Controls.Add(okButton);
				// Pressing OK with nothing selected keeps the old value rather than returning
				// null.
				if (DialogResult.OK == editorService.ShowDialog(dialog) && null != typeList.SelectedItem)
					return typeList.SelectedItem;
			}
			return value;
		}

		private static List<string> GetControlTypeNames(ClassBrowserAssemblyExclusionAttribute exclusion)
		{
			List<string> typeNames = new List<string>();
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				// Dynamic assemblies cannot list exported types, and skipping global assembly
				// cache assemblies keeps framework controls out of the list.
				if (assembly.IsDynamic || assembly.GlobalAssemblyCache || (null != exclusion && exclusion.Excludes(assembly)))
					continue;
				Type[] types;
				try
				{
					types = assembly.GetExportedTypes();
				}
				catch (ReflectionTypeLoadException)
				{
					// An assembly whose types or dependencies fail to load is skipped, so one bad
					// assembly does not stop the dialog.
					continue;
				}
				catch (System.IO.FileNotFoundException)
				{
					continue;
				}
				foreach (Type type in types)
				{
					// Abstract types and interfaces cannot be instantiated as editors, so they are
					// left out.
					if (!type.IsAbstract && typeof(Control).IsAssignableFrom(type))
						typeNames.Add(type.FullName);
				}
			}
			return typeNames;
		}
	}

	/// <summary>
	/// Lets the user pick an image file.
	/// </summary>
	public class ImageBrowserEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = "Select Image File";
				dialog.Filter = "Image files (*.bmp;*.ico;*.gif;*.png;*.jpg)|*.bmp;*.ico;*.gif;*.png;*.jpg|All files (*.*)|*.*";
				// A value that is not a string leaves the file name empty.
				dialog.FileName = value as string;
				// Going through the virtual ShowDialog lets a subclass replace how the dialog is
				// shown.
				if (DialogResult.OK == ShowDialog(dialog))
					return dialog.FileName;
			}
			return value;
		}

		/// <summary>
		/// Shows the file dialog to the user.
		/// </summary>
		protected virtual DialogResult ShowDialog(OpenFileDialog dialog)
		{
			return dialog.ShowDialog();
		}
	}
}
