/*
 * Removes assembly references, named in a semicolon-separated FileNames string, from a project.
 * Execute first runs the base recipe bookkeeping, then validates the inputs, splits the names into
 * a list, and picks the reference model by project kind: web site projects go through the
 * VsWebSite reference collection, other projects through VSLangProj references. Names with no
 * matching reference are skipped silently, and Undo does nothing.
 */
using System;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using Microsoft.Practices.RecipeFramework;
using Microsoft.Practices.RecipeFramework.Library;

namespace DslEditorPowerToy.Recipes.Actions
{
    public class RemoveAssembliesReferenceAction : ActionBase
    {
        /// <summary>
        /// Semicolon-separated names; must be non-null and non-empty when Execute runs.
        /// </summary>
        string _fileNames = string.Empty;
        Project _referringProject = null;

        public RemoveAssembliesReferenceAction()
            : base()
        {
            // Do nothing
        }

        [Input(Required = true)]
        public string FileNames
        {
            get
            {
                return _fileNames;
            }
            set
            {
                _fileNames = value;
            }
        }

        [Input(Required = true)]
        [CLSCompliant(false)]
        public Project ReferringProject
        {
            get
            {
                return _referringProject;
            }
            set
            {
                _referringProject = value;
            }
        }

        public override void Execute()
        {
            base.Execute();

            // Validate parameters
            ValidateParameters();

            // Build file names list
            List<string> fileNames = BuildAssembliesNameList();

            // Web site projects expose references through a different automation object than
            // ordinary projects, so this branch decides which collection is searched.
            if (DteHelper.IsWebProject(_referringProject))
            {
                VsWebSite.VSWebSite website = _referringProject.Object as VsWebSite.VSWebSite;
                // If the project object is not a web site, nothing is removed.
                if (null != website)
                {
                    foreach (string fileName in fileNames)
                    {
                        // Remove reference
                        foreach (VsWebSite.AssemblyReference item in website.References)
                        {
                            // Names are compared ignoring case, and the break stops after the
                            // first match, so each listed name removes at most one web reference.
                            if (0 == string.Compare(item.Name, fileName, true))
                            {
                                item.Remove();
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // Projects whose automation object is not a VSProject are left unchanged.
                VSLangProj.VSProject project = _referringProject.Object as VSLangProj.VSProject;
                if (null != project)
                {
                    foreach (string fileName in fileNames)
                    {
                        // Check the reference is present
                        VSLangProj.Reference reference = project.References.Find(fileName);
                        // Find returning null means the name is not referenced, so that name is
                        // skipped.
                        if (null != reference)
                        {
                            // Remove previous reference
                            reference.Remove();
                        }
                    }
                }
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
            // Validation runs after base.Execute, so the gathering-data reset in the base class
            // happens even when an input is rejected here.
            if (null == _fileNames)
                throw new ArgumentNullException("FileNames");
            if (0 == _fileNames.Length)
                throw new ArgumentOutOfRangeException("FileNames");

            if (null == _referringProject)
                throw new ArgumentNullException("ReferringProject");
        }

        /// <summary>
        /// Builds a list of file names using the FileNames resource
        /// containing a list of fully qualified assembly names.
        /// </summary>
        /// <returns>A list of file names</returns>
        private List<string> BuildAssembliesNameList()
        {
            // Get list of file names
            List<string> fileNames = new List<string>();
            // For example, "A;B" gives ["A", "B"], and "A;;B" gives three entries, the middle one
            // empty.
            fileNames.AddRange(_fileNames.Split(';'));
            return fileNames;
        }
    }
}
