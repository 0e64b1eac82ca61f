// Stand-in for the DSL modeling SDK: resource-named display attributes and the property-grid descriptor of model elements.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;

namespace Microsoft.VisualStudio.Modeling.Design
{
	/// <summary>
	/// Names the resource, in the given base of the given type's assembly, that holds a display text.
	/// </summary>
	public abstract class ResourceAttribute : Attribute
	{
		protected ResourceAttribute(string resourceKey, Type resourceType, string resourceBaseName)
		{
			this.ResourceKey = resourceKey;
			this.ResourceType = resourceType;
			this.ResourceBaseName = resourceBaseName;
		}

		public string ResourceKey { get; private set; }

		public Type ResourceType { get; private set; }

		public string ResourceBaseName { get; private set; }
	}

	/// <summary>
	/// Here the attribute derives from a plain Attribute and reads no resource, unlike the modeling
	/// SDK, whose attribute derives from DisplayNameAttribute and gives the text it finds in the
	/// resource.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public sealed class DisplayNameResourceAttribute : ResourceAttribute
	{
		public DisplayNameResourceAttribute(string resourceKey, Type resourceType, string resourceBaseName)
			: base(resourceKey, resourceType, resourceBaseName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public sealed class DescriptionResourceAttribute : ResourceAttribute
	{
		public DescriptionResourceAttribute(string resourceKey, Type resourceType, string resourceBaseName)
			: base(resourceKey, resourceType, resourceBaseName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public sealed class CategoryResourceAttribute : ResourceAttribute
	{
		public CategoryResourceAttribute(string resourceKey, Type resourceType, string resourceBaseName)
			: base(resourceKey, resourceType, resourceBaseName)
		{
		}
	}

	/// <summary>
	/// Gives model elements the type descriptor that CreateTypeDescriptor makes.
	/// </summary>
	public class ElementTypeDescriptionProvider : TypeDescriptionProvider
	{
		public ElementTypeDescriptionProvider()
			: base(TypeDescriptor.GetProvider(typeof(object)))
		{
		}

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			ICustomTypeDescriptor parent = base.GetTypeDescriptor(objectType, instance);
			ModelElement element = instance as ModelElement;
			return null == element ? parent : CreateTypeDescriptor(parent, element);
		}

		protected virtual ElementTypeDescriptor CreateTypeDescriptor(ICustomTypeDescriptor parent, ModelElement element)
		{
			return new ElementTypeDescriptor(parent, element);
		}
	}

	/// <summary>
	/// Shows the domain properties of a model element, and no other of its properties.
	/// </summary>
	public class ElementTypeDescriptor : CustomTypeDescriptor
	{
		private readonly ModelElement element;

		public ElementTypeDescriptor(ICustomTypeDescriptor parent, ModelElement element)
			: base(parent)
		{
			this.element = element;
		}

		public ModelElement ModelElement
		{
			get { return this.element; }
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(null);
		}

		/// <summary>
		/// Keeps only the reflected descriptors that share a name with a domain property, unlike
		/// the SDK's descriptor, which builds its own descriptors for domain properties and can add
		/// role players too.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			List<string> domainProperties = new List<string>();
			foreach (DomainPropertyInfo property in this.element.GetDomainClass().AllDomainProperties)
				domainProperties.Add(property.Name);
			List<PropertyDescriptor> shown = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor descriptor in base.GetProperties(attributes))
			{
				if (domainProperties.Contains(descriptor.Name))
					shown.Add(descriptor);
			}
			return new PropertyDescriptorCollection(shown.ToArray());
		}
	}
}
