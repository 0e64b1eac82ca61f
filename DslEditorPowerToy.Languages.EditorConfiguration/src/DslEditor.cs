/*
 * Defines the DslEditor model element and two diagram helpers that draw a shape with rounded top
 * corners and square bottom corners. Caption, EditorControl, Icon and Active are stored in private
 * fields. Each setter passes the new value through a single shared handler, which raises change
 * notifications around the write. ClassName and EditorId have no storage: their handlers compute
 * the value from the element's Id on every read. The link to the owning DslDomain is read and
 * written through the DslDomainHasDslEditors relationship, and three validation methods check the
 * stored text values when a model is opened, saved or validated from the menu.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Validation;
using DslEditorPowerToy.ComponentModel.Design;

namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	#region DslEditor domain class
	
	/// <summary>
	/// DomainClass DslEditor.
	/// </summary>
	[DomainObjectId("ceb40b68-25fc-432b-8a61-67f246c907fc")]
	[DescriptionResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor.Description", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor.DisplayName", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
	[ValidationState(ValidationState.Enabled)]
	[TypeDescriptionProvider(typeof(EditorConfigurationDescriptionProvider))]
	[CLSCompliant(true)]
	public class DslEditor : ModelElement
	{
		/// <summary>
		/// DomainClass DslEditor domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xceb40b68, 0x25fc, 0x432b, 0x8a, 0x61, 0x67, 0xf2, 0x46, 0xc9, 0x07, 0xfc);
		
		#region Constructor, domain class Id
		
		/// <summary>
		/// DslEditor domain class constructor.
		/// </summary>
		/// <param name="store">
		/// A new instance of the DslEditor is created in this Store. The new instance is also assigned the
		/// new unique identifier.
		/// </param>
		/// <param name="propertyAssignments">
		/// List of domain property id and value pairs. Every pair identifies the domain property to
		/// be set and provides its new value. The value will be set after all constructors defined
		/// in the current type hierarchy are run.
		/// </param>
		public DslEditor(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartition : null, propertyAssignments)
		{
		}
		#endregion
		
		#region Constructors
		/// <summary>
		/// DslEditor domain class constructor.
		/// </summary>
		/// <param name="partition">A partition where a new instance of the DslEditor is created.</param>
		/// <param name="propertyAssignments">
		/// List of domain property id and value pairs. Every pair identifies the domain property to
		/// be set and provides its new value. The value will be set after all constructors defined
		/// in the current type hierarchy are run.
		/// </param>
		public DslEditor(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		
		#region Domain Properties
		
		#region Caption domain property code
		
		/// <summary>
		/// Caption domain property identifier.
		/// </summary>
		public static readonly Guid CaptionDomainPropertyId = new Guid(0xce4ddf98, 0xb329, 0x41b6, 0x90, 0xc3, 0x4e, 0x34, 0x4a, 0xec, 0xfc, 0xe5);
		
		/// <summary>
		/// Starts with the same text as the DefaultValue attribute on Caption, so a new element
		/// holds exactly the value the property grid treats as the default.
		/// </summary>
		private string captionPropertyStorage = "My Custom Details";

		/// <summary>
		/// Caption display name resource string to be used in diagram/model explorer.
		/// </summary>
		[DescriptionResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/Caption.Description", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DefaultValue("My Custom Details")]
		[DisplayNameResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/Caption.DisplayName", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DomainObjectId("ce4ddf98-b329-41b6-90c3-4e344aecfce5")]
		[CategoryResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/Caption.Category", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		public string Caption
		{
			// Makes the debugger step over this accessor, and the setter below, instead of
			// stopping inside it.
			[DebuggerStepThrough]
			get
			{
				// Reads the field directly, so a read never involves the handler or raises any
				// notification.
				return this.captionPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Writes go through the shared handler rather than the field so that ValueChanging
				// and ValueChanged are raised; assigning captionPropertyStorage directly would
				// change the value silently.
				CaptionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// DomainProperty Caption value handler.
		/// </summary>
		internal sealed class CaptionPropertyHandler : DomainPropertyValueHandler<DslEditor, string>
		{
			/// <summary>
			/// Private, so Instance below is the only handler object and every Caption write on
			/// every element goes through it.
			/// </summary>
			private CaptionPropertyHandler()
			{
			}
			
			/// <summary>
			/// Links this handler to Caption's property Guid, which is how the handler's change
			/// notifications name the property that changed.
			/// </summary>
			public override sealed Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					return DslEditor.CaptionDomainPropertyId;
				}
			}
			
			/// <summary>
			/// One stateless instance is enough because every call receives the element it acts on.
			/// </summary>
			public static readonly CaptionPropertyHandler Instance = new CaptionPropertyHandler();

			/// <summary>
			/// Returns the raw stored value with no computation; a null element throws instead of
			/// returning a default.
			/// </summary>
			public override sealed string GetValue(DslEditor element)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				return element.captionPropertyStorage;
			}
			/// <summary>
			/// Does nothing when the value is unchanged, so assigning the current caption again
			/// raises no notifications; null and empty string count as different values here.
			/// </summary>
			public override sealed void SetValue(DslEditor element, string newValue)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				// The old value must be read before the field is overwritten, because both
				// notifications below need it.
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					// Runs before the field changes, so listeners still see the old value stored
					// on the element.
					this.ValueChanging(element, oldValue, newValue);
					element.captionPropertyStorage = newValue;
					// Runs after the write, so listeners see the new value in place; skipping
					// either call leaves listeners out of step with the field.
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion

		#region EditorControl domain property code
		
		/// <summary>
		/// EditorControl domain property identifier.
		/// </summary>
		public static readonly Guid EditorControlDomainPropertyId = new Guid(0x796eb067, 0x5625, 0x4982, 0x9e, 0x25, 0x29, 0x93, 0x93, 0xd6, 0xcc, 0x47);
		
		/// <summary>
		/// Matches the DefaultValue attribute on EditorControl, so a new element starts at the
		/// value the designer treats as its default.
		/// </summary>
		private string editorControlPropertyStorage = "DslEditorPowerToy.Controls.Editors.SelectionTrackerEditor";

		/// <summary>
		/// EditorControl display name resource string to be used in diagram/model explorer.
		/// </summary>
		[DescriptionResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/EditorControl.Description", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DefaultValue("DslEditorPowerToy.Controls.Editors.SelectionTrackerEditor")]
		[Editor(typeof(DslEditorPowerToy.ComponentModel.Design.ControlBrowserEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[ClassBrowserAssemblyExclusion("DslEditorPowerToy.Controls.Common;DslEditorPowerToy.Controls.Languages;Microsoft.VisualStudio.Modeling.Sdk;Microsoft.VisualStudio.Modeling.Sdk.Diagrams;Microsoft.VisualStudio.Modeling.Sdk.Shell;Microsoft.VisualStudio.Shell;Microsoft.VisualStudio.TextTemplating.VSHost;")]
		[DisplayNameResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/EditorControl.DisplayName", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DomainObjectId("796eb067-5625-4982-9e25-299393d6cc47")]
		[CategoryResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/EditorControl.Category", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		public string EditorControl
		{
			[DebuggerStepThrough]
			get
			{
				return this.editorControlPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Routed through the handler for the same reason as Caption: a direct field write
				// would raise no change notifications.
				EditorControlPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// DomainProperty EditorControl value handler.
		/// </summary>
		internal sealed class EditorControlPropertyHandler : DomainPropertyValueHandler<DslEditor, string>
		{
			/// <summary>
			/// Private constructor: only the Instance below exists.
			/// </summary>
			private EditorControlPropertyHandler()
			{
			}
			
			public override sealed Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					return DslEditor.EditorControlDomainPropertyId;
				}
			}
			
			public static readonly EditorControlPropertyHandler Instance = new EditorControlPropertyHandler();

			public override sealed string GetValue(DslEditor element)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				return element.editorControlPropertyStorage;
			}
			/// <summary>
			/// Same pattern as Caption: compare, then notify before and after the write, and only
			/// when the value actually differs.
			/// </summary>
			public override sealed void SetValue(DslEditor element, string newValue)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				// Captured before assignment so both notifications get the value being replaced.
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.editorControlPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion

		#region Icon domain property code
		
		/// <summary>
		/// Icon domain property identifier.
		/// </summary>
		public static readonly Guid IconDomainPropertyId = new Guid(0x9c17bd63, 0xf51b, 0x4aa3, 0x82, 0x61, 0xa6, 0x4a, 0x02, 0xd4, 0x0a, 0x71);
		
		/// <summary>
		/// Empty by default; ValidateIcon skips its file check for empty values, so a new element
		/// with no icon passes validation.
		/// </summary>
		private string iconPropertyStorage = string.Empty;

		/// <summary>
		/// Icon display name resource string to be used in diagram/model explorer.
		/// </summary>
		[DescriptionResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/Icon.Description", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/Icon.DisplayName", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DomainObjectId("9c17bd63-f51b-4aa3-8261-a64a02d40a71")]
		[CategoryResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/Icon.Category", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[Editor(typeof(DslEditorPowerToy.ComponentModel.Design.ImageBrowserEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string Icon
		{
			[DebuggerStepThrough]
			get
			{
				return this.iconPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Uses the same handler path as the other stored properties, so change
				// notifications are raised.
				IconPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// DomainProperty Icon value handler.
		/// </summary>
		internal sealed class IconPropertyHandler : DomainPropertyValueHandler<DslEditor, string>
		{
			private IconPropertyHandler()
			{
			}
			
			public override sealed Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					return DslEditor.IconDomainPropertyId;
				}
			}
			
			public static readonly IconPropertyHandler Instance = new IconPropertyHandler();

			public override sealed string GetValue(DslEditor element)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				return element.iconPropertyStorage;
			}
			/// <summary>
			/// Compares with the stored value and notifies only on a real change, like the other
			/// stored properties.
			/// </summary>
			public override sealed void SetValue(DslEditor element, string newValue)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.iconPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion

		#region Active domain property code
		
		/// <summary>
		/// Active domain property identifier.
		/// </summary>
		public static readonly Guid ActiveDomainPropertyId = new Guid(0xb0d648cb, 0xca4d, 0x47a3, 0x9c, 0xae, 0x33, 0x66, 0x49, 0x07, 0x47, 0xb7);
		
		/// <summary>
		/// Starts true, the same value as the DefaultValue(true) attribute on Active.
		/// </summary>
		private bool activePropertyStorage = true;

		/// <summary>
		/// Active display name resource string to be used in diagram/model explorer.
		/// </summary>
		[DescriptionResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/Active.Description", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/Active.DisplayName", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DefaultValue(true)]
		[DomainObjectId("b0d648cb-ca4d-47a3-9cae-3366490747b7")]
		[CategoryResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/Active.Category", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		public bool Active
		{
			[DebuggerStepThrough]
			get
			{
				return this.activePropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Even a bool toggle goes through the handler, so change notifications are raised.
				ActivePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// DomainProperty Active value handler.
		/// </summary>
		internal sealed class ActivePropertyHandler : DomainPropertyValueHandler<DslEditor, bool>
		{
			private ActivePropertyHandler()
			{
			}
			
			public override sealed Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					return DslEditor.ActiveDomainPropertyId;
				}
			}
			
			public static readonly ActivePropertyHandler Instance = new ActivePropertyHandler();

			public override sealed bool GetValue(DslEditor element)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				return element.activePropertyStorage;
			}
			public override sealed void SetValue(DslEditor element, bool newValue)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				bool oldValue = this.GetValue(element);
				// Setting the same bool value again returns without notifying.
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.activePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion

		#region ClassName domain property code
		
		/// <summary>
		/// ClassName domain property identifier.
		/// </summary>
		public static readonly Guid ClassNameDomainPropertyId = new Guid(0x9acb8b28, 0x2549, 0x4988, 0x8b, 0x9b, 0xbc, 0xb4, 0xdd, 0x78, 0xec, 0x08);
		
		/// <summary>
		/// ClassName display name resource string to be used in diagram/model explorer.
		/// </summary>
		[DescriptionResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/ClassName.Description", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DomainPropertyAttribute(Kind=DomainPropertyKind.Calculated)]
		[DisplayNameResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/ClassName.DisplayName", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DomainObjectId("9acb8b28-2549-4988-8b9b-bcb4dd78ec08")]
		[CategoryResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/ClassName.Category", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[ReadOnly(true)]
		public string ClassName
		{
			// There is no setter and no backing field; together with ReadOnly(true), the value can
			// only be derived, never assigned.
			[DebuggerStepThrough]
			get
			{
				// Delegates to the calculated handler, which calls GetClassNameValue, so the
				// result is recomputed from Id on every read.
				return ClassNamePropertyHandler.Instance.GetValue(this);
			}
		}
		
		/// <summary>
		/// DomainProperty ClassName value handler.
		/// </summary>
		internal sealed class ClassNamePropertyHandler : CalculatedPropertyValueHandler<DslEditor, string>
		{
			/// <summary>
			/// Private constructor: the handler is reached only through Instance.
			/// </summary>
			private ClassNamePropertyHandler()
			{
			}
			
			public override sealed Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					return DslEditor.ClassNameDomainPropertyId;
				}
			}
			
			/// <summary>
			/// A single shared instance serves every DslEditor.
			/// </summary>
			public static readonly ClassNamePropertyHandler Instance = new ClassNamePropertyHandler();

			/// <summary>
			/// A null element throws; otherwise the value comes from the element's custom code and
			/// nothing is cached.
			/// </summary>
			public override sealed string GetValue(DslEditor element)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				return element.GetClassNameValue();
			}
		}
		#endregion

		#region EditorId domain property code
		
		/// <summary>
		/// EditorId domain property identifier.
		/// </summary>
		public static readonly Guid EditorIdDomainPropertyId = new Guid(0x0cb50f3b, 0x8bcf, 0x474f, 0x95, 0xd9, 0xe8, 0xfa, 0x2e, 0x4a, 0xc4, 0x24);
		
		/// <summary>
		/// EditorId display name resource string to be used in diagram/model explorer.
		/// </summary>
		[DescriptionResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/EditorId.Description", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DomainPropertyAttribute(Kind=DomainPropertyKind.Calculated)]
		[DisplayNameResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/EditorId.DisplayName", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[DomainObjectId("0cb50f3b-8bcf-474f-95d9-e8fa2e4ac424")]
		[CategoryResource("DslEditorPowerToy.Languages.EditorConfiguration.DslEditor/EditorId.Category", typeof(EditorConfigurationDomainModel), "DslEditorPowerToy.Languages.EditorConfiguration.GeneratedCode.DomainModelResx")]
		[ReadOnly(true)]
		public string EditorId
		{
			[DebuggerStepThrough]
			get
			{
				// Derived on each read through the handler, like ClassName, with no storage behind
				// it.
				return EditorIdPropertyHandler.Instance.GetValue(this);
			}
		}
		
		/// <summary>
		/// DomainProperty EditorId value handler.
		/// </summary>
		internal sealed class EditorIdPropertyHandler : CalculatedPropertyValueHandler<DslEditor, string>
		{
			private EditorIdPropertyHandler()
			{
			}
			
			public override sealed Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get
				{
					return DslEditor.EditorIdDomainPropertyId;
				}
			}
			
			/// <summary>
			/// Single shared handler instance.
			/// </summary>
			public static readonly EditorIdPropertyHandler Instance = new EditorIdPropertyHandler();

			public override sealed string GetValue(DslEditor element)
			{
				if (element == null)
					throw new ArgumentNullException("element");
				// Calls GetEditorIdValue, so EditorId always follows the element's current Id.
				return element.GetEditorIdValue();
			}
		}
		#endregion

		#endregion
		
		#region Opposite Roles
		/// <summary>
		/// Opposite end of the DslDomainHasDslEditors relationship: the getter finds the element
		/// linked through the DslEditor role, and the setter changes that link.
		/// </summary>
		public virtual DslDomain DslDomain
		{
			[DebuggerStepThrough]
			get
			{
				// The as cast means the result is null when there is no link or the linked element
				// is not a DslDomain.
				return DomainRoleInfo.GetLinkedElement(this, DslDomainHasDslEditors.DslEditorDomainRoleId) as DslDomain;
			}
			[DebuggerStepThrough]
			set
			{
				// Setting this property updates the relationship link itself, not a field on
				// DslEditor.
				DomainRoleInfo.SetLinkedElement(this, DslDomainHasDslEditors.DslEditorDomainRoleId, value);
			}
		}
		#endregion
		
		#region Custom Code
		/// <summary>
		/// The "N" format writes the Guid as 32 hex digits with no hyphens, so the result has only
		/// letters, digits and an underscore; for example Id 01234567-89ab-cdef-0123-456789abcdef
		/// gives "Editor_0123456789abcdef0123456789abcdef".
		/// </summary>
		private string GetClassNameValue()
		{
			return string.Format("Editor_{0}", Id.ToString("N"));
		}
		/// <summary>
		/// The "D" format keeps the hyphens, so the same example Id gives
		/// "01234567-89ab-cdef-0123-456789abcdef", 36 characters long.
		/// </summary>
		private string GetEditorIdValue()
		{
			return Id.ToString("D");
		}

		/// <summary>
		/// Registered for the Open, Save and Menu categories, so it runs when a model is loaded,
		/// when it is saved, and on a validate command.
		/// </summary>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		internal void ValidateCaption(ValidationContext context)
		{
			// Both null and empty captions are reported; passing this with the error lets the
			// validation output point to this element.
			if (string.IsNullOrEmpty(Caption))
			{
				context.LogError(Resources.EditorCaptionUndefined, Resources.Class_EditorCaptionUndefined, this);
			}
		}

		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		internal void ValidateEditorControl(ValidationContext context)
		{
			// Only a missing value is reported; whether the named control type exists is not
			// checked here.
			if (string.IsNullOrEmpty(EditorControl))
			{
				// Puts Caption into the message so the user can tell which editor is incomplete;
				// if Caption is also empty, that part of the message is empty too.
				context.LogError(string.Format(Resources.EditorControlUndefined, Caption), Resources.Class_EditorControlUndefined, this);
			}
		}

		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		internal void ValidateIcon(ValidationContext context)
		{
			// An empty Icon is allowed and skips the file check; otherwise File.Exists returns
			// false for a missing file, an invalid path or one that cannot be accessed, and a
			// relative path is resolved against the process's current directory.
			if (!string.IsNullOrEmpty(Icon) && !System.IO.File.Exists(Icon))
			{
				// Includes the failing path in the message so the user can see which file was
				// looked for.
				context.LogError(string.Format(Resources.EditorIconNotExist, Icon), Resources.Class_EditorIconNotExist, this);
			}
		}
		#endregion
	}
	#endregion
	#region Custom Modeling Infrastructure Code


	/// <summary>
	/// Shape outline with rounded top corners and square bottom corners, built by replacing the
	/// base class's rounded-rectangle path.
	/// </summary>
	public class HeadStoneShapeGeometry : Microsoft.VisualStudio.Modeling.Diagrams.RoundedRectangleShapeGeometry
	{
		/// <summary>
		/// Gets a System.Drawing.Drawing2D.GraphicsPath for the shape geometry.
		/// </summary>
		/// <param name="boundingBox">The bounding box for the GraphicsPath</param>
		/// <returns>System.Drawing.Drawing2D.GraphicsPath for the shape geometry</returns>
		protected override System.Drawing.Drawing2D.GraphicsPath GetPath(Microsoft.VisualStudio.Modeling.Diagrams.RectangleD boundingBox)
		{
			// Gets the base path first so it can be returned unchanged when there is no radius to
			// apply.
			System.Drawing.Drawing2D.GraphicsPath path = 
				base.GetPath(boundingBox);
			double radius = 
				this.Radius;

			// With a zero or negative radius no arcs are drawn, and the base path is returned as
			// it is.
			if (radius <= 0.0)
			{
				return path;
			}

			// Clears the base figure and reuses the same GraphicsPath object for the new outline.
			path.Reset();
			Microsoft.VisualStudio.Modeling.Diagrams.RectangleD rect = 
				new Microsoft.VisualStudio.Modeling.Diagrams.RectangleD();
			// Each corner arc is drawn inside a square of side 2r, which gives an arc of radius r;
			// for example r = 0.25 gives a 0.5 by 0.5 square.
			rect.Width = (2.0 * radius);
			rect.Height = (2.0 * radius);
			path.StartFigure();
			// Places the arc square in the top-left corner of the bounding box.
			rect.X = boundingBox.Left;
			rect.Y = boundingBox.Top;
			// GDI+ measures angles clockwise from the x axis, with y pointing down, so sweeping
			// from 180 to 270 degrees draws from the left edge to the top edge. The casts are
			// needed because RectangleD uses doubles and GraphicsPath takes floats.
			path.AddArc((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height, 180F, 90F);
			// The straight top edge runs between the two arcs, from Left + r to Right - r.
			path.AddLine((float)(boundingBox.Left + radius), 
				(float)boundingBox.Top, 
				(float)(boundingBox.Right - radius), 
				(float)boundingBox.Top);
			// Moves the arc square to the top-right corner; Y stays at Top.
			rect.X = boundingBox.Right - 2.0 * radius;
			// Sweeps from 270 to 360 degrees, from the top edge down to the right edge.
			path.AddArc((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height, 270F, 90F);
			// The right edge runs straight from the end of the arc to the bottom, so the
			// bottom-right corner is square.
			path.AddLine((float)boundingBox.Right, 
				(float)(boundingBox.Top + radius), 
				(float)boundingBox.Right, 
				(float)boundingBox.Bottom);
			// The bottom edge is one straight line, with no arcs.
			path.AddLine((float)boundingBox.Right, 
				(float)boundingBox.Bottom, 
				(float)boundingBox.Left, 
				(float)boundingBox.Bottom);
			// The left edge rises only to Top + r, where the first arc began.
			path.AddLine((float)boundingBox.Left, 
				(float)boundingBox.Bottom, 
				(float)boundingBox.Left,
				(float)(boundingBox.Top + radius));
			// Closes the figure, joining this last point back to the start of the first arc.
			path.CloseFigure();
			return path;
		}
	}

	/// <summary>
	/// View AreaField implementation for head stone shape.
	/// </summary>
	public class HeadStoneShapeAreaField : Microsoft.VisualStudio.Modeling.Diagrams.AreaField
	{
		/// <summary>
		/// Construct a new HeadStoneShapeAreaField instance.
		/// </summary>
		/// <param name="fieldName">The name of the AreaField instance.</param>
		public HeadStoneShapeAreaField(string fieldName)
			: base(fieldName, 0f, 0f, 0f, 0f)
		{
		}

		/// <summary>
		/// Get the corner radius of the field, with square bottom corners.
		/// </summary>
		/// <param name="parentShape">A shape that can be attached on.</param>
		/// <returns>CornerRadius of an instance field.</returns>
		public override Microsoft.VisualStudio.Modeling.Diagrams.AreaFieldCornerRadius GetCornerRadius(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement parentShape)
		{
			// Starts from the base class's radii so the two top corners keep their rounding.
			Microsoft.VisualStudio.Modeling.Diagrams.AreaFieldCornerRadius cornerRadius = base.GetCornerRadius(parentShape);

			// Zeroing both bottom radii gives the field square bottom corners, like the outline
			// drawn by HeadStoneShapeGeometry.
			cornerRadius.SouthWestCornerRadius = 0;
			cornerRadius.SouthEastCornerRadius = 0;
			return cornerRadius;
		}
	}

	#endregion
}
