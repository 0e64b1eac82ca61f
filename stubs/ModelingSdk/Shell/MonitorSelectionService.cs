// Stand-in for the DSL modeling SDK's selection monitor: tells its listeners which document view is active and what
// is selected in the environment, as the host that plays Visual Studio reports them.
using System;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	public interface IMonitorSelectionService
	{
		event EventHandler<MonitorSelectionEventArgs> SelectionChanged;
		event EventHandler<MonitorSelectionEventArgs> DocumentWindowChanged;
		object CurrentDocumentView { get; }
	}

	public class MonitorSelectionEventArgs : EventArgs
	{
		private readonly object _oldValue;
		private readonly object _newValue;

		public MonitorSelectionEventArgs(object oldValue, object newValue)
		{
			_oldValue = oldValue;
			_newValue = newValue;
		}

		public object OldValue
		{
			get { return _oldValue; }
		}

		public object NewValue
		{
			get { return _newValue; }
		}
	}

	public class MonitorSelectionService : IMonitorSelectionService
	{
		private object _currentDocumentView;
		private object _currentSelectionContainer;

		public event EventHandler<MonitorSelectionEventArgs> SelectionChanged;
		public event EventHandler<MonitorSelectionEventArgs> DocumentWindowChanged;

		public object CurrentDocumentView
		{
			get { return _currentDocumentView; }
			set
			{
				object oldValue = _currentDocumentView;
				_currentDocumentView = value;
				if (null != DocumentWindowChanged) DocumentWindowChanged(this, new MonitorSelectionEventArgs(oldValue, value));
			}
		}

		/// <summary>
		/// The selection service or selection container whose selection the environment shows.
		/// </summary>
		public object CurrentSelectionContainer
		{
			get { return _currentSelectionContainer; }
			set
			{
				object oldValue = _currentSelectionContainer;
				_currentSelectionContainer = value;
				if (null != SelectionChanged) SelectionChanged(this, new MonitorSelectionEventArgs(oldValue, value));
			}
		}
	}
}
