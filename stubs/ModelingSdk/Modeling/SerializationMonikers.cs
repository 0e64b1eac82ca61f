// Stand-in for the DSL modeling SDK: monikers and their resolvers, kept by the store per domain model.
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Modeling
{
	public partial class Store
	{
		private readonly Dictionary<Guid, IMonikerResolver> monikerResolvers = new Dictionary<Guid, IMonikerResolver>();

		public IMonikerResolver FindMonikerResolver(Guid domainModelId)
		{
			IMonikerResolver resolver;
			this.monikerResolvers.TryGetValue(domainModelId, out resolver);
			return resolver;
		}

		public void AddMonikerResolver(Guid domainModelId, IMonikerResolver resolver)
		{
			this.monikerResolvers.Add(domainModelId, resolver);
		}
	}

	public interface IMonikerResolver
	{
	}

	public class MonikerKey
	{
		public MonikerKey(string monikerName, Guid relationshipId, Guid domainClassId, Store store)
		{
			this.MonikerName = monikerName;
			this.RelationshipId = relationshipId;
			this.DomainClassId = domainClassId;
			this.Store = store;
		}

		public string MonikerName { get; private set; }

		public Guid RelationshipId { get; private set; }

		public Guid DomainClassId { get; private set; }

		public Store Store { get; private set; }
	}

	public class Moniker
	{
		public Moniker(MonikerKey key, Store store)
		{
			this.Key = key;
			this.Store = store;
		}

		public MonikerKey Key { get; private set; }

		public Store Store { get; private set; }

		public string Location { get; set; }

		public int Line { get; set; }

		public int Column { get; set; }
	}

	public class AmbiguousMonikerException : Exception
	{
		public AmbiguousMonikerException(string moniker, ModelElement element)
			: base(moniker)
		{
			this.Moniker = moniker;
			this.Element = element;
		}

		public string Moniker { get; private set; }

		public ModelElement Element { get; private set; }
	}

	/// <summary>
	/// Finds elements by the qualified names that a serializer gives them.
	/// </summary>
	public abstract class SimpleMonikerResolver : IMonikerResolver, IDisposable
	{
		private readonly Store store;
		private readonly Dictionary<string, ModelElement> elements = new Dictionary<string, ModelElement>();
		private bool isDisposed;

		protected SimpleMonikerResolver(Store store)
		{
			this.store = store;
		}

		public SerializationContext SerializationContext { get; set; }

		protected bool IsDisposed
		{
			get { return this.isDisposed; }
		}

		protected virtual bool CanBeMonikerized(DomainClassInfo domainClassInfo)
		{
			return false;
		}

		protected abstract string CalculateQualifiedName(ModelElement element);

		/// <summary>
		/// Registers the element under its qualified name within its domain class; another
		/// element already under that name makes it ambiguous.
		/// </summary>
		public void ProcessAddedElement(ModelElement element)
		{
			DomainClassInfo domainClass = element.GetDomainClass();
			if (!CanBeMonikerized(domainClass))
				return;
			string moniker = CalculateQualifiedName(element);
			string key = domainClass.Id + "/" + moniker;
			ModelElement existing;
			if (this.elements.TryGetValue(key, out existing) && existing != element)
				throw new AmbiguousMonikerException(moniker, existing);
			this.elements[key] = element;
		}

		/// <summary>
		/// The one element of the moniker's domain class (or a class derived from it) in the store
		/// whose qualified name is the moniker's; null when there is none, or more than one, each
		/// told to the handler for that case.
		/// </summary>
		internal ModelElement Resolve(Moniker moniker)
		{
			ModelElement found = null;
			foreach (ModelElement element in this.store.ElementDirectory.AllElements)
			{
				DomainClassInfo domainClass = element.GetDomainClass();
				if (!domainClass.IsDerivedFrom(moniker.Key.DomainClassId) || !CanBeMonikerized(domainClass) || moniker.Key.MonikerName != CalculateQualifiedName(element))
					continue;
				if (null != found)
				{
					OnAmbiguousMoniker(this.SerializationContext, moniker.Key.MonikerName, found, element);
					return null;
				}
				found = element;
			}
			if (null == found)
				OnUnresolvedMoniker(null == this.SerializationContext ? null : this.SerializationContext.Result, moniker);
			return found;
		}

		protected virtual void OnUnresolvedMoniker(SerializationResult serializationResult, Moniker moniker)
		{
		}

		protected virtual void OnMonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker)
		{
		}

		protected virtual void OnAmbiguousMoniker(SerializationContext context, string moniker, ModelElement element1, ModelElement element2)
		{
		}

		protected virtual string UnresolvedMonikerExceptionMessage
		{
			get { return string.Empty; }
		}

		public void Dispose()
		{
			this.isDisposed = true;
			this.elements.Clear();
		}
	}
}
