// Stand-in for Visual Studio's selection tracking: it keeps the selection container last offered to it, as the
// Properties window would show it.
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace VisualStudio.Shell.StandIn
{
	public class TrackSelection : IVsTrackSelectionEx
	{
		private ISelectionContainer _container;

		public ISelectionContainer Container
		{
			get { return _container; }
		}

		/// <summary>
		/// The selected objects of the current container, read as the Properties window reads them.
		/// </summary>
		public object[] SelectedObjects()
		{
			uint count;
			_container.CountObjects(2, out count);
			object[] objects = new object[count];
			_container.GetObjects(2, count, objects);
			return objects;
		}

		public int OnSelectChange(ISelectionContainer pSC)
		{
			_container = pSC;
			return 0;
		}

		public int OnSelectChangeEx(IntPtr pHier, uint itemid, IVsMultiItemSelect pMIS, IntPtr pSC) { throw new NotImplementedException(); }
		public int IsMyHierarchyCurrent(out int pfCurrent) { throw new NotImplementedException(); }
		public int OnElementValueChange(uint elementid, int fDontPropagate, object varValue) { throw new NotImplementedException(); }
		public int GetCurrentSelection(out IntPtr ppHier, out uint pitemid, out IVsMultiItemSelect ppMIS, out IntPtr ppSC) { throw new NotImplementedException(); }
	}
}
