// EditorConfigurationDescriptionProvider.cs
namespace DslEditorPowerToy.Languages.EditorConfiguration
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Resources;
    using System.Windows.Forms;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Design;

    /// <summary>
    /// Supplies the type descriptors used by the designer to present Editor Configuration domain elements,
    /// for example in the Properties browser window.
    /// </summary>
    internal class EditorConfigurationDescriptionProvider : ElementTypeDescriptionProvider
    {
        /// <summary>
        /// Creates the type descriptor used to present the given Editor Configuration element.
        /// </summary>
        /// <param name="parent">This is a parent Type descriptor to wrap / complement / initialize the
        /// EditorConfiguration Type descriptor.</param>
        /// <param name="element">The EditorConfiguration object for which the TypeDescriptor will be
        /// returned.</param>
        /// <returns>The EditorConfiguration TypeDescriptor to use.</returns>
        protected override ElementTypeDescriptor CreateTypeDescriptor(ICustomTypeDescriptor parent, ModelElement element)
        {
            // Every element of this domain model is presented through
            // EditorConfigurationTypeDescriptor, which filters properties only for DslDomain
            // instances.
            return new EditorConfigurationTypeDescriptor(parent, element);
        }
    }

    /// <summary>
    /// Controls which properties of Editor Configuration domain elements are presented in the designer.
    /// </summary>
    internal class EditorConfigurationTypeDescriptor : ElementTypeDescriptor
    {
        /// <summary>
        /// Names must match the domain property names exactly, because filtering compares
        /// descriptor names by ordinal string equality.
        /// </summary>
        private static readonly string[] viewHintPropertyNames =
            new string[] { "HostingStyle", "NavigationStyle" };

        /// <summary>
        /// EditorConfigurationTypeDescriptor class constructor.
        /// </summary>
        /// <param name="parent">The parent ICustomTypeDescriptor available for wrapping.</param>
        /// <param name="element">The DomainModel element for which the type descriptor is to be constructed for.</param>
        public EditorConfigurationTypeDescriptor(ICustomTypeDescriptor parent, ModelElement element) : base(parent, element) {}

        #region ICustomTypeDescriptor methods for view hint purposes
        ///<summary>
        ///Overrides ICustomTypeDescriptor.GetProperties() in order to filter the displayed properties.
        ///</summary>
        ///<returns>The collection of property descriptors for this object.</returns>
	    ///<remarks>This implementation uses GetProperties(Attribute[] attributes).</remarks>
        public override PropertyDescriptorCollection GetProperties()
        {
            // Routing through the attribute overload keeps the filtering in one place for both
            // entry points.
            return GetProperties(null);
        }

        ///<summary>
        ///Overrides ICustomTypeDescriptor.GetProperties(attributes), in order to filter the displayed properties.
        ///</summary>
        ///<param name="attributes">Specified attributes setting.</param>
        ///<returns>The collection of property descriptors for this object.</returns>
	    ///<remarks>For a DslDomain that is not hosted as a tool window, only the view hint properties are kept.</remarks>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection properties = base.GetProperties(attributes);

			// Other element types pass through unchanged with the full set of base properties.
			if (ModelElement is DslDomain)
			{
				DslDomain dslDomainInstance = ModelElement as DslDomain;
				// When HostingStyle is ToolWindow every property is shown; any other style reduces
				// the grid to HostingStyle and NavigationStyle only. The check runs on each query,
				// so changing HostingStyle changes what the grid shows the next time it asks.
				if (EditorHostStyle.ToolWindow != dslDomainInstance.HostingStyle)
					ComponentModelHelper.RemoveAllDescriptorsBut(properties, viewHintPropertyNames);
			}

            return properties;
        }
        #endregion ICustomTypeDescriptor methods for view hint purposes
    }

    /// <summary>
    /// This class implements some simple ComponentModel helper functions.
    /// </summary>
    internal static class ComponentModelHelper
    {
        /// <summary>
        /// If currently present, remove a property descriptor from a given descriptor collection.
        /// </summary>
        /// <param name="descriptors">The collection of descriptors to be queried and potentially modified.</param>
        /// <param name="propertyName">The name of the property descriptor to remove.</param>
        public static void RemoveDescriptor(PropertyDescriptorCollection descriptors, System.String propertyName)
        {
            #region Argument validation
            // A null or empty name is ignored instead of being looked up.
            if (String.IsNullOrEmpty(propertyName))
                return;
            #endregion Argument validation

            // The lookup ignores case, so a name differing only in case from a descriptor still
            // removes it.
            PropertyDescriptor propertyDescriptor = descriptors.Find(propertyName, true);
            if (null != propertyDescriptor)
                descriptors.Remove(propertyDescriptor);
        }

        /// <summary>
        /// If currently present, remove all property descriptors from a given descriptor collection,
        /// which fail to match one or more desired property names.
        /// </summary>
        /// <param name="descriptors">The collection of descriptors to be queried and potentially modified.</param>
        /// <param name="propertyNames">An array of descriptor names to retain from the descriptors.</param>
        public static void RemoveAllDescriptorsBut(PropertyDescriptorCollection descriptors, string[] propertyNames)
        {
            #region Argument validation
            // An empty keep-list leaves the collection whole instead of removing every descriptor.
            if (null == propertyNames || 0 == propertyNames.Length)
                return;
            #endregion Argument validation

            List<string> propertyNamesToKeep = new List<string>(propertyNames);

            List<string> propertyNamesToDelete = new List<string>();

            // Names are gathered first and removed in a second pass, because removing from the
            // collection while enumerating it would invalidate the enumerator.
            foreach (PropertyDescriptor propertyDescriptor in descriptors)
                if (!propertyNamesToKeep.Contains(propertyDescriptor.Name))
                    propertyNamesToDelete.Add(propertyDescriptor.Name);

            // Removal goes back through a case-insensitive lookup, so a descriptor whose name
            // matches a kept name only by case could remove the kept one instead.
            foreach (string propertyName in propertyNamesToDelete)
                RemoveDescriptor(descriptors, propertyName);
        }
    }
}
