using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling;
using System.Resources;
using System.Drawing;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.ComponentModel;

namespace DslEditorPowerToy.Languages.EditorConfiguration
{
    /// <summary>
    /// Class that provides the set of stock toolbox items for DSL designers.
    /// </summary>
    /// <remarks>
    /// This class provides the host environment with a set of toolbox that are available when a file
    /// with the designer's extension is opened. The definitions provided by this file represent the
    /// lowest level of extensibility for the SDK generated designer's toolbox.  A Toolbox editor can
    /// be used to edit the file to change tool properties (such as icons), and editors may also derive
    /// from this class to provide tool instances that might depend on the practical name of a model that 
    /// is being edited.
    /// </remarks>
    public abstract class EditorConfigurationToolboxHelperBase
    {
        /// <summary>
        /// The toolbox filter string for all items in this file.
        /// </summary>
        /// <remarks>
        /// Tools that get their assembly's location through reflection would get the
        /// location of the generated assembly (the DomainModelAssembly).  As a
        /// result, the tools should be assigned to this constant toolbox filter string
        /// to work correctly regardless of whether a designer's schema has been integrated
        /// into the domain.
        /// </remarks>
        public const string ToolboxFilterString = "EditorConfiguration.1.1";
        /// <summary>
        /// Required service provider, checked in the constructor; the Store that builds toolbox
        /// prototypes is created from it.
        /// </summary>
        private IServiceProvider sp;
        /// <summary>
        /// Provides a constructor that initializes the class
        /// </summary>
        /// <param name="serviceProvider">The IServiceProvider that will be used to find DslDesigner services.</param>
        protected EditorConfigurationToolboxHelperBase(IServiceProvider serviceProvider)
        {
            // Fails at construction instead of later, when CreateToolboxItems would need the
            // provider to build its Store.
            if (serviceProvider == null)
                throw new ArgumentNullException("serviceProvider");
            this.sp = serviceProvider;
        }
        
        /// <summary>
        /// Gets the IServiceProvider available for this toolbox helper instance.
        /// </summary>
        protected IServiceProvider ServiceProvider
        {
            get
            {
                return sp;
            }
        }

        #region Toolbox item creation
        /// <summary>
        /// Get the name of the toolbox tab associated with the tools in this helper class.
        /// </summary>
        /// <remarks>This value is suitable for use as a TabTitle during element group prototype registration.</remarks>
        /// <returns>The localized value of the DslEditorPowerToy.Languages.EditorConfiguration.ToolboxTab resource.</returns>
        public static string DefaultToolboxTabName
        {
            get
            {
                // The resource key holds spaces and must match the tab key passed in
                // CreateToolboxItems, or the tab name and the items fall out of step.
                return EditorConfigurationDomainModel.SingletonResourceManager.GetString("DSL Editor ConfigurationToolboxTab", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Gets the number of items in the DefaultToolboxTab.
        /// </summary>
        /// <returns>The number of items in the DefaultToolboxTab toolbox tab.</returns>
        public static int DefaultToolboxTabToolboxItemsCount
        {
            get
            {
                // Must equal the number of items CreateToolboxItems adds, which is one.
                return 1;
            }
        }
        /// <summary>
        /// Virtual method that creates the modeling toolbox items based on the meta-model.
        /// </summary>
        /// <returns>newly created toolbox items</returns>
        /// <remarks>
        /// This method will 'manually' create a Store and in this way avoid some private preocessings that Modeling SDK does not support for VS SDK Integration Package.
        /// </remarks>
        public virtual IList<ModelingToolboxItem> CreateToolboxItems()
        {
            // Items are built in a temporary Store that is disposed at the end; only the
            // serialized prototypes leave it.
            List<ModelingToolboxItem> items = new List<ModelingToolboxItem>();

            // Create Store
            using (Store store = new Store(ServiceProvider, typeof(CoreDesignSurfaceDomainModel),typeof(EditorConfigurationDomainModel)))
            {
                // Get Resource Manager.
                ResourceManager resMgr = EditorConfigurationDomainModel.SingletonResourceManager;

                // Get Current Uiculture
                System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentUICulture;

                    // Begin Transaction
                    using (Transaction t = store.TransactionManager.BeginTransaction("CreateToolboxItems"))
                    {
                        // Create toolbox items based on property values of elements in the meta-model.
                        // Create new ModelingToolboxItem.
                        items.Add(new ModelingToolboxItem("DslEditorToolboxItem",
                            1,
                            resMgr.GetString("DslEditorToolboxItem", culture), 
                            (Bitmap)ImageHelper.GetImage(resMgr.GetObject("DslEditorToolboxBitmap", culture)), 
                            "DSL Editor ConfigurationToolboxTab",
                            resMgr.GetString("DSL Editor ConfigurationToolboxTab", culture),
                            "", 
                            resMgr.GetString("DslEditorToolboxTooltip", culture), 
                            CreateElementToolPrototype(store, DslEditor.DomainClassId),
                            new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require) }
                        ));
                            
                        // Roll-back the Transaction
                        t.Rollback();
                    }
            }

            // Return the value.
            return items;
        }

        /// <summary>
        /// Create an element group prototype instance for a given domain class Id.
        /// </summary>
        /// <remarks>
        /// This method creates an element group by creating an instance of the given DomainClassId, and then
        /// returning an element group prototype that is the result of serializing the newly created instance.
        /// </remarks>
        /// <param name="store">The Store to use in creating the new element group prototype.</param>
        /// <param name="domainClassId">A domain class Id (such as DslEditor.DomainClassId) for
        /// an instance in the element group prototype objects being created.</param>
        /// <returns>An element group prototype that contains an uninitialized instance of the model element 
        /// associated with the given domain class Id.</returns>
        /// <example>To get a toolbox item that will create a new Process when selected, use <see cref="CreateElementToolPrototype"/> 
        /// with the following domainClassId value:<para/><code lang="CS">
        /// CreateElementToolPrototype(store, DiagramProcess.DomainClassId);</code></example>
        protected virtual ElementGroupPrototype CreateElementToolPrototype(Store store, Guid domainClassId)
        {
            // Create an instance of the given element.
            ModelElement instance = store.ElementFactory.CreateElement(domainClassId);

            // Serialize the instance using an ElementGroup.
            ElementGroup elementGroup = new ElementGroup(store.DefaultPartition);
            // The prototype is serialized from the new element together with whatever it embeds,
            // so dropping the tool recreates it with the element's defaults.
            elementGroup.AddGraph(instance, true);

            // Return the prototype that results from serializing the sample instance.
            return elementGroup.CreatePrototype();
        }
        #endregion
    }
    /// <summary>
    /// Public wrapper around ToolboxHelperBase to enable client to override toolbox creation logic.
    /// </summary>
    public class EditorConfigurationToolboxHelper : EditorConfigurationToolboxHelperBase
    {
        /// <summary>
        /// Constructs a new instance
        /// </summary>
        /// <param name="serviceProvider">The IServiceProvider that will be used to find DslDesigner services.</param>
        public EditorConfigurationToolboxHelper(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
    }
}
