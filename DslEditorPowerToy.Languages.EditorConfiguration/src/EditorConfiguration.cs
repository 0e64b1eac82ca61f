#pragma warning disable 1591

namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	/// <summary>
	/// Class to represent shape for DslEditor domain class.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("DslEditorPowerToy.Languages.EditorConfiguration.DslEditorShape.DisplayName", typeof(global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("ba38df2a-98ba-4a9a-bba9-673615f64d66")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("DslEditorPowerToy.Languages.EditorConfiguration.DslEditorShape.Description", typeof(global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
	public abstract class DslEditorShapeBase : global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShape
	{
		#region Constructor, domain class Id
		/// <summary>
		/// DslEditorShape domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid("ba38df2a-98ba-4a9a-bba9-673615f64d66");

		/// <summary>
		/// DslEditorShape domain class constructor.
		/// </summary>
		/// <param name="partition">Factory partition.</param>
		/// <param name="propertyAssignments">Property assignments.</param>
		protected DslEditorShapeBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Style/resource set
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		
		/// <summary>
		/// The StyleSet associated with the DslEditorShape class.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// The style set is built lazily and shared by every instance through a static
				// field. InitializeResources therefore runs once per type, not once per shape, and
				// the check-then-assign has no lock.
				if ((classStyleSet == null))
				{
					classStyleSet = this.CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion
		#region Shape fields
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;

		/// <summary>
		/// Gets description of the custom ShapeFields of this shape type.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// This is a static cache shared by all instances. Fields added later to this list
				// are seen by every DslEditorShape.
				if ((shapeFields == null))
				{
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion
		#region Diagram fixup
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		public static event global::System.EventHandler DecoratorsInitialized;
		/// <summary>
		/// Gets decorators of the custom ShapeFields of this shape type.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// The decorator list is built once and cached statically for all DslEditorShape
				// instances. DecoratorsInitialized therefore fires only on this first build, and
				// handlers attached after it never run.
				if ((decorators == null))
				{
					decorators = base.CreateDecorators();
					// The event is raised after the list is assigned, so handlers that read
					// Decorators get the cached list back instead of building it again.
					if ((DecoratorsInitialized != null))
					{
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		/// <summary>
		/// Search decorator from decorators collection.
		/// </summary>
		/// <param name="decoratorName">Decorator name.</param>
		/// <returns>Decorator instance or null if not found.</returns>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindDslEditorShapeDecorator(string decoratorName)
		{
			// This returns null until some shape instance has read Decorators, because this static
			// method does not build the list itself.
			if (decorators == null)
				return null;

			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
		
		/// <summary>
		/// Initializes a new instance of DslEditorShape.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			
			// Decorators that need a host shape are attached to this shape after base
			// initialization. Reading Decorators here can trigger the first build of the static
			// decorator list.
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion
		#region ShapeBehavior
		/// <summary>
		/// Provides the default size for a NestedChildShape when first dragged onto its parent. If AutoResize is used, then this size is
		/// ignored. However, if AutoResize is false on a NestedChildShape, then the shape is initially created with the size specified
		/// by DefaultSize.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(2.5, 0.75);
			}
		}
		#endregion
		#region StyleSetResourceInitialization
		/// <summary>
		/// Initializes the default resources of the ClassStyleSet.
		/// </summary>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings pen1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			pen1.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightGray);
			// The pen width and font sizes are in diagram units (inches). For example, 0.1388889 ×
			// 72 = 10 pt and 0.09722222 × 72 = 7 pt, which matches the resource names
			// ShapeTextBold10 and ShapeTextItalic7.
			pen1.Width = 0.020F;
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ShapeOutline, pen1);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brush1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			brush1.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.ActiveCaption);
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, brush1);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brush2 = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			brush2.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White);
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeText, brush2);
			global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings font1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
			font1.Style = global::System.Drawing.FontStyle.Bold;
			font1.Size = 0.1388889F;
			// The ids registered here must match the DefaultFontId values set on the Caption and
			// Descriptor fields in InitializeShapeFields.
			classStyleSet.AddFont(new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId("", "ShapeTextBold10"), global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramFonts.ShapeText, font1);
			font1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
			font1.Style = global::System.Drawing.FontStyle.Italic;
			font1.Size = 0.09722222F;
			classStyleSet.AddFont(new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId("", "ShapeTextItalic7"), global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramFonts.ShapeText, font1);
		}
		#endregion
		#region ShapeGradientBackground
		/// <summary>
		/// Gets a value indicating if this shape uses a background gradient.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Gets the background gradient mode of this shape.
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			get
			{
				return global::System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			}
		}
		#endregion
		#region Initialize shape fields
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textField1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("Caption");
			textField1.DefaultText = global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel.SingletonResourceManager.GetString("DslEditorShapeCaptionDefaultText");
			textField1.DefaultFocusable = true;
			textField1.DefaultAutoSize = true;
			textField1.AnchoringBehavior.MinimumHeightInLines = 1;
			textField1.AnchoringBehavior.MinimumWidthInCharacters = 1;
			textField1.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			textField1.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId("", "ShapeTextBold10");
			shapeFields.Add(textField1);
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textField2 = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("Descriptor");
			textField2.DefaultText = global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel.SingletonResourceManager.GetString("DslEditorShapeDescriptorDefaultText");
			textField2.DefaultFocusable = true;
			textField2.DefaultAutoSize = true;
			textField2.AnchoringBehavior.MinimumHeightInLines = 1;
			textField2.AnchoringBehavior.MinimumWidthInCharacters = 1;
			textField2.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			textField2.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId("", "ShapeTextItalic7");
			shapeFields.Add(textField2);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField imageField1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ImageField("Icon");
			imageField1.DefaultImage = global::Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel.SingletonResourceManager.GetObject("DslEditorShapeIconDefaultImage"));
			shapeFields.Add(imageField1);
		}
		#endregion
		#region Initialize decorators
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			// The names looked up here must match the names given to the fields in
			// InitializeShapeFields.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField1 = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "Caption");
			// Offsets are in inches from the inner top-left corner. The icon sits at x 0.05 and
			// the text at x 0.25, to the right of it. Within the 2.5 × 0.75 default size, the
			// caption is at y 0.025 and the descriptor below it at y 0.2.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField1, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, new global::Microsoft.VisualStudio.Modeling.Diagrams.PointD(0.25, 0.025));
			decorators.Add(decorator1);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField2 = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "Descriptor");
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator2 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField2, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, new global::Microsoft.VisualStudio.Modeling.Diagrams.PointD(0.25, 0.2));
			decorators.Add(decorator2);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField shapeField3 = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "Icon");
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator3 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(shapeField3, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopLeft, new global::Microsoft.VisualStudio.Modeling.Diagrams.PointD(0.05, 0.025));
			decorators.Add(decorator3);
		}
		#endregion
		#region CustomFixupRegion
		
		/// <summary>
		/// Repositions decorator shapes after bounds fixup.
		/// </summary>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Host shapes are repositioned only on the first fixup iteration. Later iterations
			// would repeat the same move.
			if ((iteration == 0))
			{
				foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
				{
					if (decorator.RequiresHost)
					{
						decorator.RepositionHostShape(decorator.GetHostShape(this));
					}
				}
			}
		}
		#endregion
	}
}
namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	/// <summary>
	/// Class to represent the shape of DslEditor.
	/// </summary>
	[System.CLSCompliant(true)]
	public class DslEditorShape : global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditorShapeBase
	{
		#region Constructor
		/// <summary>
		/// DslEditorShape domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their values that need to be set atomically with creation.</param>
		public DslEditorShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{
		}
		
		/// <summary>
		/// DslEditorShape domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their values that need to be set atomically with creation.</param>
		public DslEditorShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Shape methods
		/// <summary>
		/// Gets the ShapeGeometry used to draw the shape.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometry ShapeGeometry
		{
			get
			{
				// A new geometry object is returned on every read.
				return new global::DslEditorPowerToy.Languages.EditorConfiguration.HeadStoneShapeGeometry();
			}
		}
		/// <summary>
		/// Creates an AreaField instance to be used as the background gradient.
		/// </summary>
		/// <param name="fieldName">Field name.</param>
		/// <returns>AreaField instance to be used as the background gradient.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.AreaField CreateBackgroundGradientField(string fieldName)
		{
			return new global::DslEditorPowerToy.Languages.EditorConfiguration.HeadStoneShapeAreaField(fieldName);
		}
		#endregion
		#region Overrides
		/// <summary>
		/// On shape inserted.
		/// </summary>
		public override void OnShapeInserted()
		{
			base.OnShapeInserted();
			// Forcing an update of "Active" when the shape is inserted applies the faded look from
			// the element's current value, not only on later changes.
			ShapeHelper.ForceAssociatedPropertyValueUpdate(this, "Active");
		}
		/// <summary>
		/// Initializes the default resources of the ClassStyleSet.
		/// </summary>
		/// <param name="classStyleSet">style set for this shape.</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			// Registering the association makes changes to DslEditor.Active reach
			// OnAssociatedPropertyChanged. Because the style set is cached statically, this runs
			// once per type.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.AssociateValueWith(this.Store, DslEditor.ActiveDomainPropertyId);
		}
		protected override void OnAssociatedPropertyChanged(global::Microsoft.VisualStudio.Modeling.Diagrams.PropertyChangedEventArgs e)
		{
			if ("Active".Equals(e.PropertyName))
			{
				// Active false means faded. The unboxing assumes the new value is a bool.
				bool value = (bool)e.NewValue;
				this.UpdateShapeFadeEffect(!value);
			}
			base.OnAssociatedPropertyChanged(e);
		}
		private void UpdateShapeFadeEffect(bool faded)
		{
			// Each helper receives the faded flag together with the colour or dash style used for
			// the faded state.
			DrawingHelper.UpdateOutlineStyle(this, faded, global::System.Drawing.Drawing2D.DashStyle.Dash, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.ActiveCaption));
			DrawingHelper.UpdateShapeTextStyle(this, faded, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.DimGray));
			DrawingHelper.UpdateBackgroundFillColor(this, faded, global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Silver));
		}
		#endregion
	}

	/// <summary>
	/// Class to represent the shape for EditorConfigurationDiagram diagram.
	/// </summary>
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("62476cd7-a08a-4e2e-bebd-1497f651ae26")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDiagram.DisplayName", typeof(global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDiagram.Description", typeof(global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
	public  abstract class EditorConfigurationDiagramBase : global::Microsoft.VisualStudio.Modeling.Diagrams.Diagram
	{
		#region Constructor,domain class Id

		/// <summary>
		/// EditorConfigurationDiagram domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid("62476cd7-a08a-4e2e-bebd-1497f651ae26");

		/// <summary>
		/// EditorConfigurationDiagram domain class constructor.
		/// </summary>
		/// <param name="partition">Diagram view partition.</param>
		/// <param name="propertyAssignments">Properties assignment.</param>
		protected EditorConfigurationDiagramBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Style/resource set
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		
		/// <summary>
		/// The StyleSet associated with the EditorConfigurationDiagram class.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				if ((classStyleSet == null))
				{
					classStyleSet = this.CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion
		#region Shape fields
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;

		/// <summary>
		/// Gets description of the custom ShapeFields of this shape type.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if ((shapeFields == null))
				{
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion
		#region Toolbox related
		/// <summary>
		/// Gets the Toolbox filters attached to this DSL diagram type.
		/// </summary>
		public override global::System.Collections.ICollection TargetToolboxItemFilterAttributes
		{
			get
			{
				return toolboxFilters;
			}
		}
		/// <summary>
		/// The Require filter limits the toolbox to items tagged "EditorConfiguration.1.1" while
		/// this diagram is active.
		/// </summary>
		private static global::System.ComponentModel.ToolboxItemFilterAttribute[] toolboxFilters = new System.ComponentModel.ToolboxItemFilterAttribute[] {
				new System.ComponentModel.ToolboxItemFilterAttribute("EditorConfiguration.1.1", System.ComponentModel.ToolboxItemFilterType.Require)};
		#endregion
		#region StyleSetResourceInitialization
		/// <summary>
		/// Initializes the default resources of the ClassStyleSet.
		/// </summary>
		/// <param name="classStyleSet">style set for this shape.</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brush1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			brush1.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Silver);
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.DiagramBackground, brush1);
		}
		#endregion
		#region ShapeBehavior
		/// <summary>
		/// Gets a value indicating whether new shapes should automatically be laid out when added to the diagram.
		/// If false, new shapes are initially positioned at <see cref="F:System.Drawing.Point.Empty"/> on the diagram.
		/// </summary>
		public override bool ShouldAutoPlaceChildShapes
		{
			get
			{
				return true;
			}
		}
		#endregion
		#region Shape Creation
		/// <summary>
		/// Automatically creates a shape for domain elements added to the diagram via Partition.Merge.
		/// </summary>
		/// <param name="element">Domain model element for which a shape has to be created.</param>
		/// <returns>Returns true if a shape is automatically created for the given domain model element, false otherwise.</returns>
		protected override bool ShouldAddShapeForElement(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Every element merged onto the diagram gets a shape. CreateChildShape decides which
			// kind, and elements that are not a DslEditor go to the base implementation.
			return true;
		}
		/// <summary>
		/// Creates a diagram node shape for the given domain model element.
		/// </summary>
		/// <param name="element">Model element for which node shape has to be created.</param>
		/// <returns>Node shape representing domain model element.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement CreateChildShape(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if ((element is global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditor))
			{
				global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditorShape shapeElement = new global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditorShape(this.Partition);
				if ((shapeElement != null))
				{
					// The shape takes DefaultSize (2.5 × 0.75) at creation.
					// ShouldAutoPlaceChildShapes then decides its position.
					shapeElement.Size = shapeElement.DefaultSize;
				}
				return shapeElement;
			}
			return base.CreateChildShape(element);
		}
		#endregion
		#region InitializeShapeFields
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			// The handler is attached to a static event each time diagram shape fields are
			// initialized. Because shapeFields is cached statically, this normally happens once
			// per AppDomain, and the handler must be in place before DslEditorShape first builds
			// its decorators.
			DslEditorShapeBase.DecoratorsInitialized += new System.EventHandler(DslEditorShapeDecoratorMap.OnDecoratorsInitialized);
		}
		internal static class DslEditorShapeDecoratorMap
		{
			/// <summary>
			/// AssociatedValues information for shape DslEditorShape at decorator Caption.
			/// </summary>
			public static void OnDecoratorsInitialized(object sender, global::System.EventArgs e)
			{
				
				// The sender is the shape whose Decorators getter first filled the static cache.
				// The association is registered against that shape's store.
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shapeElement = ((global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement)(sender));
				global::Microsoft.VisualStudio.Modeling.Diagrams.AssociatedPropertyInfo propValProperty1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.AssociatedPropertyInfo(global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditor.CaptionDomainPropertyId);
				// This binds the Caption decorator's text to the DslEditor Caption domain
				// property, so the caption shows the element's value instead of the resource
				// default text. FindDecorator must find "Caption", which InitializeDecorators
				// adds, otherwise this call dereferences null.
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(shapeElement.Decorators, "Caption").AssociateValueWith(shapeElement.Store, propValProperty1);
			}
		}
		#endregion
	}

	/// <summary>
	/// Class to represent the diagram view itself, domain model instance.
	/// </summary>
	[System.CLSCompliant(true)]
	public  class EditorConfigurationDiagram : global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDiagramBase
	{
		#region Constructor
		/// <summary>
		/// EditorConfigurationDiagram domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their values that need to be set atomically with creation.</param>
		public EditorConfigurationDiagram(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{
		}
		
		/// <summary>
		/// EditorConfigurationDiagram domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their values that need to be set atomically with creation.</param>
		public EditorConfigurationDiagram(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Overrides
		/// <summary>
		/// Invoked when this diagram is initialized.
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			base.InitializeInstanceResources();
			// The ShapeFields list is shared statically, so only the first instance to initialize
			// its resources adds the banner.
			if (null == FindShapeField(ShapeFields, "Background"))
				DrawingHelper.AddBackgroundImageBanner(ShapeFields, Resources.DomainBackground);
		}
		/// <summary>
		/// Initializes the default resources of the ClassStyleSet.
		/// </summary>
		/// <param name="classStyleSet">style set for this shape.</param>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			// This registers HostingStyle so that its changes reach OnAssociatedPropertyChanged on
			// the diagram.
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.AssociateValueWith(this.Store, DslDomain.HostingStyleDomainPropertyId);
		}
		protected override void OnAssociatedPropertyChanged(global::Microsoft.VisualStudio.Modeling.Diagrams.PropertyChangedEventArgs e)
		{
			if ("HostingStyle".Equals(e.PropertyName))
			{
				// Subject is cast with "as", so a diagram whose subject is not a DslDomain gets
				// null here. That dereference is only reached when one of the two transitions
				// below matches.
				DslDomain dslDomain = this.Subject as DslDomain;
				// Enum.Parse with ignoreCase true round-trips the boxed old and new values through
				// their names. A value whose name is not an EditorHostStyle member throws
				// ArgumentException before any transaction opens.
				EditorHostStyle oldValue = (EditorHostStyle)global::System.Enum.Parse(typeof(EditorHostStyle), e.OldValue.ToString(), true);
				EditorHostStyle newValue = (EditorHostStyle)global::System.Enum.Parse(typeof(EditorHostStyle), e.NewValue.ToString(), true);
				// The navigation change is made inside its own store transaction, because domain
				// property writes need one. Disposing the transaction without Commit, for example
				// when an exception is thrown, rolls the change back.
				using (global::Microsoft.VisualStudio.Modeling.Transaction tx = this.Store.TransactionManager.BeginTransaction(Resources.Transaction_UpdateDefaultNavigation))
				{
					// Only two transitions move the navigation: ToolWindow to Designer selects
					// Vertical, and Designer to ToolWindow selects HorizontalTabsBottom. Every other
					// transition leaves NavigationStyle as it is.
					if (EditorHostStyle.ToolWindow == oldValue && EditorHostStyle.Designer == newValue)
						dslDomain.NavigationStyle = DslEditorPowerToy.Controls.NavigationOrientationStyle.Vertical;
					if (EditorHostStyle.Designer == oldValue && EditorHostStyle.ToolWindow == newValue)
						dslDomain.NavigationStyle = DslEditorPowerToy.Controls.NavigationOrientationStyle.HorizontalTabsBottom;
					
					// The commit runs even when neither transition matched, so an empty
					// transaction is committed in that case.
					tx.Commit();
				}
			}

			// The base handler runs after the navigation update for every property, including
			// HostingStyle.
			base.OnAssociatedPropertyChanged(e);
		}
		#endregion
	}
}
#pragma warning restore 1591
