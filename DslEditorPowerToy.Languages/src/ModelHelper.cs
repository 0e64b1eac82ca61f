using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.DslDefinition;

namespace DslEditorPowerToy.Languages
{
	/// <summary>
	/// A collection of useful functions to use when working with the DSLFactory
	/// and, in particular, the ModelElement and Diagram classes.
	/// </summary>
	public static partial class ModelHelper {
		/// <summary>
		/// Returns the underlying element of the given array of diagram shapes
		/// or model elements.
		/// </summary>
		/// <param name="shapesOrElements">the collection to process</param>
		/// <returns>the list of underlying elements</returns>
		public static IList<ModelElement> GetRepresentedElements( ICollection shapesOrElements ) {
			List<ModelElement> elements = new List<ModelElement>( );
			// Each entry goes through GetRepresentedElement, so shapes and elements can be mixed;
			// the result keeps the input order.
			foreach ( object obj in shapesOrElements ) {
				ModelElement element = GetRepresentedElement( obj );
				// Entries that resolve to null are dropped, so the list may be shorter than the
				// input and is empty for an empty collection.
				if ( null != element )
					elements.Add( element );
			}
			return elements;
		}

		/// <summary>
		/// Updates the given input to replace DslInfo variables.  Currently supports:
		///		{DslName} - The internal name of the DSL
		///		{DslDisplayName} - The display name of the DSL
		/// Note that variables are case insensitive.
		/// </summary>
		/// <param name="input">The string in which a replace is requested.</param>
		/// <param name="dsl">The current domain element.</param>
		/// <returns>The updated string.</returns>
		public static string FormatDslInfo( string input, Dsl dsl ) {
			string output = input;
			Regex regex = null;
			// Braces are escaped so they match literally; placeholders that differ only in case
			// are replaced too.
			regex = new Regex( "\\{DslName\\}", RegexOptions.IgnoreCase );
			// Each '$' in a name is doubled, so Regex.Replace copies it literally rather than
			// reading it as a substitution pattern.
			output = regex.Replace( output, dsl.Name.Replace( "$", "$$" ) );
			regex = new Regex( "\\{DslDisplayName\\}", RegexOptions.IgnoreCase );
			output = regex.Replace( output, dsl.DisplayName.Replace( "$", "$$" ) );
			return output;
		}
		
	}
}
