// Stand-in for the DSL modeling SDK's ToolWindow: the host that plays Visual Studio creates the window with Create,
// and tells it of document window changes through the IMonitorSelectionService it offers.
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	public abstract class ToolWindow : IServiceProvider, IDisposable
	{
		private readonly IServiceProvider _serviceProvider;
		private IMonitorSelectionService _monitorSelection;
		private IVsWindowFrame _frame;

		protected ToolWindow(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
		}

		public abstract string WindowTitle { get; }

		public virtual IWin32Window Window
		{
			get { return null; }
		}

		public IVsWindowFrame Frame
		{
			get { return _frame; }
		}

		public Font ToolWindowFont
		{
			get { return SystemFonts.MessageBoxFont; }
		}

		protected virtual bool EnableUndo
		{
			get { return false; }
		}

		/// <summary>
		/// Called by the host when it shows the window in a frame; the window then follows the
		/// active document view, starting with the one already active.
		/// </summary>
		public void Create(IVsWindowFrame frame)
		{
			_frame = frame;
			if (null != frame) frame.SetProperty((int)__VSFPROPID.VSFPROPID_Caption, WindowTitle);
			OnToolWindowCreate();
			_monitorSelection = GetService(typeof(IMonitorSelectionService)) as IMonitorSelectionService;
			if (null != _monitorSelection)
			{
				_monitorSelection.DocumentWindowChanged += MonitorSelection_DocumentWindowChanged;
				if (null != _monitorSelection.CurrentDocumentView)
					OnDocumentWindowChanged(null, _monitorSelection.CurrentDocumentView as ModelingDocView);
			}
		}

		protected virtual void OnToolWindowCreate()
		{
		}

		protected virtual void OnDocumentWindowChanged(ModelingDocView oldView, ModelingDocView newView)
		{
		}

		public object GetService(Type serviceType)
		{
			return null == _serviceProvider ? null : _serviceProvider.GetService(serviceType);
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing && null != _monitorSelection)
				_monitorSelection.DocumentWindowChanged -= MonitorSelection_DocumentWindowChanged;
		}

		private void MonitorSelection_DocumentWindowChanged(object sender, MonitorSelectionEventArgs e)
		{
			OnDocumentWindowChanged(e.OldValue as ModelingDocView, e.NewValue as ModelingDocView);
		}
	}
}
