// Stand-in for the DSL modeling SDK: style sets, shape fields, decorators and geometry kept as plain values (no painting).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	public struct PointD
	{
		public PointD(double x, double y)
			: this()
		{
			this.X = x;
			this.Y = y;
		}

		public double X { get; set; }

		public double Y { get; set; }
	}

	public struct SizeD
	{
		public SizeD(double width, double height)
			: this()
		{
			this.Width = width;
			this.Height = height;
		}

		public double Width { get; set; }

		public double Height { get; set; }
	}

	public struct RectangleD
	{
		public double X { get; set; }

		public double Y { get; set; }

		public double Width { get; set; }

		public double Height { get; set; }

		public double Left
		{
			get { return this.X; }
		}

		public double Top
		{
			get { return this.Y; }
		}

		public double Right
		{
			get { return this.X + this.Width; }
		}

		public double Bottom
		{
			get { return this.Y + this.Height; }
		}
	}

	public class StyleSetResourceId
	{
		public StyleSetResourceId(string category, string name)
		{
			this.Category = category;
			this.Name = name;
		}

		public string Category { get; private set; }

		public string Name { get; private set; }
	}

	public static class DiagramPens
	{
		public static readonly StyleSetResourceId ShapeOutline = new StyleSetResourceId(string.Empty, "ShapeOutline");
	}

	public static class DiagramBrushes
	{
		public static readonly StyleSetResourceId ShapeBackground = new StyleSetResourceId(string.Empty, "ShapeBackground");
		public static readonly StyleSetResourceId ShapeText = new StyleSetResourceId(string.Empty, "ShapeText");
		public static readonly StyleSetResourceId DiagramBackground = new StyleSetResourceId(string.Empty, "DiagramBackground");
	}

	public static class DiagramFonts
	{
		public static readonly StyleSetResourceId ShapeText = new StyleSetResourceId(string.Empty, "ShapeText");
	}

	[Flags]
	public enum PenSettingsFlags
	{
		Color = 1,
		DashStyle = 2
	}

	/// <summary>
	/// Pen values; it remembers which of them were set.
	/// </summary>
	public class PenSettings
	{
		private PenSettingsFlags overridden;
		private Color color;
		private DashStyle dashStyle;

		public Color Color
		{
			get { return this.color; }
			set { this.color = value; this.overridden |= PenSettingsFlags.Color; }
		}

		public DashStyle DashStyle
		{
			get { return this.dashStyle; }
			set { this.dashStyle = value; this.overridden |= PenSettingsFlags.DashStyle; }
		}

		public float Width { get; set; }

		public bool IsOverridden(PenSettingsFlags flags)
		{
			return flags == (this.overridden & flags);
		}
	}

	[Flags]
	public enum BrushSettingsFlags
	{
		Color = 1
	}

	public class BrushSettings
	{
		private BrushSettingsFlags overridden;
		private Color color;

		public Color Color
		{
			get { return this.color; }
			set { this.color = value; this.overridden |= BrushSettingsFlags.Color; }
		}

		public bool IsOverridden(BrushSettingsFlags flags)
		{
			return flags == (this.overridden & flags);
		}
	}

	public class FontSettings
	{
		public FontStyle Style { get; set; }

		public float Size { get; set; }
	}

	/// <summary>
	/// The pens, brushes and fonts overridden for a shape class, or for one shape over its class's.
	/// </summary>
	public class StyleSet
	{
		private readonly StyleSet basedOn;
		private readonly Dictionary<StyleSetResourceId, PenSettings> pens = new Dictionary<StyleSetResourceId, PenSettings>();
		private readonly Dictionary<StyleSetResourceId, BrushSettings> brushes = new Dictionary<StyleSetResourceId, BrushSettings>();
		private readonly Dictionary<StyleSetResourceId, FontSettings> fonts = new Dictionary<StyleSetResourceId, FontSettings>();

		public StyleSet()
		{
		}

		internal StyleSet(StyleSet basedOn)
		{
			this.basedOn = basedOn;
		}

		public void OverridePen(StyleSetResourceId id, PenSettings settings)
		{
			this.pens[id] = settings;
		}

		public void OverrideBrush(StyleSetResourceId id, BrushSettings settings)
		{
			this.brushes[id] = settings;
		}

		public void AddFont(StyleSetResourceId id, StyleSetResourceId baseId, FontSettings settings)
		{
			// The base font id is ignored and the settings are stored as they are given, whereas
			// the SDK builds the new font from the font under baseId with these settings applied.
			this.fonts[id] = settings;
		}

		/// <summary>
		/// The pen overridden in this set itself, or null.
		/// </summary>
		public PenSettings GetOverriddenPenSettings(StyleSetResourceId id)
		{
			PenSettings settings;
			this.pens.TryGetValue(id, out settings);
			return settings;
		}

		public BrushSettings GetOverriddenBrushSettings(StyleSetResourceId id)
		{
			BrushSettings settings;
			this.brushes.TryGetValue(id, out settings);
			return settings;
		}

		public void ClearPenOverride(StyleSetResourceId id)
		{
			this.pens.Remove(id);
		}

		public void ClearBrushOverride(StyleSetResourceId id)
		{
			this.brushes.Remove(id);
		}
	}

	public class AnchoringBehavior
	{
		public enum Edge
		{
			Top,
			Left
		}

		/// <summary>
		/// This method and SetLeftAnchor record nothing in this stub, so no field keeps an anchor;
		/// the SDK's AnchoringBehavior keeps the edge and offset and uses them to lay the field
		/// out.
		/// </summary>
		public void SetTopAnchor(Edge edge, double offset)
		{
		}

		public void SetLeftAnchor(Edge edge, double offset)
		{
		}

		public int MinimumHeightInLines { get; set; }

		public int MinimumWidthInCharacters { get; set; }
	}

	/// <summary>
	/// A named part of a shape's look.
	/// </summary>
	public class ShapeField
	{
		private readonly AnchoringBehavior anchoringBehavior = new AnchoringBehavior();

		public ShapeField(string fieldName)
		{
			this.Name = fieldName;
		}

		public string Name { get; private set; }

		public bool DefaultFocusable { get; set; }

		public bool DefaultSelectable { get; set; }

		public bool DefaultVisibility { get; set; }

		public AccessibleStates DefaultAccessibleState { get; set; }

		public AnchoringBehavior AnchoringBehavior
		{
			get { return this.anchoringBehavior; }
		}
	}

	public class TextField : ShapeField
	{
		public TextField(string fieldName)
			: base(fieldName)
		{
		}

		public string DefaultText { get; set; }

		public bool DefaultAutoSize { get; set; }

		public StyleSetResourceId DefaultFontId { get; set; }
	}

	public class ImageField : ShapeField
	{
		public ImageField(string fieldName)
			: base(fieldName)
		{
		}

		public ImageField(string fieldName, Image image)
			: base(fieldName)
		{
			this.DefaultImage = image;
		}

		public Image DefaultImage { get; set; }
	}

	public struct AreaFieldCornerRadius
	{
		public double NorthWestCornerRadius { get; set; }

		public double NorthEastCornerRadius { get; set; }

		public double SouthEastCornerRadius { get; set; }

		public double SouthWestCornerRadius { get; set; }
	}

	public class AreaField : ShapeField
	{
		private AreaFieldCornerRadius cornerRadius;

		public AreaField(string fieldName, float northWestRadius, float northEastRadius, float southEastRadius, float southWestRadius)
			: base(fieldName)
		{
			this.cornerRadius.NorthWestCornerRadius = northWestRadius;
			this.cornerRadius.NorthEastCornerRadius = northEastRadius;
			this.cornerRadius.SouthEastCornerRadius = southEastRadius;
			this.cornerRadius.SouthWestCornerRadius = southWestRadius;
		}

		public virtual AreaFieldCornerRadius GetCornerRadius(ShapeElement parentShape)
		{
			return this.cornerRadius;
		}
	}

	public enum ShapeDecoratorPosition
	{
		InnerTopLeft
	}

	/// <summary>
	/// Places a shape field on the shape; the property it shows is kept, not drawn.
	/// </summary>
	public abstract class Decorator
	{
		protected Decorator(ShapeField field)
		{
			this.Field = field;
		}

		public ShapeField Field { get; private set; }

		public AssociatedPropertyInfo AssociatedProperty { get; private set; }

		/// <summary>
		/// Whether the field is drawn on a shape of its own; never in this stand-in.
		/// </summary>
		public virtual bool RequiresHost
		{
			get { return false; }
		}

		public virtual void ConfigureHostShape(ShapeElement parentShape)
		{
		}

		public virtual ShapeElement GetHostShape(ShapeElement parentShape)
		{
			return null;
		}

		public virtual void RepositionHostShape(ShapeElement hostShape)
		{
		}

		public void AssociateValueWith(Store store, AssociatedPropertyInfo propertyInfo)
		{
			this.AssociatedProperty = propertyInfo;
		}
	}

	public class ShapeDecorator : Decorator
	{
		/// <summary>
		/// Position and offset are ignored in this stub; the SDK's ShapeDecorator keeps them to
		/// place the field on the shape.
		/// </summary>
		public ShapeDecorator(ShapeField field, ShapeDecoratorPosition position, PointD offset)
			: base(field)
		{
		}
	}

	public class AssociatedPropertyInfo
	{
		public AssociatedPropertyInfo(Guid propertyId)
		{
			this.PropertyId = propertyId;
		}

		public Guid PropertyId { get; private set; }
	}

	public class ShapeGeometry
	{
	}

	public class RoundedRectangleShapeGeometry : ShapeGeometry
	{
		public double Radius
		{
			get { return 0.1; }
		}

		/// <summary>
		/// This stub gives a plain rectangle with square corners, whereas the SDK's rounded
		/// rectangle geometry rounds the corners of its path.
		/// </summary>
		protected virtual GraphicsPath GetPath(RectangleD boundingBox)
		{
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(new RectangleF((float)boundingBox.X, (float)boundingBox.Y, (float)boundingBox.Width, (float)boundingBox.Height));
			return path;
		}
	}

	public static class ImageHelper
	{
		public static Image GetImage(object resource)
		{
			return resource as Image;
		}
	}

	/// <summary>
	/// A toolbox item that makes elements from its prototype when dropped.
	/// </summary>
	public class ModelingToolboxItem : System.Drawing.Design.ToolboxItem
	{
		/// <summary>
		/// The position, tabNameId and contextSensitiveHelpKeyword arguments are dropped in this
		/// stub, whereas the SDK's ModelingToolboxItem keeps them.
		/// </summary>
		public ModelingToolboxItem(string id, int position, string displayName, Bitmap bitmap, string tabNameId, string tabName, string contextSensitiveHelpKeyword, string description, ElementGroupPrototype prototype, ICollection filter)
		{
			this.Id = id;
			this.DisplayName = displayName;
			this.Bitmap = bitmap;
			this.TabName = tabName;
			this.Description = description;
			this.Prototype = prototype;
			this.Filter = filter;
		}

		public string Id { get; private set; }

		public string TabName { get; private set; }

		public ElementGroupPrototype Prototype { get; private set; }
	}
}
