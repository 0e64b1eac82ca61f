using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Resources;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	/// <summary>
	/// DomainClass DslDomain
	/// </summary>
	[TypeDescriptionProvider(typeof(EditorConfigurationDescriptionProvider))]
	[ValidationState(ValidationState.Enabled)]
	[DomainObjectId("583fa7ef-ba49-4065-9996-994872fc09fe")]
	[DisplayNameResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomain.DisplayName", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
	[DescriptionResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomain.Description", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public class DslDomain : ModelElement
	{
		#region Constructor, domain model reference
		/// <summary>
		/// DslDomain domain class id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x583fa7ef, 0xba49, 0x4065, 0x99, 0x96, 0x99, 0x48, 0x72, 0xfc, 0x09, 0xfe);
		/// <summary>
		/// Initializes a new instance of <see cref="DslDomain"/>.
		/// </summary>
		/// <param name="store"><see cref="Store"/> where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", MessageId = "Microsoft.VisualStudio.Modeling.Partition.get_Id")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", MessageId = "Microsoft.VisualStudio.Modeling.ModelElement.get_Partition")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", MessageId = "Microsoft.VisualStudio.Modeling.ModelElement.get_Store")]
		public DslDomain(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartition : null, propertyAssignments)
		{
		}
		/// <summary>
		/// Initializes a new instance of <see cref="DslDomain"/>.
		/// </summary>
		/// <param name="partition"><see cref="Partition"/> where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public DslDomain(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Properties

		#region ToolWindowBitmapsFile

		/// <summary>
		/// DomainProperty DslDomain.ToolWindowBitmapsFile.
		/// Specifies the path in string format pointing to the 16x16 bitmap file that is used as the master image from which all the other images used in editors tool window are ust to derive their look.
		/// </summary>
		public static readonly Guid ToolWindowBitmapsFileDomainPropertyId = new Guid(0xc3363f89, 0x60f0, 0x45f5, 0x8e, 0xee, 0x49, 0x0b, 0x7b, 0xd4, 0xdb, 0x20);
		/// <summary>
		/// The default here must match the [DefaultValue] on ToolWindowBitmapsFile, or the property
		/// grid will treat the initial value as modified.
		/// </summary>
		private string toolWindowBitmapsFilePropertyStorage = "DslEditorsToolWindowBitmaps.bmp";
		
		internal sealed class ToolWindowBitmapsFilePropertyHandler : DomainPropertyValueHandler<DslDomain, string>
		{
			private ToolWindowBitmapsFilePropertyHandler()
				: base()
			{
			}
			public static readonly ToolWindowBitmapsFilePropertyHandler Instance = new ToolWindowBitmapsFilePropertyHandler();
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return DslDomain.ToolWindowBitmapsFileDomainPropertyId; }
			}
			public sealed override string GetValue(DslDomain element)
			{
				if (element == null) throw new ArgumentNullException("element");
				return element.toolWindowBitmapsFilePropertyStorage;
			}
			/// <summary>
			/// The change notifications fire only when the value really differs. ValueChanging is
			/// raised before the field is written and ValueChanged after, so the store sees the old
			/// and new values in that order.
			/// </summary>
			public sealed override void SetValue(DslDomain element, string newValue)
			{
				if (element == null) throw new ArgumentNullException("element");
				string oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					element.toolWindowBitmapsFilePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
		}
		/// <summary>
		/// Gets or sets <see cref="DslDomain"/>.<see cref="DslDomain.ToolWindowBitmapsFile"/> domain property value.
		/// Specifies the path in string format pointing to the 16x16 bitmap file that is used as the master image from which all the other images used in editors tool window are ust to derive their look.
		/// </summary>
		[DisplayNameResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomain/ToolWindowBitmapsFile.DisplayName", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[CategoryResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomain/ToolWindowBitmapsFile.Category", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DescriptionResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomain/ToolWindowBitmapsFile.Description", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DomainObjectId("c3363f89-60f0-45f5-8eee-490b7bd4db20")]
		[DefaultValue("DslEditorsToolWindowBitmaps.bmp")]
		[Editor(typeof(global::DslEditorPowerToy.ComponentModel.Design.ImageBrowserEditor), typeof(UITypeEditor))]
		public string ToolWindowBitmapsFile
		{
			[DebuggerStepThrough]
			get
			{
				return this.toolWindowBitmapsFilePropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// The setter goes through the handler rather than writing the field, so store
				// notifications are raised. The getter reads the field directly.
				ToolWindowBitmapsFilePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region ToolWindowTitle

		/// <summary>
		/// DomainProperty DslDomain.ToolWindowTitle.
		/// Specifies custom title for the orientation tool window. One can use {DSLName} in the value to specify DSL name (derived from the XML file name) to be used in the tool window as a title. If undefeind it defaults to {DSLName} Details
		/// </summary>
		public static readonly Guid ToolWindowTitleDomainPropertyId = new Guid(0xb4f162a7, 0x2327, 0x48a9, 0x90, 0xdd, 0x24, 0x00, 0x0a, 0xa2, 0x28, 0x47);
		/// <summary>
		/// The default must match [DefaultValue("{DslName} Details")] on ToolWindowTitle.
		/// </summary>
		private string toolWindowTitlePropertyStorage = "{DslName} Details";
		
		internal sealed class ToolWindowTitlePropertyHandler : DomainPropertyValueHandler<DslDomain, string>
		{
			private ToolWindowTitlePropertyHandler()
				: base()
			{
			}
			public static readonly ToolWindowTitlePropertyHandler Instance = new ToolWindowTitlePropertyHandler();
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return DslDomain.ToolWindowTitleDomainPropertyId; }
			}
			public sealed override string GetValue(DslDomain element)
			{
				if (element == null) throw new ArgumentNullException("element");
				return element.toolWindowTitlePropertyStorage;
			}
			public sealed override void SetValue(DslDomain element, string newValue)
			{
				if (element == null) throw new ArgumentNullException("element");
				string oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					element.toolWindowTitlePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
		}
		/// <summary>
		/// Gets or sets <see cref="DslDomain"/>.<see cref="DslDomain.ToolWindowTitle"/> domain property value.
		/// Specifies custom title for the orientation tool window. One can use {DSLName} in the value to specify DSL name (derived from the XML file name) to be used in the tool window as a title. If undefeind it defaults to {DSLName} Details
		/// </summary>
		[DescriptionResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomain/ToolWindowTitle.Description", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[CategoryResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomain/ToolWindowTitle.Category", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DomainObjectId("b4f162a7-2327-48a9-90dd-24000aa22847")]
		[DefaultValue("{DslName} Details")]
		[DisplayNameResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomain/ToolWindowTitle.DisplayName", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		public string ToolWindowTitle
		{
			[DebuggerStepThrough]
			get
			{
				return this.toolWindowTitlePropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				ToolWindowTitlePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region NavigationStyle

		/// <summary>
		/// DomainProperty DslDomain.NavigationStyle.
		/// Orientation (or layout) to be used for dsl nodes navigation tool window
		/// </summary>
		public static readonly Guid NavigationStyleDomainPropertyId = new Guid(0x4e8dd068, 0xa1bb, 0x42a5, 0xbc, 0x62, 0xf7, 0x74, 0x7e, 0xb3, 0xf5, 0xd8);
		/// <summary>
		/// The enum default is parsed from the same string "Vertical" that the [DefaultValue]
		/// attribute uses, which keeps the two in step.
		/// </summary>
		private global::DslEditorPowerToy.Controls.NavigationOrientationStyle navigationStylePropertyStorage = SerializationUtilities.GetValue<global::DslEditorPowerToy.Controls.NavigationOrientationStyle>("Vertical");
		
		internal sealed class NavigationStylePropertyHandler : DomainPropertyValueHandler<DslDomain, global::DslEditorPowerToy.Controls.NavigationOrientationStyle>
		{
			private NavigationStylePropertyHandler()
				: base()
			{
			}
			public static readonly NavigationStylePropertyHandler Instance = new NavigationStylePropertyHandler();
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return DslDomain.NavigationStyleDomainPropertyId; }
			}
			public sealed override global::DslEditorPowerToy.Controls.NavigationOrientationStyle GetValue(DslDomain element)
			{
				if (element == null) throw new ArgumentNullException("element");
				return element.navigationStylePropertyStorage;
			}
			public sealed override void SetValue(DslDomain element, global::DslEditorPowerToy.Controls.NavigationOrientationStyle newValue)
			{
				if (element == null) throw new ArgumentNullException("element");
				global::DslEditorPowerToy.Controls.NavigationOrientationStyle oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					element.navigationStylePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
		}
		/// <summary>
		/// Gets or sets <see cref="DslDomain"/>.<see cref="DslDomain.NavigationStyle"/> domain property value.
		/// Orientation (or layout) to be used for dsl nodes navigation tool window
		/// </summary>
		[DescriptionResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomain/NavigationStyle.Description", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[CategoryResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomain/NavigationStyle.Category", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DomainObjectId("4e8dd068-a1bb-42a5-bc62-f7747eb3f5d8")]
		[DefaultValue(typeof(global::DslEditorPowerToy.Controls.NavigationOrientationStyle), "Vertical")]
		[DisplayNameResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomain/NavigationStyle.DisplayName", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		public global::DslEditorPowerToy.Controls.NavigationOrientationStyle NavigationStyle
		{
			[DebuggerStepThrough]
			get
			{
				return this.navigationStylePropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				NavigationStylePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region HostingStyle

		/// <summary>
		/// DomainProperty DslDomain.HostingStyle.
		/// Defines hosting prefferences for dsl instances created based on this dsl definition.
		/// </summary>
		public static readonly Guid HostingStyleDomainPropertyId = new Guid(0xe3485e1d, 0xd45a, 0x4a03, 0xbb, 0xf5, 0x9b, 0xcf, 0x8f, 0x25, 0x88, 0xa5);
		/// <summary>
		/// The default is parsed from "ToolWindow", the same text as the [DefaultValue] attribute.
		/// With this default the tool window validations apply to a new element.
		/// </summary>
		private EditorHostStyle hostingStylePropertyStorage = SerializationUtilities.GetValue<EditorHostStyle>("ToolWindow");
		
		internal sealed class HostingStylePropertyHandler : DomainPropertyValueHandler<DslDomain, EditorHostStyle>
		{
			private HostingStylePropertyHandler()
				: base()
			{
			}
			public static readonly HostingStylePropertyHandler Instance = new HostingStylePropertyHandler();
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return DslDomain.HostingStyleDomainPropertyId; }
			}
			public sealed override EditorHostStyle GetValue(DslDomain element)
			{
				if (element == null) throw new ArgumentNullException("element");
				return element.hostingStylePropertyStorage;
			}
			public sealed override void SetValue(DslDomain element, EditorHostStyle newValue)
			{
				if (element == null) throw new ArgumentNullException("element");
				EditorHostStyle oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					element.hostingStylePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
		}
		/// <summary>
		/// Gets or sets <see cref="DslDomain"/>.<see cref="DslDomain.HostingStyle"/> domain property value.
		/// Defines hosting prefferences for dsl instances created based on this dsl definition.
		/// </summary>
		[DisplayNameResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomain/HostingStyle.DisplayName", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DescriptionResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomain/HostingStyle.Description", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DomainObjectId("e3485e1d-d45a-4a03-bbf5-9bcf8f2588a5")]
		[CategoryResource("DslEditorPowerToy.Languages.EditorConfiguration.DslDomain/HostingStyle.Category", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DefaultValue(typeof(EditorHostStyle), "ToolWindow")]
		public EditorHostStyle HostingStyle
		{
			[DebuggerStepThrough]
			get
			{
				return this.hostingStylePropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				HostingStylePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#endregion
		#region Opposite role properties
		/// <summary>
		/// Gets <see cref="LinkedElementCollection{TElement}"/>/> of <see cref="DslEditor"/> elements that
		/// are linked to the current <see cref="DslDomain"/> throug DomainClass <see cref="global::DslEditorPowerToy.Languages.EditorConfiguration.DslDomainHasDslEditors"/> and DomainRole DslDomainHasDslEditors opposite <see cref="DslEditor"/>.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Object is returned to the caller")]
		public virtual LinkedElementCollection<global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditor> DslEditors
		{
			[DebuggerStepThrough]
			get
			{
				// A new collection wrapper is built on every access. It reflects the current links
				// at that moment and is not cached.
				return new LinkedElementCollection<global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditor>(this, DslDomainHasDslEditors.DslDomainDomainRoleId);
			}
		}
		#endregion
		#region Customize MergeRelate implementation
		/// <summary>
		/// Verifies if the rootElement of the merge operation is valid. If it isn't,
		/// then it throws an exception.
		/// </summary>
		/// <param name="rootElement">The root element of the merge operation.</param>
		/// <param name="elementGroupPrototype">The prototype from which the source
		/// <see cref="ElementGroup"/> can be generated.</param>
		/// <returns>Returns whether the canMerge result.</returns>
		protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			if (elementGroupPrototype == null) throw new ArgumentNullException("elementGroupPrototype");
			// A null root element falls through to the base check. Only a root whose domain class
			// is DslEditor, or derives from it, is accepted here.
			if (rootElement != null)
			{
				DomainClassInfo rootElementInfo = Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// IsDerivedFrom is used instead of an equality test, so subclasses of DslEditor
				// can also be merged.
				if (rootElementInfo.IsDerivedFrom(DslEditor.DomainClassId))
				{
					return true;
				}
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		}
		/// <summary>
		/// Carries out the actions specified to connect source elements to current (target) element.
		/// Called after reparenting and calling <see cref="SourceElementReparenting(ModelElement, ModelElement)"/>,
		/// but prior to calling <see cref="MergeDisconnect"/>.
		/// </summary>
		/// <param name="sourceElement">The element that is being removed from where it previously existed.</param>
		/// <param name="elementGroup">The group for which this element is a member.</param>
		protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
			if (sourceElement == null) throw new ArgumentNullException("sourceElement");
			// A DslEditor source is linked as an editor of this domain. Any other element is left
			// to the base behaviour.
			global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditor dslEditor = sourceElement as global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditor;
			if (dslEditor != null)
			{
				DslEditors.Add(dslEditor);
			}
			else
			{
				base.MergeRelate(sourceElement, elementGroup);
			}
		}
		/// <summary>
		/// Carries out the actions specified to disconnect the source element from its current place in the model.
		/// Called after <see cref="M:MergeRelate(ModelElement, ElementGroupPrototype)"/>, but prior to
		/// reparenting source elements using the <see cref="SourceElementReparenting(ModelElement, ModelElement)"/> method.
		/// </summary>
		/// <param name="sourceElement">The element that is being removed from where it previously existed.</param>
		protected override void MergeDisconnect(ModelElement sourceElement)
		{
			if (sourceElement == null) throw new ArgumentNullException("sourceElement");
			global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditor dslEditor = sourceElement as global::DslEditorPowerToy.Languages.EditorConfiguration.DslEditor;
			if (dslEditor != null)
			{
				// Deletes every DslDomainHasDslEditors link between this domain and the editor.
				// Both role ids are passed so that deletion propagates along both ends of the link
				// as the store defines it.
				foreach(DslDomainHasDslEditors link in DslDomainHasDslEditors.GetLinks(this, dslEditor))
				{
					link.Delete(DslDomainHasDslEditors.DslDomainDomainRoleId, DslDomainHasDslEditors.DslEditorDomainRoleId);
				}
			}
			else
			{
				base.MergeDisconnect(sourceElement);
			}
		}
		#endregion

		#region Validation methods

		/// <summary>
		/// Verifies that at least one editor is defined with the configuration, otherwise
		/// raises an error message.
		/// </summary>
		[ValidationMethod(ValidationCategories.Save | ValidationCategories.Open | ValidationCategories.Menu)]
		internal void ValidateViewsExist(ValidationContext context)
		{
			// check that at least one editor should be configured
			if (0 == DslEditors.Count)
			{
				context.LogError(Resources.DomainNoEditorsExist, Resources.Class_DomainNoEditorsExist, this);
			}
		}

		/// <summary>
		/// Runs only when at least one editor exists. The empty case is already reported as an
		/// error by ValidateViewsExist. An editor list with no active entry gives only a warning.
		/// </summary>
		[ValidationMethod(ValidationCategories.Save | ValidationCategories.Open | ValidationCategories.Menu)]
		internal void ValidateViewsActive(ValidationContext context)
		{
			// check that at least one editor is marked as active
			if (0 < DslEditors.Count)
			{
				int count = 0;
				foreach (DslEditor dslEditor in DslEditors)
				{
					if (dslEditor.Active)
						count++;
				}
				if (0 == count)
				{
					context.LogWarning(
						Resources.DomainNoEditorsActive,
						Resources.Class_DomainNoEditorsActive,
						this);
				}
			}
		}

		[ValidationMethod(ValidationCategories.Save | ValidationCategories.Open | ValidationCategories.Menu)]
		internal void ValidateToolWindowTitle(ValidationContext context)
		{
			// The title and bitmap checks apply only when HostingStyle is ToolWindow. Under any
			// other hosting style an empty title or a missing file is not reported.
			if (EditorHostStyle.ToolWindow == this.HostingStyle)
			{
				if (string.IsNullOrEmpty(this.ToolWindowTitle))
				{
					context.LogError(
						Resources.DomainToolWindowTitleUndefined,
						Resources.Class_DomainToolWindowTitleUndefined,
						this);
				}
			}
		}

		[ValidationMethod(ValidationCategories.Save | ValidationCategories.Open | ValidationCategories.Menu)]
		internal void ValidateToolWindowBitmaps(ValidationContext context)
		{
			// An empty path and a path that does not exist are reported as separate errors.
			// File.Exists resolves a relative path, such as the default
			// "DslEditorsToolWindowBitmaps.bmp", against the process's current directory.
			if (EditorHostStyle.ToolWindow == this.HostingStyle)
			{
				if (string.IsNullOrEmpty(this.ToolWindowBitmapsFile))
				{
					context.LogError(
						Resources.DomainToolWindowBitmapsUndefined,
						Resources.Class_DomainToolWindowBitmapsUndefined,
						this);
				}
				else if(!File.Exists(this.ToolWindowBitmapsFile))
				{
					context.LogError(
						string.Format(Resources.DomainToolWindowBitmapsNotExist, this.ToolWindowBitmapsFile),
						Resources.Class_DomainToolWindowBitmapsNotExist,
						this);
				}
			}
		}
		#endregion

		#region Moniker ambiguity validation

		/// <summary>
		/// Runs on Open and Load only. For every element in the store it asks the resolver of that
		/// element's domain model whether its moniker clashes with one already registered. Each
		/// clash is logged as an error against this element and the clashing element, and the loop
		/// goes on to the next element.
		/// </summary>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Load)]
		private void ValidateMonikerAmbiguity(ValidationContext context)
		{
			// Walks all elements in the store, not just those owned by this root, so an element of
			// another domain model loaded into the same store is checked by its own model's
			// resolver.
			foreach (ModelElement externalElem in Store.ElementDirectory.AllElements)
			{
				Guid externalElemDomainModelId = externalElem.GetDomainClass().DomainModel.Id;
				IMonikerResolver resolver;
				// TryGetValue leaves resolver null when no resolver is registered for that domain
				// model, and the null check below then skips the element.
				EditorConfigurationSerializationHelper.Instance.GetMonikerResolvers(Store).TryGetValue(externalElemDomainModelId, out resolver);
				if (resolver != null)
				{
					// Only a SimpleMonikerResolver is processed; a resolver of any other type is
					// left alone for both the check and the cleanup below.
					SimpleMonikerResolver simpleResolver = resolver as SimpleMonikerResolver;
					if (simpleResolver != null)
					{
						try
						{
							simpleResolver.ProcessAddedElement(externalElem);
						}
						catch (AmbiguousMonikerException ambiguousMonikerEx)
						{
							// The message is built from the "AmbiguousMoniker" resource with three
							// arguments: the moniker, the name of the element being processed and
							// the name of the element it clashes with.
							context.LogError(
								string.Format(CultureInfo.CurrentCulture, EditorConfigurationDomainModel.SingletonResourceManager.GetString("AmbiguousMoniker"), ambiguousMonikerEx.Moniker, SerializationUtilities.GetElementName(externalElem), SerializationUtilities.GetElementName(ambiguousMonikerEx.Element)),
								"AmbiguousMoniker",
								this,
								ambiguousMonikerEx.Element);
						}
					}
				}
			}

			// Clear resolvers
			foreach (IMonikerResolver resolver in EditorConfigurationSerializationHelper.Instance.GetMonikerResolvers(Store).Values)
			{
				// The resolvers are disposed and the map is cleared after the check, so a later
				// pass builds fresh resolvers for this store. Without this, monikers registered
				// here would still be held and would clash with themselves next time.
				SimpleMonikerResolver simpleResolver = resolver as SimpleMonikerResolver;
				if (simpleResolver != null)
					simpleResolver.Dispose();
			}
			EditorConfigurationSerializationHelper.Instance.GetMonikerResolvers(Store).Clear();
		}
		#endregion
	}

	/// <summary>
	/// Helpers that change the look of diagram shapes. Each Update method either sets an override
	/// or, when update is false, removes an override that was set before.
	/// </summary>
	internal static class DrawingHelper
	{
		public static void AddBackgroundImageBanner(IList<ShapeField> shapeFields, Bitmap image)
		{
			ImageField imageField = new ImageField("Background", image);
			// The banner is drawn only; it never takes focus or selection, so clicks pass through
			// to the shape.
			imageField.DefaultFocusable = false;
			imageField.DefaultSelectable = false;
			imageField.DefaultVisibility = true;
			// The anchors are set after the field is added to the list. The image is pinned 3.0
			// units below the shape's top edge and 0.01 from its left edge.
			shapeFields.Add(imageField);
			imageField.AnchoringBehavior.SetTopAnchor(AnchoringBehavior.Edge.Top, 3.0d);
			imageField.AnchoringBehavior.SetLeftAnchor(AnchoringBehavior.Edge.Left, 0.01d);
		}
		public static void UpdateOutlineStyle(NodeShape shape, bool update, DashStyle updateStyle, Color updateColor)
		{
			if (update)
			{
				PenSettings penSettings = new PenSettings();
				penSettings.DashStyle = updateStyle;
				penSettings.Color = updateColor;
				shape.StyleSet.OverridePen(DiagramPens.ShapeOutline, penSettings);
			}
			else
			{
				// Clearing removes the whole outline pen override, not just its dash style or
				// colour, but only when one of those two was overridden. A pen override that sets
				// neither is left in place.
				PenSettings oldPenSettings = shape.StyleSet.GetOverriddenPenSettings(DiagramPens.ShapeOutline);
				if (null != oldPenSettings)
				{
					if (oldPenSettings.IsOverridden(Microsoft.VisualStudio.Modeling.Diagrams.PenSettingsFlags.DashStyle) ||
						oldPenSettings.IsOverridden(Microsoft.VisualStudio.Modeling.Diagrams.PenSettingsFlags.Color))
						shape.StyleSet.ClearPenOverride(DiagramPens.ShapeOutline);
				}
			}
		}

		public static void UpdateBackgroundFillColor(NodeShape shape, bool update, Color updateColor)
		{
			if (update)
			{
				BrushSettings brushSettings = new BrushSettings();
				brushSettings.Color = updateColor;
				shape.StyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, brushSettings);
			}
			else
			{
				// The background brush override is removed only when its colour was overridden.
				// Otherwise it stays.
				BrushSettings oldBrushSettings = shape.StyleSet.GetOverriddenBrushSettings(DiagramBrushes.ShapeBackground);
				if (null != oldBrushSettings)
				{
					if (oldBrushSettings.IsOverridden(Microsoft.VisualStudio.Modeling.Diagrams.BrushSettingsFlags.Color))
						shape.StyleSet.ClearBrushOverride(DiagramBrushes.ShapeBackground);
				}
			}
		}

		public static void UpdateShapeTextStyle(NodeShape shape, bool update, Color updateColor)
		{
			if (update)
			{
				BrushSettings brushSettings = new BrushSettings();
				brushSettings.Color = updateColor;
				shape.StyleSet.OverrideBrush(DiagramBrushes.ShapeText, brushSettings);
			}
			else
			{
				BrushSettings oldBrushSettings = shape.StyleSet.GetOverriddenBrushSettings(DiagramBrushes.ShapeText);
				if (null != oldBrushSettings)
				{
					// Removes the shape text brush override only when its colour was overridden.
					if (shape.StyleSet.GetOverriddenBrushSettings(DiagramBrushes.ShapeText).IsOverridden(Microsoft.VisualStudio.Modeling.Diagrams.BrushSettingsFlags.Color))
						shape.StyleSet.ClearBrushOverride(DiagramBrushes.ShapeText);
				}
			}
		}
	}
}
