// Stand-in for the DSL modeling SDK: model elements and links kept in an in-memory store by id.
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>
	/// An element of a store. It joins the store of its partition when created, inside a transaction.
	/// </summary>
	public class ModelElement
	{
		private Guid id;
		private Partition partition;
		private bool isDeleted;
		internal readonly List<ElementLink> links = new List<ElementLink>();
		internal readonly List<PresentationElement> presentations = new List<PresentationElement>();

		protected ModelElement(Partition partition, params PropertyAssignment[] propertyAssignments)
		{
			if (null == partition)
				throw new ArgumentNullException("partition");
			partition.Store.CheckTransaction();
			this.partition = partition;
			this.id = Guid.NewGuid();
			if (null != propertyAssignments)
			{
				foreach (PropertyAssignment assignment in propertyAssignments)
				{
					if (ElementFactory.IdPropertyAssignment == assignment.PropertyId)
						this.id = (Guid)assignment.Value;
				}
			}
			partition.Store.AddElement(this);
			if (null != propertyAssignments)
			{
				foreach (PropertyAssignment assignment in propertyAssignments)
				{
					if (ElementFactory.IdPropertyAssignment != assignment.PropertyId)
						partition.DomainDataDirectory.GetDomainProperty(assignment.PropertyId).SetValue(this, assignment.Value);
				}
			}
		}

		public Guid Id
		{
			get { return this.id; }
		}

		public Partition Partition
		{
			get { return this.partition; }
		}

		public Store Store
		{
			get { return this.partition.Store; }
		}

		public bool IsDeleted
		{
			get { return this.isDeleted; }
		}

		public DomainClassInfo GetDomainClass()
		{
			return this.partition.DomainDataDirectory.FindDomainClass(GetType());
		}

		/// <summary>
		/// Deletes the element, its links and what the domain models' delete closures reach from it,
		/// except along the given roles; the presentations of each deleted element go with it.
		/// </summary>
		public void Delete(params Guid[] domainRolesNotToPropagate)
		{
			this.Store.CheckTransaction();
			List<ModelElement> closure = new List<ModelElement>();
			ElementWalker.Walk(this, ClosureType.DeleteClosure, domainRolesNotToPropagate, closure);
			foreach (ModelElement element in closure)
				element.Remove();
		}

		/// <summary>
		/// Takes the element out of the store with its links and presentations, without propagation.
		/// </summary>
		internal void Remove()
		{
			if (this.isDeleted)
				return;
			this.isDeleted = true;
			this.Store.RemoveElement(this);
			foreach (ElementLink link in this.links.ToArray())
				link.Remove();
			foreach (PresentationElement presentation in this.presentations.ToArray())
				presentation.Remove();
			OnRemoved();
		}

		/// <summary>
		/// Lets links and presentations let go of what they join once they leave the store.
		/// </summary>
		internal virtual void OnRemoved()
		{
		}

		protected virtual bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			return false;
		}

		protected virtual void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
		}

		protected virtual void MergeDisconnect(ModelElement sourceElement)
		{
		}

		internal bool CallCanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			return CanMerge(rootElement, elementGroupPrototype);
		}

		internal void CallMergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
			MergeRelate(sourceElement, elementGroup);
		}

		internal void CallMergeDisconnect(ModelElement sourceElement)
		{
			MergeDisconnect(sourceElement);
		}
	}

	/// <summary>
	/// An instance of a domain relationship: a model element that joins one role player per role.
	/// </summary>
	public abstract class ElementLink : ModelElement
	{
		internal readonly Dictionary<Guid, ModelElement> rolePlayers = new Dictionary<Guid, ModelElement>();

		protected ElementLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
			foreach (RoleAssignment assignment in roleAssignments)
				SetRolePlayer(assignment.DomainRoleId, assignment.RolePlayer);
		}

		internal ModelElement GetRolePlayer(Guid domainRoleId)
		{
			ModelElement rolePlayer;
			this.rolePlayers.TryGetValue(domainRoleId, out rolePlayer);
			return rolePlayer;
		}

		internal void SetRolePlayer(Guid domainRoleId, ModelElement rolePlayer)
		{
			ModelElement oldRolePlayer = GetRolePlayer(domainRoleId);
			if (null != oldRolePlayer)
				oldRolePlayer.links.Remove(this);
			this.rolePlayers[domainRoleId] = rolePlayer;
			if (null != rolePlayer)
				rolePlayer.links.Add(this);
		}

		internal override void OnRemoved()
		{
			foreach (ModelElement rolePlayer in this.rolePlayers.Values)
			{
				if (null != rolePlayer)
					rolePlayer.links.Remove(this);
			}
		}
	}

	public sealed class PropertyAssignment
	{
		public PropertyAssignment(Guid propertyId, object value)
		{
			this.PropertyId = propertyId;
			this.Value = value;
		}

		internal Guid PropertyId { get; private set; }

		internal object Value { get; private set; }
	}

	public sealed class RoleAssignment
	{
		public RoleAssignment(Guid domainRoleId, ModelElement rolePlayer)
		{
			this.DomainRoleId = domainRoleId;
			this.RolePlayer = rolePlayer;
		}

		internal Guid DomainRoleId { get; private set; }

		internal ModelElement RolePlayer { get; private set; }
	}
}
