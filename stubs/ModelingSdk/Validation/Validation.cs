// Stand-in for the DSL modeling SDK: validation that calls the elements' validation methods and collects their messages.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using Microsoft.VisualStudio.Modeling;

namespace Microsoft.VisualStudio.Modeling.Validation
{
	[Flags]
	public enum ValidationCategories
	{
		Open = 1,
		Save = 2,
		Menu = 4,
		Load = 8
	}

	public enum ValidationState
	{
		Disabled,
		Enabled
	}

	/// <summary>
	/// Marks a domain class whose validation methods are to be called.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class ValidationStateAttribute : Attribute
	{
		public ValidationStateAttribute(ValidationState state)
		{
			this.State = state;
		}

		public ValidationState State { get; private set; }
	}

	/// <summary>
	/// Marks a method taking a ValidationContext, called when one of its categories is validated.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class ValidationMethodAttribute : Attribute
	{
		public ValidationMethodAttribute(ValidationCategories categories)
		{
			this.Categories = categories;
		}

		public ValidationCategories Categories { get; private set; }
	}

	public enum ValidationMessageKind
	{
		Error,
		Warning
	}

	public class ValidationMessage
	{
		internal ValidationMessage(ValidationMessageKind kind, string description, string code, ModelElement[] elements)
		{
			this.Kind = kind;
			this.Description = description;
			this.Code = code;
			this.ReferencedModelElements = Array.AsReadOnly(elements);
		}

		public ValidationMessageKind Kind { get; private set; }

		public string Description { get; private set; }

		public string Code { get; private set; }

		public ReadOnlyCollection<ModelElement> ReferencedModelElements { get; private set; }
	}

	public class ValidationContext
	{
		private readonly ValidationController controller;

		internal ValidationContext(ValidationController controller)
		{
			this.controller = controller;
		}

		public void LogError(string description, string code, params ModelElement[] elements)
		{
			this.controller.AddMessage(new ValidationMessage(ValidationMessageKind.Error, description, code, elements));
		}

		public void LogWarning(string description, string code, params ModelElement[] elements)
		{
			this.controller.AddMessage(new ValidationMessage(ValidationMessageKind.Warning, description, code, elements));
		}
	}

	public class ValidationMessageObserver
	{
		protected virtual void OnValidationMessageAdded(ValidationMessage addedMessage)
		{
		}

		internal void CallOnValidationMessageAdded(ValidationMessage addedMessage)
		{
			OnValidationMessageAdded(addedMessage);
		}
	}

	/// <summary>
	/// Calls, on each element of a validation-enabled domain class, the validation methods of the
	/// asked categories, and keeps the messages they log; observers are told of each.
	/// </summary>
	public class ValidationController
	{
		private readonly List<ValidationMessage> messages = new List<ValidationMessage>();
		private readonly List<ValidationMessageObserver> observers = new List<ValidationMessageObserver>();

		public ReadOnlyCollection<ValidationMessage> ValidationMessages
		{
			get { return this.messages.AsReadOnly(); }
		}

		public ReadOnlyCollection<ValidationMessage> ErrorMessages
		{
			get { return this.messages.FindAll(delegate(ValidationMessage message) { return ValidationMessageKind.Error == message.Kind; }).AsReadOnly(); }
		}

		public void AddObserver(ValidationMessageObserver observer)
		{
			this.observers.Add(observer);
		}

		public void RemoveObserver(ValidationMessageObserver observer)
		{
			this.observers.Remove(observer);
		}

		public void ClearMessages()
		{
			this.messages.Clear();
		}

		public bool Validate(Store store, ValidationCategories categories)
		{
			return Validate(store.DefaultPartition, categories);
		}

		/// <summary>
		/// True when the validation logged no error.
		/// </summary>
		public bool Validate(Partition partition, ValidationCategories categories)
		{
			int errors = this.ErrorMessages.Count;
			ValidationContext context = new ValidationContext(this);
			// Only the partition's store is used here, so every element of the whole store is
			// checked, whereas the modeling SDK's controller validates just the elements of the
			// given partition.
			foreach (ModelElement element in new List<ModelElement>(partition.Store.ElementDirectory.AllElements))
			{
				ValidationStateAttribute state = (ValidationStateAttribute)Attribute.GetCustomAttribute(element.GetType(), typeof(ValidationStateAttribute), true);
				if (null == state || ValidationState.Enabled != state.State)
					continue;
				for (Type type = element.GetType(); typeof(ModelElement) != type; type = type.BaseType)
				{
					foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						ValidationMethodAttribute attribute = (ValidationMethodAttribute)Attribute.GetCustomAttribute(method, typeof(ValidationMethodAttribute));
						if (null != attribute && 0 != (attribute.Categories & categories))
							method.Invoke(element, new object[] { context });
					}
				}
			}
			return errors == this.ErrorMessages.Count;
		}

		internal void AddMessage(ValidationMessage message)
		{
			this.messages.Add(message);
			foreach (ValidationMessageObserver observer in this.observers.ToArray())
				observer.CallOnValidationMessageAdded(message);
		}
	}
}
