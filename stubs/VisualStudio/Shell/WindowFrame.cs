// Stand-in for a Visual Studio window frame: it keeps the properties it is given, such as its caption.
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Shell.Interop;

namespace VisualStudio.Shell.StandIn
{
	public class WindowFrame : IVsWindowFrame
	{
		private readonly Dictionary<int, object> _properties = new Dictionary<int, object>();

		public string Caption
		{
			get { object caption; GetProperty((int)__VSFPROPID.VSFPROPID_Caption, out caption); return caption as string; }
		}

		public int GetProperty(int propid, out object pvar)
		{
			_properties.TryGetValue(propid, out pvar);
			return 0;
		}

		public int SetProperty(int propid, object var)
		{
			_properties[propid] = var;
			return 0;
		}

		/// <summary>
		/// Show and the frame calls after it throw in this stub, whereas a Visual Studio frame
		/// shows, hides, closes or places its window.
		/// </summary>
		public int Show() { throw new NotImplementedException(); }
		public int Hide() { throw new NotImplementedException(); }
		public int IsVisible() { throw new NotImplementedException(); }
		public int ShowNoActivate() { throw new NotImplementedException(); }
		public int CloseFrame(uint grfSaveOptions) { throw new NotImplementedException(); }
		public int SetFramePos(VSSETFRAMEPOS dwSFP, ref Guid rguidRelativeTo, int x, int y, int cx, int cy) { throw new NotImplementedException(); }
		public int GetFramePos(VSSETFRAMEPOS[] pdwSFP, out Guid pguidRelativeTo, out int px, out int py, out int pcx, out int pcy) { throw new NotImplementedException(); }
		public int GetGuidProperty(int propid, out Guid pguid) { throw new NotImplementedException(); }
		public int SetGuidProperty(int propid, ref Guid rguid) { throw new NotImplementedException(); }
		public int QueryViewInterface(ref Guid riid, out IntPtr ppv) { throw new NotImplementedException(); }
		public int IsOnScreen(out int pfOnScreen) { throw new NotImplementedException(); }
	}
}
