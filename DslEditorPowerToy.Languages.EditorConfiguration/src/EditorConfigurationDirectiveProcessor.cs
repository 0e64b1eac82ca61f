/*
 * Gives text templates a sealed directive processor whose directive matching, argument handling
 * and model-loading code generation all come unchanged from its base class.
 */
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using DslEditorPowerToy.Languages.EditorConfiguration;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.TextTemplating;

namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	public sealed class EditorConfigurationDirectiveProcessor : EditorConfigurationDirectiveProcessorBase
	{
		public EditorConfigurationDirectiveProcessor() : base()
		{
		}
	}
}
