namespace DslEditorPowerToy.Controls.Languages
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Provides contracted notion of an editor hosting container that hosts a collection of editor instances that are defined using an activation machines.
    /// </summary>
    public interface IEditorHostContainer
    {
        /// <summary>
        /// An IHostedEditorDefinition instance that provides information about the currently active editor.
        /// </summary>
        IHostedEditorDefinition CurrentEditor { get; }

		/// <summary>
		/// An enumerated value used to describe the style of navigation control used in the container.
		/// </summary>
		NavigationOrientationStyle NavigationStyle { get; set; }

        /// <summary>
        /// Activates an editor based on a unique identifier,that is first within the exposed collection.
        /// </summary>
        /// <param name="editorId">A unique identifier of an IHostedEditorDisplay class instance.</param>
        void ActivateEditor(Guid editorId);

        /// <summary>
        /// Returns a collection of IHostedEditor implementations available to the container for hosting.
        /// </summary>
        List<IHostedEditorDefinition> Editors { get; }
    }
}
