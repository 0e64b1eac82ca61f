using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace  DslEditorPowerToy.Languages.EditorConfiguration
{
	/// <summary>
	/// Domain model for DslEditorPowerToy.Languages.EditorConfiguration
	/// </summary>
	[CLSCompliant(true)]
	[DisplayNameResource("DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel.DisplayName", typeof(global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
	[DescriptionResource("DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel.Description", typeof(global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
	[DomainObjectId("23676bde-f1a5-4816-af6a-899c74540ca4")]
	public class EditorConfigurationDomainModel : DomainModel
	{
		#region Fields

		/// <summary>
		/// Name of the resource holding the domain model's display strings
		/// </summary>
		public const string ResourceBaseName = "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx";

		/// <summary>
		/// Domain model Id
		/// </summary>
		public static readonly global::System.Guid DomainModelId = new global::System.Guid("23676bde-f1a5-4816-af6a-899c74540ca4");

		private static global::System.Collections.Generic.Dictionary<global::System.Type, int> createElementMap;
		private static global::System.Collections.Generic.Dictionary<global::System.Type, int> createElementLinkMap;
		private static global::System.Resources.ResourceManager resourceManager;
		private static IElementVisitorFilter copyClosure;
		private static IElementVisitorFilter removeClosure;
		#endregion

		#region Constructor
		
		/// <summary>
		/// DomainModel constructor
		/// </summary>
		public EditorConfigurationDomainModel(global::Microsoft.VisualStudio.Modeling.Store store) : 
				base(store, DomainModelId)
		{
		}
		#endregion
		
		#region Domain model reflection
		
		/// <summary>
		/// Returns a list of generated domain types
		/// </summary>
		protected sealed override global::System.Type[] GetGeneratedDomainModelTypes()
		{
			// FixUpDiagram is listed with the domain classes so that the store knows the rule
			// type. EnableDiagramRules and DisableDiagramRules switch that rule by its type.
			return new global::System.Type[] {
					typeof(DslDomain),
					typeof(DslEditor),
					typeof(DslDomainHasDslEditors),
					typeof(EditorConfigurationDiagram),
					typeof(DslEditorShape),
					typeof(FixUpDiagram)};
		}
		
		/// <summary>
		/// Returns a list of generated domain properties
		/// </summary>
		protected sealed override global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo[] GetGeneratedDomainProperties()
		{
			// Each entry binds a property name string to its id and value handler. The name must
			// match the property declared on the class, or lookups by name will not find it.
			return new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo[] {
					new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DslDomain), "ToolWindowBitmapsFile", global::DslEditorPowerToy.Languages.EditorConfiguration.DslDomain.ToolWindowBitmapsFileDomainPropertyId, typeof(DslDomain.ToolWindowBitmapsFilePropertyHandler)),
					new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DslDomain), "ToolWindowTitle", global::DslEditorPowerToy.Languages.EditorConfiguration.DslDomain.ToolWindowTitleDomainPropertyId, typeof(DslDomain.ToolWindowTitlePropertyHandler)),
					new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DslDomain), "NavigationStyle", global::DslEditorPowerToy.Languages.EditorConfiguration.DslDomain.NavigationStyleDomainPropertyId, typeof(DslDomain.NavigationStylePropertyHandler)),
					new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DslDomain), "HostingStyle", global::DslEditorPowerToy.Languages.EditorConfiguration.DslDomain.HostingStyleDomainPropertyId, typeof(DslDomain.HostingStylePropertyHandler)),
					new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DslEditor), "Caption", global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditor.CaptionDomainPropertyId, typeof(DslEditor.CaptionPropertyHandler)),
					new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DslEditor), "EditorControl", global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditor.EditorControlDomainPropertyId, typeof(DslEditor.EditorControlPropertyHandler)),
					new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DslEditor), "Icon", global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditor.IconDomainPropertyId, typeof(DslEditor.IconPropertyHandler)),
					new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DslEditor), "Active", global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditor.ActiveDomainPropertyId, typeof(DslEditor.ActivePropertyHandler)),
					new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DslEditor), "ClassName", global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditor.ClassNameDomainPropertyId, typeof(DslEditor.ClassNamePropertyHandler)),
					new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainMemberInfo(typeof(DslEditor), "EditorId", global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditor.EditorIdDomainPropertyId, typeof(DslEditor.EditorIdPropertyHandler))};
		}
		
		/// <summary>
		/// Returns a list of generated domain roles
		/// </summary>
		protected sealed override global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo[] GetGeneratedDomainRoles()
		{
			// Both ends of DslDomainHasDslEditors are registered, so the store can resolve either
			// role by its id.
			return new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo[] {
					new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(DslDomainHasDslEditors), "DslDomain", global::DslEditorPowerToy.Languages.EditorConfiguration.DslDomainHasDslEditors.DslDomainDomainRoleId),
					new global::Microsoft.VisualStudio.Modeling.DomainModel.DomainRolePlayerInfo(typeof(DslDomainHasDslEditors), "DslEditor", global::DslEditorPowerToy.Languages.EditorConfiguration.DslDomainHasDslEditors.DslEditorDomainRoleId)};
		}
		
		/// <summary>
		/// Creates an element of specified type
		/// </summary>
		/// <param name="partition">partition in which a new element will be created.</param>
		/// <param name="elementType">type of element to create</param>
		/// <param name="propertyAssignments">A list of assignments of a values to the element properties (optional parameter)</param>
		/// <returns>New element</returns>
		public sealed override global::Microsoft.VisualStudio.Modeling.ModelElement CreateElement(global::Microsoft.VisualStudio.Modeling.Partition partition, global::System.Type elementType, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
		{
			if ((elementType == null))
			{
				throw new ArgumentNullException("elementType");
			}
			// The map is built on the first call and then shared by every store using this domain
			// model.
			if ((createElementMap == null))
			{
				#region Create element map
				// The numbers are switch labels, not ids: each value must match the case below
				// that constructs the same type. Capacity 4 equals the number of creatable
				// classes.
				createElementMap = new global::System.Collections.Generic.Dictionary<global::System.Type, int>(4);
				createElementMap.Add(typeof(DslDomain), 0);
				createElementMap.Add(typeof(DslEditor), 1);
				createElementMap.Add(typeof(EditorConfigurationDiagram), 2);
				createElementMap.Add(typeof(DslEditorShape), 3);
				#endregion
			}
			int index;
			// Only the four classes in the map can be created. FixUpDiagram and the relationship
			// type are refused here, and links go through CreateElementLink.
			if (!createElementMap.TryGetValue(elementType, out index))
			{
				throw new global::System.ArgumentException("elementType is not recognized as a type of domain class which belongs to this domain model.");
			}
			switch (index)
			{
				#region Element creation

				
				case 0:
					return new DslDomain(partition, propertyAssignments);

				
				case 1:
					return new DslEditor(partition, propertyAssignments);

				
				case 2:
					return new EditorConfigurationDiagram(partition, propertyAssignments);

				
				case 3:
					return new DslEditorShape(partition, propertyAssignments);
				#endregion
				// While the map and the cases stay aligned, this branch is not reached.
				default:
					return null;
			}
		}
		
		/// <summary>
		/// Creates an element of specified type
		/// </summary>
		/// <param name="partition">partition in which a new element will be created</param>
		/// <param name="elementLinkType">type of element to create</param>
		/// <param name="roleAssignments">you need to specify a relationship source element and a relationship target element using this parameter</param>
		/// <param name="propertyAssignments">A list of assignments of a values to the element properties (optional parameter)</param>
		/// <returns>New element</returns>
		public sealed override global::Microsoft.VisualStudio.Modeling.ElementLink CreateElementLink(global::Microsoft.VisualStudio.Modeling.Partition partition, global::System.Type elementLinkType, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
		{
			if ((elementLinkType == null))
			{
				throw new global::System.ArgumentNullException("elementType");
			}
			// Role assignments are required because a link cannot exist without both role players.
			if ((roleAssignments == null))
			{
				throw new global::System.ArgumentNullException("roleAssignments");
			}
			if ((createElementLinkMap == null))
			{
				#region Create element map
				// One relationship type, so one entry. Its index 0 must match the single case
				// below.
				createElementLinkMap = new global::System.Collections.Generic.Dictionary<global::System.Type, int>(1);
				createElementLinkMap.Add(typeof(DslEditorPowerToy.Languages.EditorConfiguration.DslDomainHasDslEditors), 0);
				#endregion
			}
			int index;
			if (!createElementLinkMap.TryGetValue(elementLinkType, out index))
			{
				throw new global::System.ArgumentException("elementLinkType is not recognized as a type of domain relationship which belongs to this domain model.");
			}
			switch (index)
			{
				#region Element link creation
				case 0:
					return new DslEditorPowerToy.Languages.EditorConfiguration.DslDomainHasDslEditors(partition, roleAssignments, propertyAssignments);
				#endregion
				default:
					return null;
			}
		}
		#endregion
		
		#region Resources
		
		/// <summary>
		/// Returns the ResourceManager associated with this domain model
		/// </summary>
		public override global::System.Resources.ResourceManager ResourceManager
		{
			[DebuggerStepThrough]
			get
			{
				return global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel.SingletonResourceManager;
			}
		}
		
		/// <summary>
		/// Returns the static ResourceManager associated with this domain model
		/// </summary>
		public static global::System.Resources.ResourceManager SingletonResourceManager
		{
			[DebuggerStepThrough]
			get
			{
				// The manager is created once and shared by all instances of the domain model.
				if ((global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel.resourceManager == null))
				{
					// The base name must match the name of the resources embedded in this
					// assembly. A mismatch is not reported here; it throws
					// MissingManifestResourceException at the first string lookup.
					global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel.resourceManager = new global::System.Resources.ResourceManager(global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel.ResourceBaseName, typeof(global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel).Assembly);
				}
				return global::DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel.resourceManager;
			}
		}
		#endregion

		/// <summary>
		/// GetClosureFilter implementation for the domain model (add's domain specific filtration)
		/// </summary>
		/// <param name="type">closure to get filter for</param>
		/// <param name="rootElements">This parameter may be used when filter depends on the closure root(s)</param>
		/// <returns></returns>
		public override global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter GetClosureFilter(Microsoft.VisualStudio.Modeling.ClosureType type, global::System.Collections.Generic.ICollection<ModelElement> rootElements)
		{
			switch (type)
			{
				// Copy and delete use the domain-specific filter chains. Any other closure type
				// falls back to the base model's filter.
				case global::Microsoft.VisualStudio.Modeling.ClosureType.CopyClosure:
					return CopyClosure;
				case global::Microsoft.VisualStudio.Modeling.ClosureType.DeleteClosure:
					return DeleteClosure;
				default:
					return base.GetClosureFilter(type, rootElements);
			}
		}

		#region Copy & Remove closures & method to retrieve them (GetCopyClosure() and GetRemoveClosure)
		private static IElementVisitorFilter CopyClosure
		{
			get
			{
				// The chain is built once on first use and reused for every store and every copy.
				if ((EditorConfigurationDomainModel.copyClosure == null))
				{
					// Create the chain of closure rules:
					// 1) General rule for the copy closure
					ChainingElementVisitorFilter closure = new ChainingElementVisitorFilter();
					// 2) Domain model specific rules:
					closure.AddFilter(new EditorConfigurationCopyClosure());
					// The domain filter is added before the design-surface filter. Both take part
					// in every copy walk.
					closure.AddFilter(new Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceCopyClosure());
					EditorConfigurationDomainModel.copyClosure = closure;
				}
				return EditorConfigurationDomainModel.copyClosure;
			}
		}

		private static IElementVisitorFilter DeleteClosure
		{
			get
			{
				if ((EditorConfigurationDomainModel.removeClosure == null))
				{
					// Create the chain of closure rules:
					// 1) General rule for the remove closure
					ChainingElementVisitorFilter closure = new ChainingElementVisitorFilter();
					// 2) Domain model specific rules:
					closure.AddFilter(new EditorConfigurationDeleteClosure());
					// The domain filter is added before the design-surface filter, so shapes and
					// diagram parts are walked as well as model elements.
					closure.AddFilter(new Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDeleteClosure());
					EditorConfigurationDomainModel.removeClosure = closure;
				}
				return EditorConfigurationDomainModel.removeClosure;
			}
		}
		#endregion


		#region Diagram Fixup API (Diagram FixUp, Rule Control)
		/// <summary>
		/// Enables the diagram fixup rule of the domain model.
		/// </summary>
		/// <param name="store">current store</param> 
		public static void EnableDiagramRules(global::Microsoft.VisualStudio.Modeling.Store store)
		{
			// A null store is rejected before the rule manager is touched.
			if ((store == null))
			{
				throw new ArgumentNullException("store");
			}  
			global::Microsoft.VisualStudio.Modeling.RuleManager ruleManager = store.RuleManager;
			// This only switches the rule registered for FixUpDiagram. Editors added while it was
			// disabled get no shapes when it is enabled again.
			ruleManager.EnableRule(typeof(FixUpDiagram));
		}  

		/// <summary>
		/// Disables the diagram fixup rule of the domain model.
		/// </summary>
		/// <param name="store">current store</param> 
		public static void DisableDiagramRules(global::Microsoft.VisualStudio.Modeling.Store store)
		{
			// A null store is rejected before the rule manager is touched.
			if ((store == null))
			{
				throw new ArgumentNullException("store");
			}   
			global::Microsoft.VisualStudio.Modeling.RuleManager ruleManager = store.RuleManager;
			ruleManager.DisableRule(typeof(FixUpDiagram));
		}   

		#endregion
	}   
	
	#region Copy/Remove Closure classes
	public class EditorConfigurationDeleteClosureBase : global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{
		private Dictionary<global::System.Guid, bool> domainRoles;

		public EditorConfigurationDeleteClosureBase()
		{
			// The only role in the set is the DslEditor end of DslDomainHasDslEditors. Walking a
			// domain's delete closure therefore reaches its editors, so deleting a domain also
			// deletes them.
			DomainRoles.Add(global::DslEditorPowerToy.Languages.EditorConfiguration.DslDomainHasDslEditors.DslEditorDomainRoleId, true);
		}

		#region IElementVisitorFilter Members

		public virtual global::Microsoft.VisualStudio.Modeling.VisitorFilterResult ShouldVisitRelationship(global::Microsoft.VisualStudio.Modeling.ElementWalker walker, global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.DomainRoleInfo sourceRoleInfo, global::Microsoft.VisualStudio.Modeling.DomainRelationshipInfo domainRelationshipInfo, global::Microsoft.VisualStudio.Modeling.ElementLink targetRelationship)
		{
			// Every relationship is walked for delete. Which role players are included is decided
			// in ShouldVisitRolePlayer.
			return global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.Yes;
		}

		public virtual global::Microsoft.VisualStudio.Modeling.VisitorFilterResult ShouldVisitRolePlayer(global::Microsoft.VisualStudio.Modeling.ElementWalker walker, global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementLink elementLink, global::Microsoft.VisualStudio.Modeling.DomainRoleInfo targetDomainRole, global::Microsoft.VisualStudio.Modeling.ModelElement targetRolePlayer)
		{
			// DoNotCare leaves the decision to the other filters in the chain, rather than
			// excluding the element outright.
			return DomainRoles.ContainsKey(targetDomainRole.Id) ? global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.Yes : global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.DoNotCare;
		}

		#endregion
		
		private Dictionary<global::System.Guid, bool> DomainRoles
		{
			get
			{
				// The set is created on first access, so the constructor can add to it before
				// anything else runs. Only key presence matters; the bool values are never read.
				if  (domainRoles == null)
				{
					domainRoles = new Dictionary<global::System.Guid,bool>();
				}
				return domainRoles;
			}
		}
	}	

	[CLSCompliant(true)]
	public class EditorConfigurationDeleteClosure : EditorConfigurationDeleteClosureBase, global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{
		public EditorConfigurationDeleteClosure():base()
		{
		}
	}	

	public class EditorConfigurationCopyClosureBase : global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{
		private Dictionary<global::System.Guid, bool> domainRoles;

		public EditorConfigurationCopyClosureBase()
		{
			// The copy closure uses the same single role as the delete closure: the DslEditor end
			// of DslDomainHasDslEditors.
			DomainRoles.Add(global::DslEditorPowerToy.Languages.EditorConfiguration.DslDomainHasDslEditors.DslEditorDomainRoleId, true);
		}

		#region IElementVisitorFilter Members

		public virtual global::Microsoft.VisualStudio.Modeling.VisitorFilterResult ShouldVisitRelationship(global::Microsoft.VisualStudio.Modeling.ElementWalker walker, global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.DomainRoleInfo sourceRoleInfo, global::Microsoft.VisualStudio.Modeling.DomainRelationshipInfo domainRelationshipInfo, global::Microsoft.VisualStudio.Modeling.ElementLink targetRelationship)
		{
			// Unlike the delete closure, a relationship is walked only when the source role is in
			// the set. All other relationships are left to the other filters.
			return DomainRoles.ContainsKey(sourceRoleInfo.Id) ? global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.Yes : global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.DoNotCare;
		}

		public virtual global::Microsoft.VisualStudio.Modeling.VisitorFilterResult ShouldVisitRolePlayer(global::Microsoft.VisualStudio.Modeling.ElementWalker walker, global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementLink elementLink, global::Microsoft.VisualStudio.Modeling.DomainRoleInfo targetDomainRole, global::Microsoft.VisualStudio.Modeling.ModelElement targetRolePlayer)
		{
			// A role player is included only when reached through the registered role. For any
			// other role the other filters decide.
			return DomainRoles.ContainsKey(targetDomainRole.Id) ? global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.Yes : global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.DoNotCare;
		}

		#endregion

		private Dictionary<global::System.Guid, bool> DomainRoles
		{
			get
			{
				// The set is created on first access and holds role ids only. The bool values are
				// never read.
				if (domainRoles == null)
				{
					domainRoles = new Dictionary<global::System.Guid,bool>();
				}
				return domainRoles;
			}
		}

	}

	[CLSCompliant(true)]
	public class EditorConfigurationCopyClosure : EditorConfigurationCopyClosureBase, global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{
		public EditorConfigurationCopyClosure():base()
		{
		}
	}
	#endregion

	/// <summary>
	/// Strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	[DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	internal class Resources
	{
		private static System.Resources.ResourceManager resourceMan;
		
		private static System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources()
		{
		}

		/// <summary>
		/// Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					// This uses a different resource base name from the domain model's
					// ResourceManager, so these messages live in a separate resource set.
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DslEditorPowerToy.Languages.EditorConfiguration.CustomCode.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// Overrides the current thread's CurrentUICulture property, for all
		/// resource lookups using this strongly typed resource class.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				// Null means lookups use the current thread's CurrentUICulture.
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to 
		///No editors are active within this domain.  All editors must be active for all extended features of the Domain Specific Language Editor Power Toy to function properly.  You can activate an editor by setting the Active property for a particular editor to &quot;True&quot;.
		///.
		/// </summary>
		internal static string Class_DomainNoEditorsActive
		{
			get
			{
				// Keys with the Class_ prefix are separate entries from the unprefixed ones below.
				// Their texts begin and end with line breaks, so each key returns its own copy of
				// the message.
				return ResourceManager.GetString("Class_DomainNoEditorsActive", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to 
		///No editors exist within this domain.  At least one editor must exist for all extended features of the Domain Specific Language Editor Power Toy to function properly.  Add an editor by adding a new relationship from the Domain to Editor object.
		///.
		/// </summary>
		internal static string Class_DomainNoEditorsExist
		{
			get
			{
				return ResourceManager.GetString("Class_DomainNoEditorsExist", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to 
		///The Tool Window Bitmaps File for the domain was not found.  Make sure that {0} is a valid file, or remove the value from the Tool Window Bitmaps File property.
		///.
		/// </summary>
		internal static string Class_DomainToolWindowBitmapsNotExist
		{
			get
			{
				// The text holds a {0} placeholder for the file path, so it must go through
				// string.Format before display.
				return ResourceManager.GetString("Class_DomainToolWindowBitmapsNotExist", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to 
		///The Tool Window Bitmaps File is not set for this domain.  Please specify a Domain.ToolWindowBitmaps file, or remove the value all together.  At the minimum an empty image strip must be specified.    
		///.
		/// </summary>
		internal static string Class_DomainToolWindowBitmapsUndefined
		{
			get
			{
				return ResourceManager.GetString("Class_DomainToolWindowBitmapsUndefined", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to 
		///The Tool Window Title is not set for this domain.  Please specify a Domain.ToolWindowTitle.    
		///.
		/// </summary>
		internal static string Class_DomainToolWindowTitleUndefined
		{
			get
			{
				return ResourceManager.GetString("Class_DomainToolWindowTitleUndefined", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to 
		///This editor does not have a caption.  Specify a caption for this editor to be displayed within the associated tab.  
		///.
		/// </summary>
		internal static string Class_EditorCaptionUndefined
		{
			get
			{
				return ResourceManager.GetString("Class_EditorCaptionUndefined", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to 
		///The Editor.EditorControl property for this editor could not be resolved.  Please check the referenced assemblies and correct spelling for the associated Editor.EditorControl property and any corresponding constructors or properties or methods which may be referenced at runtime.
		///.
		/// </summary>
		internal static string Class_EditorControlInvalidType
		{
			get
			{
				return ResourceManager.GetString("Class_EditorControlInvalidType", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to 
		///The Editor.EditorControl property for this editor has not been set.   Please specify an Editor.EditorControl.  
		///.
		/// </summary>
		internal static string Class_EditorControlUndefined
		{
			get
			{
				return ResourceManager.GetString("Class_EditorControlUndefined", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to 
		///The icon for this editor could not be found.  Make sure that this editors icon file {0} exists or remove the value for the Editor.Icon property.
		///.
		/// </summary>
		internal static string Class_EditorIconNotExist
		{
			get
			{
				// The text holds a {0} placeholder for the icon file, so it must go through
				// string.Format before display.
				return ResourceManager.GetString("Class_EditorIconNotExist", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap DomainBackground
		{
			get
			{
				// A missing entry yields null and the cast passes null through. An entry of
				// another type throws InvalidCastException.
				object obj = ResourceManager.GetObject("DomainBackground", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to No editors are active within this domain.  All editors must be active for all extended features of the Domain Specific Language Editor Power Toy to function properly.  You can activate an editor by setting the Active property for a particular editor to &quot;True&quot;..
		/// </summary>
		internal static string DomainNoEditorsActive
		{
			get
			{
				return ResourceManager.GetString("DomainNoEditorsActive", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to No editors exist within this domain.  At least one editor must exist for all extended features of the Domain Specific Language Editor Power Toy to function properly.  Add an editor by adding a new relationship from the Domain to Editor object..
		/// </summary>
		internal static string DomainNoEditorsExist
		{
			get
			{
				return ResourceManager.GetString("DomainNoEditorsExist", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to The Tool Window Bitmaps File for the domain was not found.  Make sure that {0} is a valid file, or remove the value from the Tool Window Bitmaps File property..
		/// </summary>
		internal static string DomainToolWindowBitmapsNotExist
		{
			get
			{
				// The text holds a {0} placeholder for the file path, so it must be formatted
				// before display.
				return ResourceManager.GetString("DomainToolWindowBitmapsNotExist", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to The Tool Window Bitmaps File is not set for this domain.  Please specify a Domain.ToolWindowBitmaps file, or remove the value all together.  At the minimum an empty image strip must be specified.    .
		/// </summary>
		internal static string DomainToolWindowBitmapsUndefined
		{
			get
			{
				return ResourceManager.GetString("DomainToolWindowBitmapsUndefined", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to The Tool Window Title is not set for this domain.  Please specify a Domain.ToolWindowTitle..
		/// </summary>
		internal static string DomainToolWindowTitleUndefined
		{
			get
			{
				return ResourceManager.GetString("DomainToolWindowTitleUndefined", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to This editor does not have a caption.  Specify a caption for this editor to be displayed within the associated tab..
		/// </summary>
		internal static string EditorCaptionUndefined
		{
			get
			{
				return ResourceManager.GetString("EditorCaptionUndefined", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to The Editor.EditorControl property for this editor could not be resolved.  Please check the referenced assemblies and correct spelling for the associated Editor.EditorControl property and any corresponding constructors or properties or methods which may be referenced at runtime..
		/// </summary>
		internal static string EditorControlInvalidType
		{
			get
			{
				return ResourceManager.GetString("EditorControlInvalidType", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to The Editor.EditorControl property for this editor has not been set.   Please specify an Editor.EditorControl..
		/// </summary>
		internal static string EditorControlUndefined
		{
			get
			{
				return ResourceManager.GetString("EditorControlUndefined", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to The icon for this editor could not be found.  Make sure that this editors icon file {0} exists or remove the value for the Editor.Icon property..
		/// </summary>
		internal static string EditorIconNotExist
		{
			get
			{
				// The text holds a {0} placeholder for the icon file, so it must be formatted
				// before display.
				return ResourceManager.GetString("EditorIconNotExist", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to Add new Dsl editor into the diagram.
		/// </summary>
		internal static string Transaction_AddNewDslEditor
		{
			get
			{
				return ResourceManager.GetString("Transaction_AddNewDslEditor", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to Forcing property updates..
		/// </summary>
		internal static string Transaction_ForcePropertyUpdate
		{
			get
			{
				// This string names the transaction opened by ShapeHelper, so it is what appears
				// in undo history.
				return ResourceManager.GetString("Transaction_ForcePropertyUpdate", resourceCulture);
			}
		}
		
		/// <summary>
		/// Looks up a localized string similar to Update default navigation values if not set..
		/// </summary>
		internal static string Transaction_UpdateDefaultNavigation
		{
			get
			{
				// The text names a transaction, so it shows up in undo history.
				return ResourceManager.GetString("Transaction_UpdateDefaultNavigation", resourceCulture);
			}
		}
	}
	
	#region FixUp classes

	/// <summary>
	/// The rule is registered disabled and does nothing until EnableDiagramRules is called for the
	/// store. It fires at top-level commit, so it runs once the outermost transaction completes
	/// rather than after each nested change.
	/// </summary>
	[RuleOn(typeof(DslEditorPowerToy.Languages.EditorConfiguration.DslEditor), FireTime=TimeToFire.TopLevelCommit, Priority=300020, InitiallyDisabled=true)]
	internal sealed class FixUpDiagram : AddRule
	{
		/// <summary>
		/// AddRule handler
		/// </summary>
		/// <param name="e">Event args</param>
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			if( e == null )
			{
				throw new ArgumentNullException("e");
			}
			ModelElement element = e.ModelElement;
			// By top-level commit, an editor added earlier in the same transaction may already be
			// deleted. A fix-up for it would refer to a removed element.
			if (element.IsDeleted)
			{
				// Handle the case where an element is added and deleted within the same transaction
				return;
			}
			ModelElement container;
			if (element is DslEditorPowerToy.Languages.EditorConfiguration.DslEditor)
			{
				container = GetParentForDslEditor((DslEditorPowerToy.Languages.EditorConfiguration.DslEditor)element);
			}
			else
			{
				container = null;
			}
			// An editor that is not yet linked to a domain has no parent, so no shape is created
			// for it here.
			if ((container != null))
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.Diagram.FixUpDiagram(container, element);
			}
		}	
		
		/// <summary>
		/// The parent of an editor is the domain that owns it through DslDomainHasDslEditors. The
		/// result is null while the editor has no owning domain.
		/// </summary>
		public static global::DslEditorPowerToy.Languages.EditorConfiguration.DslDomain GetParentForDslEditor(global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditor root)
		{
			global::DslEditorPowerToy.Languages.EditorConfiguration.DslDomain dslDomain = root.DslDomain;
			if (dslDomain == null)
			{
				return null;
			}
			return dslDomain;
		}
	}
	#endregion
	#region ShapeHelpers
	/// <summary>
	/// Utility class used to access helpers used when implementing shapes in the EditorConfigurationDslDiagram.
	/// </summary>
	internal static class ShapeHelper
	{
		/// <summary>
		/// Forces a call to <see cref="DomainPropertyValueHandler.InternalNotifyValueChange"/> 
		/// for the specified property on the shape's associated element.  Useful when you need to explicitly
		/// force a deserialized shape to invoke <see cref="PropertyDisplayedOptions"/> behaviors.
		/// </summary>
		/// <param name="shape">The shape to force an associated element property update for.</param>
		/// <param name="propertyName">The name of the property in the element metadata to force a value update for.</param>
		public static void ForceAssociatedPropertyValueUpdate(global::Microsoft.VisualStudio.Modeling.Diagrams.NodeShape shape, string propertyName)
		{
			// A shape with no subject element throws here, before any store access.
			ModelElement element = shape.Subject;
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			// Do not perform fixup while performing an undo/redo or rollback

			if (!element.Store.InUndoRedoOrRollback)
			{
				// The lookup includes base classes, so a property declared on a base domain class
				// is found too. An unknown name returns null and the method then does nothing,
				// with no error.
				global::Microsoft.VisualStudio.Modeling.DomainPropertyInfo domainProperty = element.GetDomainClass().FindDomainProperty(propertyName, true);
				if (null != domainProperty)
				{
					// The notification has to run inside a transaction. If Invoke throws, the
					// using block disposes the transaction without Commit, so nothing from this
					// call is kept.
					using (global::Microsoft.VisualStudio.Modeling.Transaction transaction = element.Store.TransactionManager.BeginTransaction(global::DslEditorPowerToy.Languages.EditorConfiguration.Resources.Transaction_ForcePropertyUpdate))
					{
						// The handler's notify method is non-public, so it is reached through
						// reflection. NonPublic, Instance and FlattenHierarchy are all needed to
						// find it on the concrete handler type.
						global::System.Reflection.MethodInfo notifyChangedMethod = domainProperty.ValueHandler.GetType().GetMethod("InternalNotifyValueChange", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.FlattenHierarchy);
						// The same current value is passed as both the old and the new value, so
						// listeners get a change notification while the stored value stays the
						// same. This is what makes a shape that was just deserialized re-run its
						// property-driven display behaviour.
						notifyChangedMethod.Invoke(domainProperty.ValueHandler, new object[] { element, domainProperty.GetValue(element), domainProperty.GetValue(element) });
						transaction.Commit();
					}
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// The HelpKeywordHelper helps to register language specific help keywords for model elements and model element input controls of the DSL designer.
	///  Derived class of this abstract class can give corrsponding language specific help keywords when required. Any such derived class must inherit from
	///  <see cref="EditorConfigurationHelpKeywordHelperBase"/>
	/// 
	/// This class contains:
	///  1) A function to get the help keyword given a model element instance, looked up by the full name of the model element class.
	/// 
	///  2) A function to get the help keyword given a domain role instance, looked up by the full name of the relationship class followed by a "/" and the name of the role.
	///  
	///  3) A function to get the help keyword given a domain property instance, looked up by the full name of the class containing the property followed by a "/" and the name of the property.
	/// </summary>
	public abstract class EditorConfigurationHelpKeywordHelperBase
	{
		
		/// <summary>
		/// The member containing the helpKeyword information
		/// </summary>
		private System.Collections.Generic.Dictionary<string, string> helpKeywords;
		/// <summary>
		/// Constructor
		/// </summary>
		protected EditorConfigurationHelpKeywordHelperBase() 
		{
		}
		/// <summary>
		/// Initialize the lists. All members get initialized once per class instantiation.
		/// </summary>
		protected virtual void Initialize()
		{
			// The base class builds an empty table, so every lookup returns the empty string. A
			// derived override should call this first and add entries afterwards, because this
			// call replaces the whole dictionary.
			this.helpKeywords = new System.Collections.Generic.Dictionary<string, string>(0);
		}

		/// <summary>
		/// The protected readonly property which indicates all the help keywords for the EditorConfiguration
		/// </summary>
		protected System.Collections.Generic.IDictionary<string, string> HelpKeywords
		{
			get
			{
				if (this.helpKeywords == null)
				{
					// This covers access before any lookup has run Initialize. A later Initialize
					// call replaces this dictionary and discards what was added to it.
					helpKeywords = new System.Collections.Generic.Dictionary<string, string>(10);
				}
				return this.helpKeywords;
			}
		}

		/// <summary>
		///  Method to retrieve the help keyword associated with a particular model element instance. Returns empty string ("") if one cannot be updated.
		/// </summary>
		/// <param name="modelElement">model element instance</param>
		/// <returns>help keyword string</returns>
		public virtual string GetHelpKeyword(ModelElement modelElement)
		{
			if (modelElement == null)
			{
				throw new System.ArgumentNullException("modelElement");
			}

			// The table is filled lazily on the first lookup, through the virtual Initialize.
			if (helpKeywords == null)
			{
				// Initialize the ClassKeyword lists
				this.Initialize();
			}
			// We now get the help keyword by class full name
			string helpKeyword;
			// The key is the runtime type's full name, so an instance of a subclass does not match
			// an entry made for its base class.
			if (helpKeywords.TryGetValue(modelElement.GetType().FullName, out helpKeyword))
			{
				return helpKeyword;
			}
			else
			{
				return string.Empty;
			}
		}
		
		/// <summary>
		/// Method to retrieve the help keyword associated with the Embedment Relationship role name. Returns empty string ("") if one cannot be obtained.
		/// </summary>
		/// <param name="domainRole">domain role instance</param>
		/// <returns>help keyword string</returns>
		public virtual string GetDomainRoleHelpKeyword(DomainRoleInfo domainRole)
		{
			if (domainRole == null)
			{
				throw new System.ArgumentNullException("domainRole");
			}

			if (helpKeywords == null)
			{
				// Initialize the ClassKeyword lists
				this.Initialize();
			}

			// We therefore find on the basis of the containing class - for an embedment relationship there is only one containing class  
			string helpKeyword;
			// The key is the relationship's full class name, a slash, then the role name. For
			// example,
			// "DslEditorPowerToy.Languages.EditorConfiguration.DslDomainHasDslEditors/DslEditor".
			if (helpKeywords.TryGetValue(domainRole.DomainRelationship.ImplementationClass.FullName + "/" + domainRole.Name, out helpKeyword))
			{
				return helpKeyword;
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		///  Method to retrieve the help keyword associated with a particular model element and its particular archetype property instance. Returns empty string ("") if one cannot be updated.
		/// </summary>
		/// <param name="domainProperty">domain property instance</param>
		/// <returns>help keyword string</returns>
		public virtual string GetDomainPropertyHelpKeyword(DomainPropertyInfo domainProperty)
		{
			if (domainProperty == null)
			{
				throw new System.ArgumentNullException("domainProperty");
			}

			if (helpKeywords == null)
			{
				// Initialize the ClassKeyword lists
				this.Initialize();
			}

			// Else, we now have an archetype property and we find on the basis of the containing class
			string helpKeyword;
			// The key is the full name of the declaring class, a slash, then the property name.
			// For example, "DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/Caption".
			if (helpKeywords.TryGetValue(domainProperty.DomainClass.ImplementationClass.FullName + "/" + domainProperty.Name, out helpKeyword))
			{
				return helpKeyword;
			}
			else
			{
				return string.Empty;
			}
		}
	}
}

namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	/// <summary>
	/// Domain model helper class for registering unique languege specific help keywords for standard Validation and Load/Save UI errors. This is not the same help keyword as the Documentation Index keyword which also has to be registered.
	///  Any class deriving from the abstract class <see cref="EditorConfigurationHelpKeywordHelperBase"/> can give corrsponding language specific help keywords when required
	///  This class inherits the implementation from the derived abstract class <see cref="EditorConfigurationHelpKeywordHelperBase"/> and performs the intended function of 
	///  the HelpKeywordHeper class.
	/// </summary>
	public class EditorConfigurationHelpKeywordHelper: EditorConfigurationHelpKeywordHelperBase
	{
		
		/// <summary>
		/// Constructor
		/// </summary>
		protected EditorConfigurationHelpKeywordHelper() 
		{
		}

		/// <summary>
		/// The Singleton instance
		/// </summary>
		public static EditorConfigurationHelpKeywordHelper Instance
		{
			get
			{
				return null;
			}
		}
	}
}
