// Stand-in for the DSL modeling SDK: closures, element groups and prototypes, and the host's merge of a prototype.
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Modeling
{
	public enum ClosureType
	{
		CopyClosure,
		DeleteClosure
	}

	public enum VisitorFilterResult
	{
		DoNotCare,
		Yes
	}

	public interface IElementVisitorFilter
	{
		VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship);

		VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer);
	}

	/// <summary>
	/// Asks its filters in turn; the first that cares decides.
	/// </summary>
	public class ChainingElementVisitorFilter : IElementVisitorFilter
	{
		private readonly List<IElementVisitorFilter> filters = new List<IElementVisitorFilter>();

		public void AddFilter(IElementVisitorFilter filter)
		{
			this.filters.Add(filter);
		}

		public VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			foreach (IElementVisitorFilter filter in this.filters)
			{
				VisitorFilterResult result = filter.ShouldVisitRelationship(walker, sourceElement, sourceRoleInfo, domainRelationshipInfo, targetRelationship);
				if (VisitorFilterResult.DoNotCare != result)
					return result;
			}
			return VisitorFilterResult.DoNotCare;
		}

		public VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			foreach (IElementVisitorFilter filter in this.filters)
			{
				VisitorFilterResult result = filter.ShouldVisitRolePlayer(walker, sourceElement, elementLink, targetDomainRole, targetRolePlayer);
				if (VisitorFilterResult.DoNotCare != result)
					return result;
			}
			return VisitorFilterResult.DoNotCare;
		}
	}

	/// <summary>
	/// Walks a closure: from each element, along its links that the store's domain models' filters
	/// let it visit, to the role players they let it reach.
	/// </summary>
	public class ElementWalker
	{
		private readonly IElementVisitorFilter filter;
		private readonly ICollection<Guid> rolesNotToFollow;
		private readonly List<ModelElement> visited;

		private ElementWalker(IElementVisitorFilter filter, ICollection<Guid> rolesNotToFollow, List<ModelElement> visited)
		{
			this.filter = filter;
			this.rolesNotToFollow = rolesNotToFollow;
			this.visited = visited;
		}

		internal static void Walk(ModelElement root, ClosureType type, ICollection<Guid> rolesNotToFollow, List<ModelElement> visited)
		{
			ChainingElementVisitorFilter filter = new ChainingElementVisitorFilter();
			foreach (DomainModel domainModel in root.Store.domainModels)
			{
				IElementVisitorFilter modelFilter = domainModel.GetClosureFilter(type, new ModelElement[] { root });
				if (null != modelFilter)
					filter.AddFilter(modelFilter);
			}
			new ElementWalker(filter, null == rolesNotToFollow ? new Guid[0] : rolesNotToFollow, visited).Visit(root);
		}

		private void Visit(ModelElement element)
		{
			if (this.visited.Contains(element))
				return;
			this.visited.Add(element);
			ElementLink self = element as ElementLink;
			if (null != self)
			{
				foreach (DomainRoleInfo role in ((DomainRelationshipInfo)self.GetDomainClass()).roles)
					VisitRolePlayer(element, self, role);
			}
			foreach (ElementLink link in element.links.ToArray())
			{
				DomainRelationshipInfo relationship = (DomainRelationshipInfo)link.GetDomainClass();
				foreach (DomainRoleInfo sourceRole in relationship.roles)
				{
					if (element != link.GetRolePlayer(sourceRole.Id) || VisitorFilterResult.Yes != this.filter.ShouldVisitRelationship(this, element, sourceRole, relationship, link))
						continue;
					this.visited.Add(link);
					VisitRolePlayer(element, link, sourceRole.OppositeDomainRole);
				}
			}
		}

		private void VisitRolePlayer(ModelElement source, ElementLink link, DomainRoleInfo role)
		{
			ModelElement rolePlayer = link.GetRolePlayer(role.Id);
			if (null != rolePlayer && !this.rolesNotToFollow.Contains(role.Id) && VisitorFilterResult.Yes == this.filter.ShouldVisitRolePlayer(this, source, link, role, rolePlayer))
				Visit(rolePlayer);
		}
	}

	/// <summary>
	/// One element of a prototype: its domain class and property values.
	/// </summary>
	public class ProtoElementBase
	{
		internal ProtoElementBase(Guid domainClassId)
		{
			this.DomainClassId = domainClassId;
			this.Values = new List<PropertyAssignment>();
		}

		public Guid DomainClassId { get; private set; }

		internal List<PropertyAssignment> Values { get; private set; }
	}

	/// <summary>
	/// Elements gathered to be copied into a prototype, or made from one in a partition.
	/// </summary>
	public class ElementGroup
	{
		private readonly Partition partition;
		internal readonly List<ModelElement> elements = new List<ModelElement>();
		internal readonly List<ModelElement> rootElements = new List<ModelElement>();

		public ElementGroup(Partition partition)
		{
			this.partition = partition;
		}

		public void AddGraph(ModelElement rootElement, bool addClosure)
		{
			this.rootElements.Add(rootElement);
			List<ModelElement> graph = new List<ModelElement>();
			if (addClosure)
				ElementWalker.Walk(rootElement, ClosureType.CopyClosure, null, graph);
			else
				graph.Add(rootElement);
			foreach (ModelElement element in graph)
			{
				if (!this.elements.Contains(element))
					this.elements.Add(element);
			}
		}

		/// <summary>
		/// Copies the group's elements, not its links, out of the store.
		/// </summary>
		public ElementGroupPrototype CreatePrototype()
		{
			ElementGroupPrototype prototype = new ElementGroupPrototype();
			foreach (ModelElement element in this.elements)
			{
				if (element is ElementLink)
					continue;
				ProtoElementBase proto = Copy(element);
				if (this.rootElements.Contains(element))
					prototype.roots.Add(proto);
				prototype.elements.Add(proto);
			}
			return prototype;
		}

		private static ProtoElementBase Copy(ModelElement element)
		{
			DomainClassInfo domainClass = element.GetDomainClass();
			ProtoElementBase proto = new ProtoElementBase(domainClass.Id);
			foreach (DomainPropertyInfo property in domainClass.AllDomainProperties)
			{
				if (!IsCalculated(property))
					proto.Values.Add(new PropertyAssignment(property.Id, property.GetValue(element)));
			}
			return proto;
		}

		private static bool IsCalculated(DomainPropertyInfo property)
		{
			for (Type type = property.ValueHandler.GetType(); null != type; type = type.BaseType)
			{
				if (type.IsGenericType && typeof(CalculatedPropertyValueHandler<,>) == type.GetGenericTypeDefinition())
					return true;
			}
			return false;
		}

	}

	/// <summary>
	/// A copy of an element group that outlives its store, such as a toolbox item's.
	/// </summary>
	public class ElementGroupPrototype
	{
		internal readonly List<ProtoElementBase> roots = new List<ProtoElementBase>();
		internal readonly List<ProtoElementBase> elements = new List<ProtoElementBase>();

		internal ElementGroupPrototype()
		{
		}

		/// <summary>
		/// Makes the prototype's elements anew in the partition.
		/// </summary>
		internal ElementGroup Reconstitute(Partition partition)
		{
			ElementGroup group = new ElementGroup(partition);
			DomainDataDirectory directory = partition.DomainDataDirectory;
			foreach (ProtoElementBase proto in this.elements)
			{
				DomainClassInfo domainClass = directory.GetDomainClass(proto.DomainClassId);
				ModelElement element = domainClass.DomainModel.Model.CreateElement(partition, domainClass.ImplementationClass, proto.Values.ToArray());
				group.elements.Add(element);
				if (this.roots.Contains(proto))
					group.rootElements.Add(element);
			}
			return group;
		}
	}

	/// <summary>
	/// What the host does when the user drops a prototype (a toolbox item) on an element, or takes
	/// a merged element off it again.
	/// </summary>
	public static class ElementMerge
	{
		public static bool CanMerge(ModelElement targetElement, ElementGroupPrototype prototype)
		{
			return targetElement.CallCanMerge(prototype.roots[0], prototype);
		}

		/// <summary>
		/// Makes the prototype's elements in the target's partition and relates its roots to the
		/// target; returns the first root.
		/// </summary>
		public static ModelElement Merge(ModelElement targetElement, ElementGroupPrototype prototype)
		{
			if (!CanMerge(targetElement, prototype))
				throw new InvalidOperationException("The prototype can't be merged into this element.");
			ElementGroup group = prototype.Reconstitute(targetElement.Partition);
			foreach (ModelElement root in group.rootElements)
				targetElement.CallMergeRelate(root, group);
			return group.rootElements[0];
		}

		public static void MergeDisconnect(ModelElement targetElement, ModelElement sourceElement)
		{
			targetElement.Store.CheckTransaction();
			targetElement.CallMergeDisconnect(sourceElement);
		}
	}
}
