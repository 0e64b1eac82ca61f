// Stand-in for the DSL modeling SDK: add rules, registered from the domain models' types and fired on top-level commit.
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Modeling
{
	public enum TimeToFire
	{
		TopLevelCommit
	}

	/// <summary>
	/// Names the domain class whose new instances a rule is fired on.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class RuleOnAttribute : Attribute
	{
		public RuleOnAttribute(Type typeRuleIsDefinedOn)
		{
			this.TypeRuleIsDefinedOn = typeRuleIsDefinedOn;
		}

		public Type TypeRuleIsDefinedOn { get; private set; }

		public TimeToFire FireTime { get; set; }

		public int Priority { get; set; }

		public bool InitiallyDisabled { get; set; }
	}

	public abstract class AddRule
	{
		public virtual void ElementAdded(ElementAddedEventArgs e)
		{
		}
	}

	public class ElementAddedEventArgs : EventArgs
	{
		internal ElementAddedEventArgs(ModelElement modelElement)
		{
			this.ModelElement = modelElement;
		}

		public ModelElement ModelElement { get; private set; }
	}

	/// <summary>
	/// The rules of a store's domain models, each enabled or disabled by its type.
	/// </summary>
	public class RuleManager
	{
		private sealed class RuleEntry
		{
			internal AddRule Rule;
			internal RuleOnAttribute On;
			internal bool Enabled;
		}

		private readonly Dictionary<Type, RuleEntry> rules = new Dictionary<Type, RuleEntry>();

		internal RuleManager()
		{
		}

		public void EnableRule(Type ruleType)
		{
			this.rules[ruleType].Enabled = true;
		}

		public void DisableRule(Type ruleType)
		{
			this.rules[ruleType].Enabled = false;
		}

		internal void Add(DomainModel domainModel)
		{
			foreach (Type type in domainModel.CallGetGeneratedDomainModelTypes())
			{
				if (!typeof(AddRule).IsAssignableFrom(type))
					continue;
				RuleEntry entry = new RuleEntry();
				entry.Rule = (AddRule)Activator.CreateInstance(type, true);
				entry.On = (RuleOnAttribute)Attribute.GetCustomAttribute(type, typeof(RuleOnAttribute));
				entry.Enabled = !entry.On.InitiallyDisabled;
				this.rules.Add(type, entry);
			}
		}

		internal void FireElementAdded(ModelElement element)
		{
			foreach (RuleEntry entry in this.rules.Values)
			{
				if (entry.Enabled && entry.On.TypeRuleIsDefinedOn.IsInstanceOfType(element))
					entry.Rule.ElementAdded(new ElementAddedEventArgs(element));
			}
		}
	}
}
