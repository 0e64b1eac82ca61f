// Stand-in for the DSL modeling SDK: domain models and the domain classes, properties and roles they register.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Resources;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>
	/// A domain model: its generated tables tell the store its classes, properties, roles and rules.
	/// </summary>
	public abstract class DomainModel
	{
		private readonly Guid id;

		protected DomainModel(Store store, Guid id)
		{
			this.id = id;
		}

		public Guid Id
		{
			get { return this.id; }
		}

		public virtual ResourceManager ResourceManager
		{
			get { return null; }
		}

		protected virtual Type[] GetGeneratedDomainModelTypes()
		{
			return Type.EmptyTypes;
		}

		protected virtual DomainMemberInfo[] GetGeneratedDomainProperties()
		{
			return new DomainMemberInfo[0];
		}

		protected virtual DomainRolePlayerInfo[] GetGeneratedDomainRoles()
		{
			return new DomainRolePlayerInfo[0];
		}

		public virtual ModelElement CreateElement(Partition partition, Type elementType, PropertyAssignment[] propertyAssignments)
		{
			throw new ArgumentException("elementType is not a domain class of this domain model.");
		}

		public virtual ElementLink CreateElementLink(Partition partition, Type elementLinkType, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			throw new ArgumentException("elementLinkType is not a domain relationship of this domain model.");
		}

		/// <summary>
		/// The filter that decides what a copy or a delete reaches from its roots; none by default.
		/// </summary>
		public virtual IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements)
		{
			return null;
		}

		internal Type[] CallGetGeneratedDomainModelTypes()
		{
			return GetGeneratedDomainModelTypes();
		}

		internal DomainMemberInfo[] CallGetGeneratedDomainProperties()
		{
			return GetGeneratedDomainProperties();
		}

		internal DomainRolePlayerInfo[] CallGetGeneratedDomainRoles()
		{
			return GetGeneratedDomainRoles();
		}

		/// <summary>
		/// A domain property: the class that declares it, its name, id and value handler type.
		/// </summary>
		public sealed class DomainMemberInfo
		{
			public DomainMemberInfo(Type implementationClass, string name, Guid id, Type valueHandlerType)
			{
				this.ImplementationClass = implementationClass;
				this.Name = name;
				this.Id = id;
				this.ValueHandlerType = valueHandlerType;
			}

			internal Type ImplementationClass { get; private set; }

			internal string Name { get; private set; }

			internal Guid Id { get; private set; }

			internal Type ValueHandlerType { get; private set; }
		}

		/// <summary>
		/// A domain role: the relationship it belongs to, the name of its property there and its id.
		/// </summary>
		public sealed class DomainRolePlayerInfo
		{
			public DomainRolePlayerInfo(Type implementationClass, string propertyName, Guid id)
			{
				this.ImplementationClass = implementationClass;
				this.PropertyName = propertyName;
				this.Id = id;
			}

			internal Type ImplementationClass { get; private set; }

			internal string PropertyName { get; private set; }

			internal Guid Id { get; private set; }
		}
	}

	public sealed class DomainModelInfo
	{
		internal DomainModelInfo(DomainModel model)
		{
			this.Model = model;
		}

		public Guid Id
		{
			get { return this.Model.Id; }
		}

		internal DomainModel Model { get; private set; }
	}

	/// <summary>
	/// The domain classes, properties and roles of a store's domain models.
	/// </summary>
	public class DomainDataDirectory
	{
		private readonly Dictionary<Guid, DomainClassInfo> classes = new Dictionary<Guid, DomainClassInfo>();
		private readonly Dictionary<Type, DomainClassInfo> classesByType = new Dictionary<Type, DomainClassInfo>();
		private readonly Dictionary<Guid, DomainPropertyInfo> properties = new Dictionary<Guid, DomainPropertyInfo>();
		private readonly Dictionary<Guid, DomainRoleInfo> roles = new Dictionary<Guid, DomainRoleInfo>();

		internal DomainDataDirectory()
		{
		}

		public DomainClassInfo GetDomainClass(Guid domainClassId)
		{
			DomainClassInfo domainClass;
			if (!this.classes.TryGetValue(domainClassId, out domainClass))
				throw new KeyNotFoundException("No domain class " + domainClassId + " in the store.");
			return domainClass;
		}

		internal DomainClassInfo FindDomainClass(Type type)
		{
			DomainClassInfo domainClass;
			if (!this.classesByType.TryGetValue(type, out domainClass))
				throw new KeyNotFoundException(type.FullName + " is not a domain class of the store's domain models.");
			return domainClass;
		}

		internal DomainPropertyInfo GetDomainProperty(Guid domainPropertyId)
		{
			return this.properties[domainPropertyId];
		}

		internal DomainRoleInfo GetDomainRole(Guid domainRoleId)
		{
			return this.roles[domainRoleId];
		}

		internal void Add(DomainModel domainModel)
		{
			DomainModelInfo modelInfo = new DomainModelInfo(domainModel);
			foreach (Type type in domainModel.CallGetGeneratedDomainModelTypes())
			{
				if (!typeof(ModelElement).IsAssignableFrom(type))
					continue;
				DomainObjectIdAttribute id = (DomainObjectIdAttribute)Attribute.GetCustomAttribute(type, typeof(DomainObjectIdAttribute), true);
				DomainClassInfo domainClass = typeof(ElementLink).IsAssignableFrom(type)
					? new DomainRelationshipInfo(this, modelInfo, type, id.Id)
					: new DomainClassInfo(this, modelInfo, type, id.Id);
				this.classes.Add(domainClass.Id, domainClass);
				this.classesByType.Add(type, domainClass);
			}
			foreach (DomainModel.DomainMemberInfo member in domainModel.CallGetGeneratedDomainProperties())
			{
				DomainClassInfo domainClass = this.classesByType[member.ImplementationClass];
				DomainPropertyInfo property = new DomainPropertyInfo(domainClass, member.Name, member.Id, member.ValueHandlerType);
				domainClass.properties.Add(property);
				this.properties.Add(property.Id, property);
			}
			foreach (DomainModel.DomainRolePlayerInfo rolePlayer in domainModel.CallGetGeneratedDomainRoles())
			{
				DomainRelationshipInfo relationship = (DomainRelationshipInfo)this.classesByType[rolePlayer.ImplementationClass];
				DomainRoleInfo role = new DomainRoleInfo(relationship, rolePlayer.PropertyName, rolePlayer.Id);
				relationship.roles.Add(role);
				this.roles.Add(role.Id, role);
			}
		}

		internal DomainClassInfo BaseClassOf(Type type)
		{
			for (Type baseType = type.BaseType; null != baseType; baseType = baseType.BaseType)
			{
				DomainClassInfo baseClass;
				if (this.classesByType.TryGetValue(baseType, out baseClass))
					return baseClass;
			}
			return null;
		}

		internal IEnumerable<DomainClassInfo> AllClasses
		{
			get { return this.classes.Values; }
		}
	}

	public class DomainClassInfo
	{
		private readonly DomainDataDirectory directory;
		internal readonly List<DomainPropertyInfo> properties = new List<DomainPropertyInfo>();

		internal DomainClassInfo(DomainDataDirectory directory, DomainModelInfo domainModel, Type implementationClass, Guid id)
		{
			this.directory = directory;
			this.DomainModel = domainModel;
			this.ImplementationClass = implementationClass;
			this.Id = id;
		}

		public Guid Id { get; private set; }

		public string Name
		{
			get { return this.ImplementationClass.Name; }
		}

		public Type ImplementationClass { get; private set; }

		public DomainModelInfo DomainModel { get; private set; }

		internal DomainClassInfo BaseDomainClass
		{
			get { return this.directory.BaseClassOf(this.ImplementationClass); }
		}

		public ReadOnlyCollection<DomainClassInfo> AllDescendants
		{
			get
			{
				List<DomainClassInfo> descendants = new List<DomainClassInfo>();
				foreach (DomainClassInfo domainClass in this.directory.AllClasses)
				{
					if (domainClass != this && domainClass.IsDerivedFrom(this.Id))
						descendants.Add(domainClass);
				}
				return descendants.AsReadOnly();
			}
		}

		/// <summary>
		/// True for the class itself and for every class derived from the given one.
		/// </summary>
		public bool IsDerivedFrom(Guid domainClassId)
		{
			for (DomainClassInfo domainClass = this; null != domainClass; domainClass = domainClass.BaseDomainClass)
			{
				if (domainClassId == domainClass.Id)
					return true;
			}
			return false;
		}

		public DomainPropertyInfo FindDomainProperty(string propertyName, bool findInBaseClasses)
		{
			for (DomainClassInfo domainClass = this; null != domainClass; domainClass = findInBaseClasses ? domainClass.BaseDomainClass : null)
			{
				foreach (DomainPropertyInfo property in domainClass.properties)
				{
					if (propertyName == property.Name)
						return property;
				}
			}
			return null;
		}

		/// <summary>
		/// The properties of the class and of its base classes.
		/// </summary>
		internal IEnumerable<DomainPropertyInfo> AllDomainProperties
		{
			get
			{
				for (DomainClassInfo domainClass = this; null != domainClass; domainClass = domainClass.BaseDomainClass)
				{
					foreach (DomainPropertyInfo property in domainClass.properties)
						yield return property;
				}
			}
		}

		/// <summary>
		/// The element that embeds the given one: the source of an embedding link it is the target of.
		/// </summary>
		public static ModelElement FindEmbeddingElement(ModelElement element)
		{
			foreach (ElementLink link in element.links)
			{
				DomainRelationshipInfo relationship = (DomainRelationshipInfo)link.GetDomainClass();
				if (relationship.IsEmbedding && element == link.GetRolePlayer(relationship.roles[1].Id))
					return link.GetRolePlayer(relationship.roles[0].Id);
			}
			return null;
		}
	}

	/// <summary>
	/// A domain relationship; its roles are kept source first, target second.
	/// </summary>
	public class DomainRelationshipInfo : DomainClassInfo
	{
		internal readonly List<DomainRoleInfo> roles = new List<DomainRoleInfo>();

		internal DomainRelationshipInfo(DomainDataDirectory directory, DomainModelInfo domainModel, Type implementationClass, Guid id)
			: base(directory, domainModel, implementationClass, id)
		{
		}

		internal bool IsEmbedding
		{
			get
			{
				DomainRelationshipAttribute attribute = (DomainRelationshipAttribute)Attribute.GetCustomAttribute(this.ImplementationClass, typeof(DomainRelationshipAttribute), true);
				return null != attribute && attribute.IsEmbedding;
			}
		}
	}

	public class DomainPropertyInfo
	{
		internal DomainPropertyInfo(DomainClassInfo domainClass, string name, Guid id, Type valueHandlerType)
		{
			this.DomainClass = domainClass;
			this.Name = name;
			this.Id = id;
			// Each handler type keeps its one shared instance in a static Instance field.
			this.ValueHandler = (DomainPropertyValueHandler)valueHandlerType.GetField("Instance", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		}

		public Guid Id { get; private set; }

		public string Name { get; private set; }

		public DomainClassInfo DomainClass { get; private set; }

		public DomainPropertyValueHandler ValueHandler { get; private set; }

		public object GetValue(ModelElement element)
		{
			return this.ValueHandler.GetValueAsObject(element);
		}

		internal void SetValue(ModelElement element, object value)
		{
			this.ValueHandler.SetValueAsObject(element, value);
		}
	}

	/// <summary>
	/// A role of a domain relationship, and the static ways to follow and set links by role.
	/// </summary>
	public class DomainRoleInfo
	{
		/// <summary>
		/// Name takes the role's property name in this stub, whereas the SDK keeps a role's name
		/// and its property name as separate values.
		/// </summary>
		internal DomainRoleInfo(DomainRelationshipInfo domainRelationship, string name, Guid id)
		{
			this.DomainRelationship = domainRelationship;
			this.Name = name;
			this.Id = id;
		}

		public Guid Id { get; private set; }

		public string Name { get; private set; }

		public DomainRelationshipInfo DomainRelationship { get; private set; }

		internal DomainRoleInfo OppositeDomainRole
		{
			get { return this.DomainRelationship.roles[0] == this ? this.DomainRelationship.roles[1] : this.DomainRelationship.roles[0]; }
		}

		/// <summary>
		/// The elements linked to the given one, which plays the given role in each link.
		/// </summary>
		internal static List<ModelElement> GetLinkedElements(ModelElement element, Guid sourceDomainRoleId)
		{
			DomainRoleInfo oppositeRole = element.Partition.DomainDataDirectory.GetDomainRole(sourceDomainRoleId).OppositeDomainRole;
			List<ModelElement> linked = new List<ModelElement>();
			foreach (ElementLink link in element.links)
			{
				if (element == link.GetRolePlayer(sourceDomainRoleId))
					linked.Add(link.GetRolePlayer(oppositeRole.Id));
			}
			return linked;
		}

		public static ModelElement GetLinkedElement(ModelElement element, Guid sourceDomainRoleId)
		{
			List<ModelElement> linked = GetLinkedElements(element, sourceDomainRoleId);
			return 0 == linked.Count ? null : linked[0];
		}

		/// <summary>
		/// Replaces the links of the given role by one to the new element, or by none for null.
		/// </summary>
		public static void SetLinkedElement(ModelElement element, Guid sourceDomainRoleId, ModelElement newLinkedElement)
		{
			DomainRoleInfo role = element.Partition.DomainDataDirectory.GetDomainRole(sourceDomainRoleId);
			foreach (ElementLink link in GetElementLinks<ElementLink>(element, sourceDomainRoleId))
				link.Delete(role.Id, role.OppositeDomainRole.Id);
			if (null != newLinkedElement)
				CreateLink(element, role, newLinkedElement);
		}

		internal static ElementLink CreateLink(ModelElement element, DomainRoleInfo role, ModelElement linkedElement)
		{
			RoleAssignment[] roleAssignments = new RoleAssignment[] { new RoleAssignment(role.Id, element), new RoleAssignment(role.OppositeDomainRole.Id, linkedElement) };
			return role.DomainRelationship.DomainModel.Model.CreateElementLink(element.Partition, role.DomainRelationship.ImplementationClass, roleAssignments, null);
		}

		public static ModelElement GetRolePlayer(ElementLink link, Guid domainRoleId)
		{
			return link.GetRolePlayer(domainRoleId);
		}

		public static void SetRolePlayer(ElementLink link, Guid domainRoleId, ModelElement rolePlayer)
		{
			link.Store.CheckTransaction();
			link.SetRolePlayer(domainRoleId, rolePlayer);
		}

		public static ReadOnlyCollection<T> GetElementLinks<T>(ModelElement element, Guid domainRoleId) where T : ElementLink
		{
			List<T> found = new List<T>();
			foreach (ElementLink link in element.links)
			{
				T typed = link as T;
				if (null != typed && element == link.GetRolePlayer(domainRoleId))
					found.Add(typed);
			}
			return found.AsReadOnly();
		}
	}

	#region Attributes

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class DomainObjectIdAttribute : Attribute
	{
		public DomainObjectIdAttribute(string id)
		{
			this.Id = new Guid(id);
		}

		public Guid Id { get; private set; }
	}

	public enum DomainPropertyKind
	{
		Normal,
		Calculated
	}

	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class DomainPropertyAttribute : Attribute
	{
		public DomainPropertyKind Kind { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class DomainRelationshipAttribute : Attribute
	{
		public bool IsEmbedding { get; set; }
	}

	public enum DomainRoleOrder
	{
		Source,
		Target
	}

	public enum Multiplicity
	{
		ZeroMany,
		ZeroOne
	}

	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class DomainRoleAttribute : Attribute
	{
		public DomainRoleAttribute(DomainRoleOrder order)
		{
			this.Order = order;
		}

		public DomainRoleOrder Order { get; private set; }

		public string PropertyName { get; set; }

		public string PropertyDisplayNameKey { get; set; }

		public Multiplicity Multiplicity { get; set; }

		public bool PropagatesDelete { get; set; }

		public bool PropagatesCopy { get; set; }
	}

	#endregion
}
