// Stand-in for the DSL modeling SDK: the in-memory store, its partition, element directory, factory and transactions.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

[assembly: CLSCompliant(true)]

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>
	/// Holds the domain models it was made with and the elements created in it, by id.
	/// </summary>
	public partial class Store : IDisposable
	{
		private readonly IServiceProvider serviceProvider;
		private readonly DomainDataDirectory domainDataDirectory = new DomainDataDirectory();
		private readonly Partition defaultPartition;
		private readonly ElementDirectory elementDirectory = new ElementDirectory();
		private readonly RuleManager ruleManager = new RuleManager();
		private readonly TransactionManager transactionManager;
		private readonly ElementFactory elementFactory;
		internal readonly List<DomainModel> domainModels = new List<DomainModel>();
		private bool inRollback;

		public Store(IServiceProvider serviceProvider, params Type[] domainModelTypes)
		{
			this.serviceProvider = serviceProvider;
			this.defaultPartition = new Partition(this);
			this.transactionManager = new TransactionManager(this);
			this.elementFactory = new ElementFactory(this);
			foreach (Type domainModelType in domainModelTypes)
			{
				DomainModel domainModel = (DomainModel)Activator.CreateInstance(domainModelType, this);
				this.domainModels.Add(domainModel);
				this.domainDataDirectory.Add(domainModel);
				this.ruleManager.Add(domainModel);
			}
		}

		public Partition DefaultPartition
		{
			get { return this.defaultPartition; }
		}

		public ElementDirectory ElementDirectory
		{
			get { return this.elementDirectory; }
		}

		public RuleManager RuleManager
		{
			get { return this.ruleManager; }
		}

		public TransactionManager TransactionManager
		{
			get { return this.transactionManager; }
		}

		public ElementFactory ElementFactory
		{
			get { return this.elementFactory; }
		}

		/// <summary>
		/// True only while a rollback takes out the elements its transaction created; there is no undo.
		/// </summary>
		public bool InUndoRedoOrRollback
		{
			get { return this.inRollback; }
		}

		public bool TransactionActive
		{
			get { return null != this.transactionManager.CurrentTransaction; }
		}

		internal DomainDataDirectory DomainDataDirectory
		{
			get { return this.domainDataDirectory; }
		}

		public void Dispose()
		{
			this.elementDirectory.Clear();
		}

		internal void CheckTransaction()
		{
			if (!this.TransactionActive)
				throw new InvalidOperationException("A change to the store needs an open transaction.");
		}

		internal void AddElement(ModelElement element)
		{
			this.elementDirectory.Add(element);
			this.transactionManager.CurrentTransaction.added.Add(element);
		}

		internal void RemoveElement(ModelElement element)
		{
			this.elementDirectory.Remove(element);
		}

		internal void RollBack(List<ModelElement> added)
		{
			this.inRollback = true;
			try
			{
				for (int i = added.Count - 1; 0 <= i; i--)
					added[i].Remove();
			}
			finally
			{
				this.inRollback = false;
			}
		}
	}

	/// <summary>
	/// The store's one partition.
	/// </summary>
	public class Partition
	{
		private readonly Store store;

		internal Partition(Store store)
		{
			this.store = store;
		}

		public Store Store
		{
			get { return this.store; }
		}

		public DomainDataDirectory DomainDataDirectory
		{
			get { return this.store.DomainDataDirectory; }
		}
	}

	/// <summary>
	/// The elements of a store, by id, in the order they were created.
	/// </summary>
	public class ElementDirectory
	{
		private readonly Dictionary<Guid, ModelElement> elements = new Dictionary<Guid, ModelElement>();
		private readonly List<ModelElement> ordered = new List<ModelElement>();

		public ReadOnlyCollection<ModelElement> AllElements
		{
			get { return this.ordered.AsReadOnly(); }
		}

		public ModelElement FindElement(Guid id)
		{
			ModelElement element;
			this.elements.TryGetValue(id, out element);
			return element;
		}

		public ReadOnlyCollection<T> FindElements<T>() where T : ModelElement
		{
			List<T> found = new List<T>();
			foreach (ModelElement element in this.ordered)
			{
				T typed = element as T;
				if (null != typed)
					found.Add(typed);
			}
			return found.AsReadOnly();
		}

		internal void Add(ModelElement element)
		{
			if (this.elements.ContainsKey(element.Id))
				throw new InvalidOperationException("An element with id " + element.Id + " is already in the store.");
			this.elements.Add(element.Id, element);
			this.ordered.Add(element);
		}

		internal void Remove(ModelElement element)
		{
			this.elements.Remove(element.Id);
			this.ordered.Remove(element);
		}

		internal void Clear()
		{
			this.elements.Clear();
			this.ordered.Clear();
		}
	}

	/// <summary>
	/// Creates elements of the store's domain classes through their domain models.
	/// </summary>
	public class ElementFactory
	{
		/// <summary>
		/// The property id under which a PropertyAssignment gives a new element its id.
		/// </summary>
		public static readonly Guid IdPropertyAssignment = new Guid("9b2e5f1c-3d6a-4c8e-a7f0-1e4b8d2c6a90");

		private readonly Store store;

		internal ElementFactory(Store store)
		{
			this.store = store;
		}

		public ModelElement CreateElement(Guid domainClassId)
		{
			DomainClassInfo domainClass = this.store.DomainDataDirectory.GetDomainClass(domainClassId);
			return domainClass.DomainModel.Model.CreateElement(this.store.DefaultPartition, domainClass.ImplementationClass, null);
		}
	}

	/// <summary>
	/// Opens transactions; a transaction opened inside another is nested in it.
	/// </summary>
	public class TransactionManager
	{
		private readonly Store store;

		internal TransactionManager(Store store)
		{
			this.store = store;
		}

		internal Transaction CurrentTransaction { get; set; }

		public Transaction BeginTransaction(string name)
		{
			return BeginTransaction(name, false);
		}

		public Transaction BeginTransaction(string name, bool isSerializing)
		{
			Transaction transaction = new Transaction(this.store, name, this.CurrentTransaction);
			this.CurrentTransaction = transaction;
			return transaction;
		}
	}

	/// <summary>
	/// Commit of the outermost transaction fires the enabled rules on the elements added within it;
	/// rollback takes those elements out again (property values are not restored: no undo).
	/// </summary>
	public class Transaction : IDisposable
	{
		private readonly Store store;
		private readonly Transaction parent;
		private bool isActive = true;
		internal readonly List<ModelElement> added = new List<ModelElement>();

		internal Transaction(Store store, string name, Transaction parent)
		{
			this.store = store;
			this.Name = name;
			this.parent = parent;
		}

		public string Name { get; private set; }

		public bool IsActive
		{
			get { return this.isActive; }
		}

		public void Commit()
		{
			CheckCurrent();
			if (null != this.parent)
				this.parent.added.AddRange(this.added);
			else
			{
				// Rules may add elements of their own; those are fired on in turn.
				for (int i = 0; i < this.added.Count; i++)
					this.store.RuleManager.FireElementAdded(this.added[i]);
			}
			End();
		}

		public void Rollback()
		{
			CheckCurrent();
			this.store.RollBack(this.added);
			End();
		}

		public void Dispose()
		{
			if (this.isActive)
				Rollback();
		}

		private void CheckCurrent()
		{
			if (!this.isActive || this != this.store.TransactionManager.CurrentTransaction)
				throw new InvalidOperationException("Transaction '" + this.Name + "' is not the current transaction.");
		}

		private void End()
		{
			this.isActive = false;
			this.store.TransactionManager.CurrentTransaction = this.parent;
		}
	}
}
