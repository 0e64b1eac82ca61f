// Stand-in for the DSL modeling SDK: domain property value handlers and linked-element collections.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>
	/// Gets and sets one domain property of an element; a change is told to the shapes that show it.
	/// </summary>
	public abstract class DomainPropertyValueHandler
	{
		public abstract Guid DomainPropertyId { get; }

		internal abstract object GetValueAsObject(ModelElement element);

		internal abstract void SetValueAsObject(ModelElement element, object value);
	}

	public abstract class DomainPropertyValueHandler<TElement, TValue> : DomainPropertyValueHandler
		where TElement : ModelElement
	{
		protected DomainPropertyValueHandler()
		{
		}

		public abstract TValue GetValue(TElement element);

		public abstract void SetValue(TElement element, TValue newValue);

		/// <summary>
		/// Called before the value is stored: a change needs an open transaction.
		/// </summary>
		protected void ValueChanging(TElement element, TValue oldValue, TValue newValue)
		{
			element.Store.CheckTransaction();
		}

		/// <summary>
		/// Called after the value is stored.
		/// </summary>
		protected void ValueChanged(TElement element, TValue oldValue, TValue newValue)
		{
			InternalNotifyValueChange(element, oldValue, newValue);
		}

		/// <summary>
		/// Tells the shapes that show the element and are associated with this property of the change.
		/// </summary>
		internal void InternalNotifyValueChange(TElement element, TValue oldValue, TValue newValue)
		{
			DomainPropertyInfo property = element.Partition.DomainDataDirectory.GetDomainProperty(this.DomainPropertyId);
			ShapeElement.NotifyAssociatedPropertyChanged(element, property, oldValue, newValue);
		}

		internal override object GetValueAsObject(ModelElement element)
		{
			return GetValue((TElement)element);
		}

		internal override void SetValueAsObject(ModelElement element, object value)
		{
			SetValue((TElement)element, (TValue)value);
		}
	}

	/// <summary>
	/// A property computed from the element; it can't be set.
	/// </summary>
	public abstract class CalculatedPropertyValueHandler<TElement, TValue> : DomainPropertyValueHandler<TElement, TValue>
		where TElement : ModelElement
	{
		protected CalculatedPropertyValueHandler()
		{
		}

		public override void SetValue(TElement element, TValue newValue)
		{
			throw new InvalidOperationException("A calculated property can't be set.");
		}
	}

	/// <summary>
	/// The elements linked to an element that plays the given role; adding one creates the link.
	/// </summary>
	public class LinkedElementCollection<T> : IEnumerable<T> where T : ModelElement
	{
		private readonly ModelElement sourceElement;
		private readonly Guid sourceDomainRoleId;

		public LinkedElementCollection(ModelElement sourceElement, Guid sourceDomainRoleId)
		{
			this.sourceElement = sourceElement;
			this.sourceDomainRoleId = sourceDomainRoleId;
		}

		public int Count
		{
			get { return DomainRoleInfo.GetLinkedElements(this.sourceElement, this.sourceDomainRoleId).Count; }
		}

		public void Add(T item)
		{
			DomainRoleInfo role = this.sourceElement.Partition.DomainDataDirectory.GetDomainRole(this.sourceDomainRoleId);
			DomainRoleInfo.CreateLink(this.sourceElement, role, item);
		}

		public IEnumerator<T> GetEnumerator()
		{
			foreach (ModelElement element in DomainRoleInfo.GetLinkedElements(this.sourceElement, this.sourceDomainRoleId))
				yield return (T)element;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
