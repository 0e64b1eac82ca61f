namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	using System;
	using System.Diagnostics;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Resources;
	using System.Collections.ObjectModel;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// Simple moniker resolver that keeps pace with the Domain Model 
	/// as new DomainClasses derived from ModelElements are added.
	/// </summary>
	public class EditorConfigurationSerializationBehaviorMonikerResolver : SimpleMonikerResolver
	{
		/*************************************************************************\
		* This resolver is not tied to a specific serialization behavior, it must *
		* simply remain in sync with the serialization behaviors as new           *
		* classes are added to the domain model.                                  *
		\*************************************************************************/

		private DomainXmlSerializerDirectory directory;

		/// <summary>
		/// Constructs an instance of this Resolver.
		/// </summary>
		/// <param name="store">Store used by resolver.</param>
		/// <param name="directory">Directory used by resolver.</param>
		public EditorConfigurationSerializationBehaviorMonikerResolver(Store store, DomainXmlSerializerDirectory directory) : base(store)
		{
			// Debug.Assert only fires in debug builds, so the explicit null check below is what
			// enforces the rule in release builds.
			Debug.Assert(directory != null);
			if(directory == null)
			{
				throw new ArgumentNullException("directory");
			}

			this.directory = directory;
		}
		
		/// <summary>
		/// Overridden to indicate which elements can be indirectly references by monikers in (and hence require qualification).
		/// </summary>
		protected override bool CanBeMonikerized(DomainClassInfo domainClassInfo)
		{
			// The resolver cannot handle disposed, so return falls when it is disposed.
			if (this.IsDisposed || this.directory == null || domainClassInfo == null)
			{
				return false;
			}
			// Only classes with a registered serializer can be monikerized. A class with no
			// serializer, or one whose MonikerTagName is empty, needs no qualification.
			DomainClassXmlSerializer serializer = this.directory.GetSerializer(domainClassInfo.Id);
			if (serializer != null)
			{
				return !string.IsNullOrEmpty(serializer.MonikerTagName);
			}
			return false;
		}

		/// <summary>
		/// Calculate the qualified name of the specified ModelElement.
		/// </summary>
		/// <param name="mel">ModelElement to be qualified.</param>
		/// <returns></returns>
		protected override string CalculateQualifiedName(ModelElement mel)
		{
			// Returning an empty string instead of throwing keeps a disposed resolver, or a null
			// element, from failing the whole load or save.
			if (this.IsDisposed || this.directory == null || mel == null)
			{
				return string.Empty;
			}
			string result = string.Empty;
			// The qualified name is computed by the element's own class serializer, so adding a
			// domain class without a directory entry leaves its elements unqualified.
			DomainClassXmlSerializer serializer = this.directory.GetSerializer(mel.GetDomainClass().Id);
			if (serializer != null)
			{
				result = serializer.CalculateQualifiedName(this.directory, mel);
			}
			return result;
		}

		/// <summary>
		/// Called during Resolution and Serialization if a moniker cannot resolved to an instance
		/// </summary>
		/// <param name="serializationResult">The SerializationResult to log this event to</param>
		/// <param name="moniker">The unresolved moniker</param>
		protected override void OnUnresolvedMoniker(SerializationResult serializationResult, Moniker moniker)
		{
			// A null result means there is nowhere to log the event, so an unresolved moniker is
			// silently ignored in that case.
			if (serializationResult != null)
			{
				EditorConfigurationSerializationBehaviorSerializationMessages.UnresolvedMoniker(serializationResult, moniker);
			}
		}

		/// <summary>
		/// Called during Resolution and Serialization if a moniker resolves to a link instance that already exists.
		/// This occurs in cases where there are erroneous duplicate links - perhaps serialized by
		/// an older language plug-in.
		/// </summary>
		/// <param name="serializationResult">The SerializationResult to log this event to</param>
		/// <param name="moniker">The unresolved moniker</param>
		protected override void OnMonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker)
		{
			if (serializationResult != null)
			{
				EditorConfigurationSerializationBehaviorSerializationMessages.MonikerResolvedToDuplicateLink(serializationResult, moniker);
			}
			// The message is logged first, then the base handler runs, so the base class still
			// decides how the duplicate link is treated.
			base.OnMonikerResolvedToDuplicateLink (serializationResult, moniker);
		}

		/// <summary>
		/// Called during Serialization if a moniker cannot resolved to a unique instance
		/// </summary>
		/// <param name="context">The SerializationContext to log this event to</param>
		/// <param name="moniker">The unresolved moniker</param>
		protected override void OnAmbiguousMoniker(SerializationContext context, string moniker, ModelElement element1, ModelElement element2)
		{
			if (context != null)
			{
				EditorConfigurationSerializationBehaviorSerializationMessages.AmbiguousMoniker(context, moniker, element1, element2);
			}
			// The ambiguity is reported to the context before the base class applies its own
			// handling.
			base.OnAmbiguousMoniker(context, moniker, element1, element2);
		}

		/// <summary>
		/// The format string for the exception thrown if a moniker cannot be resolved.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected override string UnresolvedMonikerExceptionMessage
		{
			[DebuggerStepThrough]
			get { return EditorConfigurationSerializationBehaviorSerializationMessages.ResourceManager.GetString("CannotOpenDocument"); }
		}
	}

	/// <summary>
	/// Base XML serialization behavior class for the EditorConfiguration domain model.
	/// </summary>
	public abstract class EditorConfigurationSerializationBehaviorBase : DomainXmlSerializationBehavior
	{
		/// <summary>
		/// This list is shared by every instance and filled lazily. The check-then-fill below has
		/// no lock, so concurrent first calls could each build and assign a list.
		/// </summary>
		private static List<DomainXmlSerializerDirectoryEntry> serializerTypes = null;
		
		/// <summary>
		/// Returns a collection of custom serializer directory entries.
		/// </summary>
		/// <value>ReadOnly collection of custom serializer directory entries..</value>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected virtual ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> CustomSerializerTypes
		{
		    [DebuggerStepThrough]
			get { return null; }
		}
		
		/// <summary>
		/// Returns collection of serializer directory entries per domain class this serializer is responsible for.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public override ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers
		{
			get
			{
				// Built once and cached, so CustomSerializerTypes is read only on the first
				// access. A later change to the override's result is never picked up.
				if (serializerTypes == null)
				{
					ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> customSerializerTypes = CustomSerializerTypes;
					int customCount = customSerializerTypes == null ? 0 : customSerializerTypes.Count;
					
					// The capacity is the five built-in entries plus any custom ones. For example,
					// 2 custom entries give a capacity of 7. This is only a sizing hint, so a
					// wrong count does not lose entries.
					serializerTypes = new List<DomainXmlSerializerDirectoryEntry>(5 + customCount); // 5 for the number of classes within the domain model.

					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(global::DslEditorPowerToy.Languages.EditorConfiguration.DslDomain.DomainClassId, typeof(DslDomainSerializer))); 
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditor.DomainClassId, typeof(DslEditorSerializer))); 
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(global::DslEditorPowerToy.Languages.EditorConfiguration.DslDomainHasDslEditors.DomainClassId, typeof(DslDomainHasDslEditorsSerializer))); 
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditorShapeBase.DomainClassId, typeof(DslEditorShapeSerializer))); 
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDiagramBase.DomainClassId, typeof(EditorConfigurationDiagramSerializer))); 

					// Custom entries are appended after the built-in ones rather than replacing
					// them.
					if (customCount > 0)
					{
						serializerTypes.AddRange(customSerializerTypes);
					}
				}
				// AsReadOnly wraps the shared list, so callers cannot add to the cached list
				// through the returned collection.
				return serializerTypes.AsReadOnly();
			}
		}
	}
	
	/// <summary>
	/// XML serialization behavior class for the EditorConfiguration domain model.
	/// </summary>
	public sealed class EditorConfigurationSerializationBehavior : EditorConfigurationSerializationBehaviorBase
	{
		private static EditorConfigurationSerializationBehavior instance = null;

		/// <summary>
		/// The singleton instance of the XML serialization behavior.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static EditorConfigurationSerializationBehavior Instance
		{
			get
			{
				// The singleton is created lazily without a lock, so two threads racing on first
				// use may briefly see different instances.
				if (instance == null)
				{
					instance = new EditorConfigurationSerializationBehavior();
				}

				return instance;
			}
		}

		/// <summary>
		/// The private constructor forces all access through Instance.
		/// </summary>
		private EditorConfigurationSerializationBehavior()
		{
		}
	}//class
}
