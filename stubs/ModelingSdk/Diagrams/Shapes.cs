// Stand-in for the DSL modeling SDK: diagrams and shapes that keep their subject, bounds and nested shapes (no painting).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using Microsoft.VisualStudio.Modeling;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>
	/// An element that shows another one, its subject.
	/// </summary>
	public abstract class PresentationElement : ModelElement
	{
		/// <summary>
		/// Shape and subject are linked by this plain field and each element's presentations list,
		/// not by the SDK's PresentationViewsSubject domain relationship, so no link element exists
		/// and no link walk reaches it.
		/// </summary>
		private ModelElement subject;

		protected PresentationElement(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		public ModelElement ModelElement
		{
			get { return this.subject; }
			set
			{
				if (null != this.subject)
					this.subject.presentations.Remove(this);
				this.subject = value;
				if (null != value)
					value.presentations.Add(this);
			}
		}

		public ModelElement Subject
		{
			get { return this.subject; }
		}

		internal override void OnRemoved()
		{
			this.ModelElement = null;
		}
	}

	public static class PresentationViewsSubject
	{
		/// <summary>
		/// Returns a read-only view of the element's list here, not the SDK's linked element
		/// collection over that relationship.
		/// </summary>
		public static IList<PresentationElement> GetPresentation(ModelElement element)
		{
			return element.presentations.AsReadOnly();
		}
	}

	public class PropertyChangedEventArgs : EventArgs
	{
		internal PropertyChangedEventArgs(ModelElement element, string propertyName, object oldValue, object newValue)
		{
			this.ModelElement = element;
			this.PropertyName = propertyName;
			this.OldValue = oldValue;
			this.NewValue = newValue;
		}

		public ModelElement ModelElement { get; private set; }

		public string PropertyName { get; private set; }

		public object OldValue { get; private set; }

		public object NewValue { get; private set; }
	}

	public enum BoundsFixupState
	{
		ViewFixup
	}

	public interface IShapeIterator
	{
		void OnShape(ShapeElement shape);
	}

	/// <summary>
	/// A shape: its fields, decorators and style set are built when it is created, from the
	/// shape class's overrides; it keeps its bounds and the shapes nested in it.
	/// </summary>
	public abstract partial class ShapeElement : PresentationElement
	{
		// The domain properties whose changes reach OnAssociatedPropertyChanged of the shapes showing them.
		private static readonly List<Guid> associatedProperties = new List<Guid>();

		private IList<ShapeField> shapeFields;
		private IList<Decorator> decorators;
		private StyleSet styleSet;
		private RectangleD bounds;
		private ShapeElement parentShape;
		private readonly List<ShapeElement> nestedChildShapes = new List<ShapeElement>();

		protected ShapeElement(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
			InitializeInstanceResources();
			OnInitialize();
		}

		protected virtual StyleSet ClassStyleSet
		{
			get { return CreateClassStyleSet(); }
		}

		protected StyleSet CreateClassStyleSet()
		{
			StyleSet classStyleSet = new StyleSet();
			InitializeResources(classStyleSet);
			return classStyleSet;
		}

		/// <summary>
		/// The shape's own style set, which overrides its class's.
		/// </summary>
		public StyleSet StyleSet
		{
			get { return this.styleSet; }
		}

		protected virtual void InitializeResources(StyleSet classStyleSet)
		{
		}

		protected virtual void InitializeInstanceResources()
		{
			this.styleSet = new StyleSet(this.ClassStyleSet);
		}

		public virtual void OnInitialize()
		{
		}

		public virtual IList<ShapeField> ShapeFields
		{
			get
			{
				if (null == this.shapeFields)
					this.shapeFields = CreateShapeFields();
				return this.shapeFields;
			}
		}

		protected IList<ShapeField> CreateShapeFields()
		{
			List<ShapeField> fields = new List<ShapeField>();
			InitializeShapeFields(fields);
			return fields;
		}

		protected virtual void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			if (this.HasBackgroundGradient)
				shapeFields.Add(CreateBackgroundGradientField("Background"));
		}

		protected virtual AreaField CreateBackgroundGradientField(string fieldName)
		{
			return new AreaField(fieldName, 0f, 0f, 0f, 0f);
		}

		public virtual IList<Decorator> Decorators
		{
			get
			{
				if (null == this.decorators)
					this.decorators = CreateDecorators();
				return this.decorators;
			}
		}

		protected IList<Decorator> CreateDecorators()
		{
			List<Decorator> list = new List<Decorator>();
			InitializeDecorators(this.ShapeFields, list);
			return list;
		}

		protected virtual void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
		}

		public static Decorator FindDecorator(IList<Decorator> decorators, string name)
		{
			foreach (Decorator decorator in decorators)
			{
				if (name == decorator.Field.Name)
					return decorator;
			}
			return null;
		}

		public static ShapeField FindShapeField(IList<ShapeField> shapeFields, string name)
		{
			foreach (ShapeField field in shapeFields)
			{
				if (name == field.Name)
					return field;
			}
			return null;
		}

		public virtual bool HasBackgroundGradient
		{
			get { return false; }
		}

		public virtual LinearGradientMode BackgroundGradientMode
		{
			get { return LinearGradientMode.Horizontal; }
		}

		public virtual ShapeGeometry ShapeGeometry
		{
			get { return new ShapeGeometry(); }
		}

		public virtual SizeD DefaultSize
		{
			get { return new SizeD(1.0, 1.0); }
		}

		public SizeD Size
		{
			get { return new SizeD(this.bounds.Width, this.bounds.Height); }
			set
			{
				this.bounds.Width = value.Width;
				this.bounds.Height = value.Height;
			}
		}

		/// <summary>
		/// Where the shape is on the diagram, and its size.
		/// </summary>
		public RectangleD AbsoluteBounds
		{
			get { return this.bounds; }
			set { this.bounds = value; }
		}

		public ShapeElement ParentShape
		{
			get { return this.parentShape; }
		}

		/// <summary>
		/// The nesting is a private list with a read-only view here, not the SDK's embedding
		/// relationship between parent and nested shapes, so shapes can be nested only through
		/// AddNestedChild.
		/// </summary>
		public IList<ShapeElement> NestedChildShapes
		{
			get { return this.nestedChildShapes.AsReadOnly(); }
		}

		/// <summary>
		/// Nests the shape in this one, below the shapes nested before it when asked to place it.
		/// </summary>
		internal void AddNestedChild(ShapeElement shape, bool place)
		{
			if (place)
			{
				RectangleD childBounds = shape.AbsoluteBounds;
				childBounds.X = this.bounds.X + Spacing;
				childBounds.Y = this.bounds.Y + Spacing;
				foreach (ShapeElement sibling in this.nestedChildShapes)
					childBounds.Y = Math.Max(childBounds.Y, sibling.AbsoluteBounds.Bottom + Spacing);
				shape.AbsoluteBounds = childBounds;
			}
			shape.parentShape = this;
			this.nestedChildShapes.Add(shape);
		}

		private const double Spacing = 0.25;

		internal override void OnRemoved()
		{
			base.OnRemoved();
			foreach (ShapeElement child in this.nestedChildShapes.ToArray())
				child.Remove();
			if (null != this.parentShape)
				this.parentShape.nestedChildShapes.Remove(this);
		}

		public virtual void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
		}

		public virtual void OnShapeInserted()
		{
		}

		/// <summary>
		/// Ignores the store and registers the property in one list shared by all stores for the
		/// life of the process, unlike the SDK, which registers it with the store it is given.
		/// </summary>
		public static void AssociateValueWith(Store store, Guid domainPropertyId)
		{
			if (!associatedProperties.Contains(domainPropertyId))
				associatedProperties.Add(domainPropertyId);
		}

		protected virtual void OnAssociatedPropertyChanged(PropertyChangedEventArgs e)
		{
		}

		internal static void NotifyAssociatedPropertyChanged(ModelElement element, DomainPropertyInfo property, object oldValue, object newValue)
		{
			if (!associatedProperties.Contains(property.Id))
				return;
			foreach (PresentationElement presentation in element.presentations.ToArray())
			{
				ShapeElement shape = presentation as ShapeElement;
				if (null != shape)
					shape.OnAssociatedPropertyChanged(new PropertyChangedEventArgs(element, property.Name, oldValue, newValue));
			}
		}
	}

	public abstract class NodeShape : ShapeElement
	{
		protected NodeShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	}

	/// <summary>
	/// A diagram: the shape that shows a model's root and nests the shapes of its elements.
	/// </summary>
	public abstract partial class Diagram : NodeShape
	{
		protected Diagram(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		public virtual ICollection TargetToolboxItemFilterAttributes
		{
			get { return new object[0]; }
		}

		public virtual bool ShouldAutoPlaceChildShapes
		{
			get { return false; }
		}

		protected virtual bool ShouldAddShapeForElement(ModelElement element)
		{
			return false;
		}

		protected virtual ShapeElement CreateChildShape(ModelElement element)
		{
			return null;
		}

		/// <summary>
		/// Gives the child element its shape on each diagram that shows the parent and has none for it yet.
		/// </summary>
		public static void FixUpDiagram(ModelElement existingParent, ModelElement newChild)
		{
			foreach (PresentationElement presentation in existingParent.presentations.ToArray())
			{
				Diagram diagram = presentation as Diagram;
				if (null == diagram || null != diagram.FindShape(newChild) || !diagram.ShouldAddShapeForElement(newChild))
					continue;
				ShapeElement shape = diagram.CreateChildShape(newChild);
				if (null == shape)
					continue;
				shape.ModelElement = newChild;
				diagram.AddNestedChild(shape, diagram.ShouldAutoPlaceChildShapes);
				shape.OnShapeInserted();
			}
		}

		private ShapeElement FindShape(ModelElement element)
		{
			foreach (ShapeElement shape in this.NestedChildShapes)
			{
				if (element == shape.Subject)
					return shape;
			}
			return null;
		}
	}

	/// <summary>
	/// The domain model of diagrams and shapes; it adds no domain classes of its own here.
	/// </summary>
	public class CoreDesignSurfaceDomainModel : DomainModel
	{
		public static readonly Guid DomainModelId = new Guid("5a7c3e91-2b4d-4f60-8e1a-9c0d7b3f5e24");

		public CoreDesignSurfaceDomainModel(Store store)
			: base(store, DomainModelId)
		{
		}
	}

	/// <summary>
	/// Shapes follow their subjects on delete and copy without walking links, so this filter doesn't care.
	/// </summary>
	public class CoreDesignSurfaceDeleteClosure : IElementVisitorFilter
	{
		public VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return VisitorFilterResult.DoNotCare;
		}

		public VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return VisitorFilterResult.DoNotCare;
		}
	}

	public class CoreDesignSurfaceCopyClosure : CoreDesignSurfaceDeleteClosure
	{
	}
}
