using System;
using System.ComponentModel.Design;
using System.IO;
using System.Text.RegularExpressions;
using EnvDTE;
using EnvDTE80;
using Microsoft.Practices.Common;
using Microsoft.Practices.ComponentModel;
using Microsoft.Practices.RecipeFramework;

namespace DslEditorPowerToy.Recipes.Actions
{
    /// <summary>
    /// An <see cref="IRecipeAction"/> implementation responsible for removing a
    /// line of content from a text file.
    /// </summary>
    public class RemoveLineFromTextFileAction : ActionBase
    {
        /// <summary>
        /// Occurance defaults to Any, which removes every matching line.
        /// </summary>
        Project _project = null;
        string _targetFilePath = string.Empty;
        string _searchExpression = string.Empty;
        AppendOccurance _occurance = AppendOccurance.Any;

        /// <summary>
        /// Initializes a new <see cref="RemoveLineFromTextFileAction"/> instance.
        /// </summary>
        public RemoveLineFromTextFileAction()
            : base()
        {
            // Do nothing
        }

        /// <summary>
        /// The target <see cref="Project"/>.
        /// </summary>
        [Input(Required = true)]
        [CLSCompliant(false)]
        public Project Project
        {
            get
            {
                return _project;
            }
            set
            {
                _project = value;
            }
        }

        /// <summary>
        /// The target file to modify.
        /// </summary>
        [Input(Required=true)]
        public string TargetFilePath
        {
            get
            {
                return _targetFilePath;
            }
            set
            {
                _targetFilePath = value;
            }
        }

        /// <summary>
        /// The text to search for.
        /// </summary>
        [Input(Required = true)]
        public string SearchExpression
        {
            get
            {
                return _searchExpression;
            }
            set
            {
                _searchExpression = value;
            }
        }

        /// <summary>
        /// The occurance at which to perform the searching.
        /// </summary>
        [Input(Required = false)]
        public AppendOccurance Occurance
        {
            get
            {
                return _occurance;
            }
            set
            {
                _occurance = value;
            }
        }

        /// <summary>
        /// Executes this recipe action.
        /// </summary>
        public override void Execute()
        {
            // Runs the base cleanup before validation, so it takes effect even when validation
            // then throws.
            base.Execute();
            ValidateParameters();

            // Build complete file path
            string filePath = Path.Combine(Microsoft.Practices.RecipeFramework.Library.DteHelper.BuildPath(_project),
                (string)Evaluate(_targetFilePath));

            // Find target file in project
            ProjectItem targetItem = Microsoft.Practices.RecipeFramework.Library.DteHelper.FindItemByPath(
                DTE.Solution, filePath);

            // If not found, exit
            if (null == targetItem)
                return;
            // The finally block closes the document without saving if anything throws after it is
            // opened.
            try
            {
                // Open target file, and get a TextDocument reference to the file
                targetItem.Open(Constants.vsViewKindTextView);
                TextDocument td = targetItem.Document.Object("TextDocument") as TextDocument;

                // Create an edit point at the beginning of the file
                EditPoint ep = td.CreateEditPoint(null);

                // End of the match
                EditPoint matchEnd = null;
                // Ranges of the match's tagged subexpressions
                TextRanges tags = null;

                // Escape the user provided expression to be sure it will be properly interpreted
                string pattern = Regex.Escape((string)Evaluate(Regex.Unescape(_searchExpression)));

                // The search options for the document
                vsFindOptions options = vsFindOptions.vsFindOptionsRegularExpression | vsFindOptions.vsFindOptionsMatchInHiddenText;

                // Try finding the user provided text
                bool foundMatch = ep.FindPattern(pattern, (int)options, ref matchEnd, ref tags);

                // If no match found, exit
                if (!foundMatch) return;

                // Loop until no more matches
                do
                {
                    // If To Top and Action
                    if (AppendOccurance.First == _occurance)
                    {
                        // First removes only the first matching line and then stops searching.
                        RemoveLine(ep, ep.Line);
                        break;
                    }

                    // If Action and Any
                    if (AppendOccurance.Any == _occurance)
                    {
                        // Any removes the line of each match and keeps searching.
                        RemoveLine(ep, ep.Line);
                    }

                    // Move to the next match
                    ep.MoveToAbsoluteOffset(matchEnd.AbsoluteCharOffset);
                    // The range references are reset before each FindPattern call, which fills
                    // them through ref.
                    matchEnd = null;
                    tags = null;
                    foundMatch = ep.FindPattern(pattern, (int)options, ref matchEnd, ref tags);
                } while (foundMatch);

                
                // If Action and Last
                if (AppendOccurance.Last == _occurance)
                {
                    // Last removes the line holding the edit point after the loop, which is the
                    // final position the search reached.
                    RemoveLine(ep, ep.Line);
                }

                // Save and close the document
                targetItem.Document.Close(vsSaveChanges.vsSaveChangesYes);
            }
            finally
            {
                // If something goes wrong, close the document without saving
                if (null != targetItem.Document)
                    targetItem.Document.Close(vsSaveChanges.vsSaveChangesNo);
            }
        }

        /// <summary>
        /// Undo this recipe action.
        /// </summary>
        public override void Undo()
        {
        }

        /// <summary>
        /// Validate parameters.
        /// </summary>
        protected override void ValidateParameters()
        {
            // The parameter names reported here are "Project", "TargetFilePath" and "SearchExpression".
            if (null == _project)
                throw new ArgumentNullException("Project");

            if (null == _targetFilePath)
                throw new ArgumentNullException("TargetFilePath");
            if (0 == _targetFilePath.Length)
                throw new ArgumentOutOfRangeException("TargetFilePath");

            if (null == _searchExpression)
                throw new ArgumentNullException("SearchExpression");
            if (0 == _searchExpression.Length)
                throw new ArgumentOutOfRangeException("SearchExpression");
        }

        /// <summary>
        /// Removes the specified line from the file represented
        /// by the provided edit point.
        /// </summary>
        /// <param name="editPoint">An <see cref="EditPoint"/> pointing to the file</param>
        /// <param name="line">The line to remove</param>
        void RemoveLine(EditPoint editPoint, int line)
        {
            // Moves to column 1 and deletes the line's length plus one, so the line break is
            // removed too. For example, a 10-character line deletes 11 characters.
            editPoint.MoveToLineAndOffset(line, 1);
            ((EditPoint2)editPoint).Delete(editPoint.LineLength + 1);
        }
    }
}
