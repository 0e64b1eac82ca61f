/*
 * Provides the shared base for hosted editor definitions. It keeps the editor id passed to the
 * constructor and leaves caption, image and control to subclasses. Subclasses also name a resource
 * assembly and resource file. A ResourceManager is built from these on first use and serves string
 * and bitmap lookups. Bitmaps are trimmed to the editor image size before they are returned.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;

namespace DslEditorPowerToy.Controls
{
	/// <summary>
	/// Base class for editor definition
	/// </summary>
	public abstract class HostedEditorDefinitionBase : IHostedEditorDefinition
	{
        #region Constructors

        private Guid _id = Guid.Empty;
        private ResourceManager _resourceManager = null;
        /// <summary>
        /// The id is set only here, so Id keeps the constructor's value for the object's lifetime.
        /// </summary>
        protected HostedEditorDefinitionBase(Guid editorId)
        {
            _id = editorId;
        }

        #endregion

		#region IHostedEditorDefinition Members

		public Guid Id
		{
			get{return _id;}
		}


        public abstract string Caption{get;}
		public abstract Bitmap Image{get;}
		public abstract Control Control{get;}

		#endregion

        #region Resource loading methods

        protected abstract Assembly ResourceAssembly { get;}
        protected abstract string ResourceFileName { get;}
        
        protected ResourceManager ResourceManager
        {
            get
            {
                // The manager is created on first access and then cached, so ResourceFileName and
                // ResourceAssembly are read once. A subclass must have them ready by its first
                // resource lookup.
                if (null == _resourceManager)
                {
                    _resourceManager = new ResourceManager(ResourceFileName, ResourceAssembly);
                }
                return _resourceManager;
            }

        }
        protected string GetStringResource(string resourceId)
        {
            if (null == ResourceManager)
                return null;
            else
                return ResourceManager.GetString(resourceId);
        }

        protected Bitmap GetIconResource(string resourceId)
        {
            if (null == ResourceManager)
                return null;
            
            // A missing resource gives null. A resource of another type, such as an Icon, fails
            // the Bitmap cast below and also gives null instead of throwing.
            object o = ResourceManager.GetObject(resourceId);
            if (null == o)
                return null;
            
            Bitmap image = o as Bitmap;
            if (null == image) 
                return null;
            
            return EnsureImageIcon(image);
       }

        private Bitmap EnsureImageIcon(Bitmap image)
        {
            // Crops the top-left 16x16 region so every icon has the same size. For example, a
            // 32x32 bitmap yields its top-left 16x16 quarter. When either side is shorter than 16,
            // the image is returned unchanged.
            if (null != image)
            {
                Rectangle rectangle = new Rectangle(0, 0, LeafedHostedEditorControl.EditorImageWidth, LeafedHostedEditorControl.EditorImageHeight);
                if ((rectangle.Right <= image.Width) && (rectangle.Bottom <= image.Height))
                {
                    // Clone returns a new bitmap for the cropped region. The bitmap from the
                    // resource manager is left unchanged.
                    return image.Clone(rectangle, System.Drawing.Imaging.PixelFormat.Undefined);
                }
            }
            return image;
        }
        #endregion
	}
}
