using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Text;
using DslEditorPowerToy.Languages.EditorConfiguration;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.TextTemplating;

namespace DslEditorPowerToy.Languages.EditorConfiguration
{
	/// <summary>
	/// Directive processor for EditorConfiguration directive A DSL model
	/// and its associated diagram will be loaded into memory.  The generated code can then be 
	/// used to query and manipulate the Dsl domain model.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This is an auto generated class.")]
	public class EditorConfigurationDirectiveProcessorBase : RequiresProvidesDirectiveProcessor
	{
		/// <summary>
		/// Name of this directive processor
		/// </summary>
		public const string EditorConfigurationDirectiveProcessorName = "EditorConfigurationDirectiveProcessor";

		
		//
		// Names of the property providing the path to the Dsl model file.
		//
		private const string requiresFileParameter = "FileName";
		//
		// Names of the property providing the name of the rule to validate after load.
		//
		private const string requiresValidationParameter = "Validation";
		/// <summary>
		/// Name of the property in which the appropriate instance of the model type will be stored.
		/// </summary>
		private const string providesModelParameter = "DslDomain";
		/// <summary>
		/// Default value to assign to the property in which the appropriate instance of the model type will be stored.
		/// </summary>
		private const string defaultProvidesModelParameter = "DslDomain";
		/// <summary>
		/// The directive name which this directive processor supports.
		/// </summary>
		private const string supportedDirectiveName = "EditorConfiguration";
		
		/// <summary>
		/// Guards the per-run members so the conversion method is emitted at most once per
		/// template, even when the directive appears several times; reset in StartProcessingRun.
		/// </summary>
		private bool oneTimeCodeGenerated;

		/// <summary>
		/// Initializes a new instance of the <see cref="EditorConfigurationDirectiveProcessorBase"/> class.
		/// </summary>
		public EditorConfigurationDirectiveProcessorBase()
		{
		}

		/// <summary>
		/// Gets the friendly name of this directive processor.  This class returns EditorConfigurationDirectiveProcessorName.
		/// </summary>
		protected override string FriendlyName
		{
			get
			{
				return EditorConfigurationDirectiveProcessorName;
			}
		}

		/// <summary>
		/// Determines whether the specified directive is supported by this processor.
		/// </summary>
		/// <param name="directiveName">Name of the directive.</param>
		/// <returns>True if supported, otherwise false.</returns>
		public override bool IsDirectiveSupported(string directiveName)
		{
			// Directive names match case-insensitively under the invariant culture, so
			// "editorconfiguration" and "EditorConfiguration" are both accepted.
			return StringComparer.InvariantCultureIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0;
		}

		/// <summary>
		/// Initializes the directive processor.
		/// </summary>
		/// <param name="languageProvider"></param>
		/// <param name="templateContents"></param>
		/// <param name="errors"></param>
		public override void StartProcessingRun(CodeDomProvider languageProvider, string templateContents, CompilerErrorCollection errors)
		{
			// Reset before the base run starts so a processor reused across templates emits the
			// path conversion method again for each new template.
			this.oneTimeCodeGenerated = false;
			base.StartProcessingRun(languageProvider, templateContents, errors);
		}

		/// <summary>
		/// Initializes the requires dictionary.
		/// </summary>
		/// <param name="directiveName">Name of the directive.</param>
		/// <param name="requiresDictionary">The requires dictionary.</param>
		protected override void InitializeRequiresDictionary(string directiveName, IDictionary<string, string> requiresDictionary)
		{
			if (StringComparer.InvariantCultureIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
				// A null default leaves FileName without a value, so the template must supply it.
				requiresDictionary[requiresFileParameter] = null;
				// An empty default makes Validation optional; an empty value skips the
				// ValidateStore call in post-initialization code.
				requiresDictionary[requiresValidationParameter] = "";
			}
		}
			
		/// <summary>
		/// Initializes the provides dictionary.
		/// </summary>
		/// <param name="directiveName">Name of the directive.</param>
		/// <param name="providesDictionary">The provides dictionary.</param>
		protected override void InitializeProvidesDictionary(string directiveName, IDictionary<string, string> providesDictionary)
		{
			if (StringComparer.InvariantCultureIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
				// The template may rename the provided property; the chosen name drives the
				// generated field, property and transaction variable names.
				providesDictionary[providesModelParameter] = defaultProvidesModelParameter;
			}
		}

		/// <summary>
		/// Generates the transform code.
		/// </summary>
		/// <param name="directiveName">Name of the directive.</param>
		/// <param name="codeBuffer">The code buffer.</param>
		/// <param name="languageProvider">The language provider.</param>
		/// <param name="requiresArguments">The requires arguments.</param>
		/// <param name="providesArguments">The provides arguments.</param>
		protected override void GenerateTransformCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			if ( StringComparer.InvariantCultureIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0 && languageProvider != null)
			{
				CodeMemberField memberField = new CodeMemberField();
				// The field name is the lower-cased provided name plus "Value", e.g. "DslDomain"
				// gives "dsldomainValue"; GeneratePostInitializationCode builds the same name to
				// assign the loaded model, so the two must stay in step.
				memberField.Name = providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Value";
				memberField.Type = new CodeTypeReference(typeof(DslDomain));
				memberField.Attributes = MemberAttributes.Private;
				//
				// Create the property from the private field.
				CodeMemberProperty memberProperty = new CodeMemberProperty();
				memberProperty.Name = providesArguments[providesModelParameter];
				memberProperty.Type = new CodeTypeReference(typeof(DslDomain));
				memberProperty.Attributes = MemberAttributes.Private;
				memberProperty.HasSet = false;
				memberProperty.HasGet = true;
				memberProperty.GetStatements.Add(
					new CodeMethodReturnStatement(
						new CodeFieldReferenceExpression(
							new CodeThisReferenceExpression(), memberField.Name)));

				CodeMemberMethod convertMethod = null;
				//Check if this is the first generation in the current template
				if (!this.oneTimeCodeGenerated && File.Exists(this.Host.TemplateFile))
				{
					// Add a method to convert the dsl relative to template relative paths.
					convertMethod = new CodeMemberMethod();
					convertMethod.Name = "ConvertDslDomainRelativePathToTemplateRelativePath";
					convertMethod.ReturnType = new CodeTypeReference(typeof(string));
					convertMethod.Parameters.Add(new CodeParameterDeclarationExpression(typeof(string), "path"));
					convertMethod.Attributes = MemberAttributes.Public;
					// The resolved model path is written as a literal, so the generated method
					// converts relative to the model file chosen for this directive.
					CodeVariableDeclarationStatement modelPathDeclStmt = new CodeVariableDeclarationStatement(
						typeof(string),
						"modelPath",
						new CodePrimitiveExpression(requiresArguments[requiresFileParameter]));
					convertMethod.Statements.Add(modelPathDeclStmt);
					
					CodeVariableDeclarationStatement templatePathDeclStmt = new CodeVariableDeclarationStatement(
						typeof(string),
						"templatePath",
						new CodePrimitiveExpression(Host.TemplateFile));
					convertMethod.Statements.Add(templatePathDeclStmt);
					CodeMethodReturnStatement returnStmt = 
						new CodeMethodReturnStatement(
							new CodeMethodInvokeExpression(
								new CodeMethodReferenceExpression(
									new CodeTypeReferenceExpression("Microsoft.VisualStudio.TextTemplating.VSHost.ModelingTextTransformation"),
									"ConvertModelRelativePathToTemplateRelativePath"),
								new CodeVariableReferenceExpression("modelPath"),
								new CodeVariableReferenceExpression("templatePath"),
								new CodeVariableReferenceExpression("path")));
					convertMethod.Statements.Add(returnStmt);
				}

				// Render the Property and its private variable
				CodeGeneratorOptions options;
				options = new CodeGeneratorOptions();
				options.BlankLinesBetweenMembers = true;
				options.IndentString = "    ";
				options.VerbatimOrder = true;
				options.BracingStyle = "C";
				using (StringWriter codeWriter = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
				{
					languageProvider.GenerateCodeFromMember(memberField, codeWriter, options);
					languageProvider.GenerateCodeFromMember(memberProperty, codeWriter, options);

					// Null on every directive after the first, and when the template file does not
					// exist.
					if (convertMethod != null)
					{
						languageProvider.GenerateCodeFromMember(convertMethod, codeWriter, options);
					}
				}
				// Set even when no method was emitted, so a missing template file on the first
				// directive also suppresses the method for the rest of the run.
				this.oneTimeCodeGenerated = true;
				
			}
		}

		/// <summary>
		/// Generates the pre initialization code.
		/// </summary>
		/// <param name="directiveName">Name of the directive.</param>
		/// <param name="codeBuffer">The code buffer.</param>
		/// <param name="languageProvider">The language provider.</param>
		/// <param name="requiresArguments">The requires arguments.</param>
		/// <param name="providesArguments">The provides arguments.</param>
		protected override void GeneratePreInitializationCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			if ( StringComparer.InvariantCultureIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0 && languageProvider != null)
			{
				// Each name becomes a typeof expression in the generated code, so these types must
				// resolve through the imports and references added below.
				string[] domainModelTypes = new string[] { "Microsoft.VisualStudio.Modeling.Diagrams.CoreDesignSurfaceDomainModel", "DslEditorPowerToy.Languages.EditorConfiguration.EditorConfigurationDomainModel", };
				CodeGeneratorOptions options = new CodeGeneratorOptions();
				options.BlankLinesBetweenMembers = true;
				options.IndentString = "    ";
				options.VerbatimOrder = true;
				options.BracingStyle = "C";
				
				using (StringWriter codeWriter = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
				{
					foreach(string domainModelType in domainModelTypes)
					{
						CodeExpressionStatement addDomainModelStatement = new CodeExpressionStatement(
							new CodeMethodInvokeExpression(
								new CodeThisReferenceExpression(), "AddDomainModel",
								new CodeTypeOfExpression(domainModelType)));
						// One AddDomainModel call per entry, in array order, before the store is
						// created.
						languageProvider.GenerateCodeFromStatement(addDomainModelStatement, codeWriter, options);
					}
				}
			}
		}

		/// <summary>
		/// Should we load the diagram?
		/// </summary>
		protected virtual bool LoadDiagramData
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Generates the post initialization code.
		/// </summary>
		/// <param name="directiveName">Name of the directive.</param>
		/// <param name="codeBuffer">The code buffer.</param>
		/// <param name="languageProvider">The language provider.</param>
		/// <param name="requiresArguments">The requires arguments.</param>
		/// <param name="providesArguments">The provides arguments.</param>
		protected override void GeneratePostInitializationCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			if ( StringComparer.InvariantCultureIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
				// not all parameters are optional
				string fileNameAttributeValue = requiresArguments[requiresFileParameter];
				
				// Set the output encoding from the model file.
				if (!string.IsNullOrEmpty(fileNameAttributeValue) && File.Exists(fileNameAttributeValue))
				{
					// Output encoding follows the model file's encoding; the check skips this when
					// the resolved path is empty or the file does not exist.
					// The reader takes the encoding from the file's byte order mark (UTF-8 without
					// one): Mono.TextTemplating's EncodingHelper.GetEncoding only throws.
					using (StreamReader reader = new StreamReader(fileNameAttributeValue, true))
					{
						reader.Peek();
						this.Host.SetOutputEncoding(reader.CurrentEncoding, false);
					}
				}
					
				
				// Without a language provider no loading code is emitted, though the output
				// encoding above is still set.
				if ( languageProvider != null)
				{
					// create the code to invoke the load model validate methods.
					string localVariableName = providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Transaction";
					
					// code to Declare transaction
					CodeVariableDeclarationStatement beginLocalTransactionDeclaration = new CodeVariableDeclarationStatement(
						new CodeTypeReference(typeof(Transaction)),
						localVariableName,
						new CodePrimitiveExpression(null));
					// code to dispose transaction
					CodeStatement disposeEditorConfigurationTransactionIfAny = new CodeConditionStatement(
						new CodeBinaryOperatorExpression(
							new CodeVariableReferenceExpression(localVariableName), System.CodeDom.CodeBinaryOperatorType.IdentityInequality, new CodePrimitiveExpression(null)),
							new CodeStatement[] {
								new CodeExpressionStatement(
									new CodeMethodInvokeExpression(
										new CodeVariableReferenceExpression(localVariableName), "Dispose"))});
					
					
					System.Collections.Generic.List<System.CodeDom.CodeStatement> statements = new System.Collections.Generic.List<System.CodeDom.CodeStatement>();
					statements.Add(new CodeVariableDeclarationStatement(new CodeTypeReference(typeof(SerializationResult)), "serializationResult", new CodeObjectCreateExpression(new CodeTypeReference(typeof(SerializationResult)))));
					CodeMethodInvokeExpression edgeRulesStatement = null;
					CodeVariableDeclarationStatement diagramFileNameVariable = null;
					CodeAssignStatement diagramFileNameAssignment = null;
					CodeAssignStatement loadStatement = null;
					// Diagram rules must be enabled before the load so they apply while the
					// diagram is being read.
					if(this.LoadDiagramData)
					{
						edgeRulesStatement = new CodeMethodInvokeExpression(
							new CodeMethodReferenceExpression(
								new CodeTypeReferenceExpression("EditorConfigurationDomainModel"), "EnableDiagramRules"),
								new CodeExpression[] {new CodePropertyReferenceExpression(
									new CodeThisReferenceExpression(), "Store"),});
						diagramFileNameVariable = new CodeVariableDeclarationStatement(
							new CodeTypeReference("System.String"), "diagramFileName");
						// The diagram path is the model path with ".diagram" appended, e.g.
						// "a.editorconfig" gives "a.editorconfig.diagram".
						diagramFileNameAssignment = new CodeAssignStatement(
							new CodeVariableReferenceExpression("diagramFileName"),
							new CodeBinaryOperatorExpression(
								new CodePrimitiveExpression(requiresArguments[requiresFileParameter]), 
								System.CodeDom.CodeBinaryOperatorType.Add,
								new CodePrimitiveExpression(".diagram")));
						CodeExpression loadDiagramExpression = new CodeMethodInvokeExpression(
							new CodeMethodReferenceExpression(
								new CodeFieldReferenceExpression(
									new CodeTypeReferenceExpression(typeof(EditorConfigurationSerializationHelper)), "Instance"), "LoadModelAndDiagram"),
									new CodeExpression[] {
										new CodeVariableReferenceExpression("serializationResult"),
										new CodePropertyReferenceExpression(
											new CodeThisReferenceExpression(), "Store"),
											new CodePrimitiveExpression(requiresArguments[requiresFileParameter]),
											new CodeVariableReferenceExpression("diagramFileName"),
											new CodePrimitiveExpression(null),
											new CodePrimitiveExpression(null),});
						loadStatement =
							new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Value"), loadDiagramExpression);
					}
					else
					{
						CodeExpression loadModelExpression = new CodeMethodInvokeExpression(
							new CodeMethodReferenceExpression(
								new CodeFieldReferenceExpression(
									new CodeTypeReferenceExpression(typeof(EditorConfigurationSerializationHelper)), "Instance"), "LoadModel"),
									new CodeExpression[] {
										new CodeVariableReferenceExpression("serializationResult"),
										new CodePropertyReferenceExpression(
											new CodeThisReferenceExpression(), "Store"),
											new CodePrimitiveExpression(requiresArguments[requiresFileParameter]),
											new CodePrimitiveExpression(null),
											new CodePrimitiveExpression(null),});
						loadStatement =
							new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Value"), loadModelExpression);
					}
					
					CodeStatement beginTransactionExpression = new CodeAssignStatement(
						new CodeVariableReferenceExpression(localVariableName),
						new CodeMethodInvokeExpression(
							new CodePropertyReferenceExpression(
								new CodePropertyReferenceExpression(
									new CodeThisReferenceExpression(), "Store"), "TransactionManager"), "BeginTransaction",
									new CodeExpression[] {
										new CodePrimitiveExpression("Load"),
										new CodePrimitiveExpression(true),}));
					// Order matters: open the transaction, load into it, throw if serialization
					// failed, and only then commit.
					statements.Add(beginTransactionExpression);
					statements.Add(loadStatement);
					// Throwing skips Commit, so a failed load is never committed to the store.
					CodeConditionStatement ifFailedSerialization = new CodeConditionStatement(
						new CodePropertyReferenceExpression(
							new CodeVariableReferenceExpression("serializationResult"), "Failed"),
							new CodeStatement[] {
								new CodeThrowExceptionStatement(
									new CodeObjectCreateExpression(
										new CodeTypeReference(typeof(SerializationException)),
										new CodeVariableReferenceExpression("serializationResult")))});
					statements.Add(ifFailedSerialization);
					statements.Add(new CodeExpressionStatement(new CodeMethodInvokeExpression(
						new CodeVariableReferenceExpression(localVariableName),
						"Commit")));
					// No catch clauses: failures propagate to the template host after the finally
					// disposes the transaction.
					CodeTryCatchFinallyStatement methodTryCatchDispose = new CodeTryCatchFinallyStatement(
						statements.ToArray(),
						new CodeCatchClause[]{
						},
						new CodeStatement[] {
							disposeEditorConfigurationTransactionIfAny});

					
					string validationRule = requiresArguments[requiresValidationParameter];
					
					// code to do validation.
					CodeMethodInvokeExpression rulesValidationMethod = null;
					// Validation runs only when a rule name was given, and after the load
					// transaction has been committed and disposed.
					if (!string.IsNullOrEmpty(validationRule))
					{
						rulesValidationMethod = new CodeMethodInvokeExpression(
							new CodeThisReferenceExpression(),
							"ValidateStore", new CodePrimitiveExpression(validationRule), new CodePropertyReferenceExpression(
								new CodeThisReferenceExpression(), "Errors"));
					}
					
					CodeGeneratorOptions options;
					options = new CodeGeneratorOptions();
					options.BlankLinesBetweenMembers = true;
					options.IndentString = "    ";
					options.VerbatimOrder = true;
					options.BracingStyle = "C";
					using (StringWriter codeWriter = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
					{
						if (edgeRulesStatement != null)
						{
							languageProvider.GenerateCodeFromStatement(
								new CodeExpressionStatement(edgeRulesStatement), codeWriter, options);
						}
						if (diagramFileNameVariable != null)
						{
							languageProvider.GenerateCodeFromStatement(
								diagramFileNameVariable, codeWriter, options);
							languageProvider.GenerateCodeFromStatement(
								diagramFileNameAssignment, codeWriter, options);
						}
						// Declared outside the try so the finally block can see it; initialised to
						// null so the dispose check holds if BeginTransaction throws.
						languageProvider.GenerateCodeFromStatement(beginLocalTransactionDeclaration, codeWriter, options);
						languageProvider.GenerateCodeFromStatement(methodTryCatchDispose, codeWriter, options);
						if (rulesValidationMethod != null)
						{
							languageProvider.GenerateCodeFromStatement(new CodeExpressionStatement(rulesValidationMethod), codeWriter, options);
						}
					}
				}
			}
		}

		/// <summary>
		/// Called once after argument processing has been done.  Lets the directive processor make any final adjustments to the arguments.
		/// </summary>
		/// <param name="directiveName">Name of the directive.</param>
		/// <param name="requiresArguments">The requires arguments.</param>
		/// <param name="providesArguments">The provides arguments.</param>
		protected override void PostProcessArguments( string directiveName, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			if ( StringComparer.InvariantCultureIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)

			{
				// Replaced with the host-resolved path before any code generation, so every
				// generated literal and File.Exists check uses the resolved path.
				requiresArguments[requiresFileParameter] = Host.ResolvePath(requiresArguments[requiresFileParameter]);
			}
		}

		/// <summary>
		/// An array of imports needed to process this directive.  We will include our domain and DSL tools imports.
		/// </summary>
		/// <returns>An array of import names.</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This is an auto generated class.")]
		public override string[] GetImportsForProcessingRun()
		{
			List<string> imports = new List<string>(base.GetImportsForProcessingRun() ?? new string[0]);
			imports.Add("Microsoft.VisualStudio.Modeling");
			imports.Add("System.CodeDom.Compiler");
			imports.Add("DslEditorPowerToy.Languages.EditorConfiguration");
			return imports.ToArray();
		}

		/// <summary>
		/// An array of reference assemblies needed to process this directive.  We will include our Dsl loader, the appropriate SDK Dll containing a CodeDom extension,
		/// and our Dsl assembly.  We assume that if tooling extensions are provided they are in the same assembly as the Dsl loader.
		/// </summary>
		/// <returns>An array of references assemblies.</returns>
		public override string[] GetReferencesForProcessingRun()
		{
			List<string> references = new List<string>(base.GetReferencesForProcessingRun() ?? new string[0]);
			// The assembly holding this processor is referenced so the generated code can use
			// DslDomain and the serialization helper.
			references.Add(this.GetType().Assembly.Location);
			references.Add(typeof(Microsoft.VisualStudio.Modeling.Diagrams.Diagram).Assembly.Location);
			references.Add(typeof(Microsoft.VisualStudio.Modeling.Store).Assembly.Location);
			return references.ToArray();
		}
	}
}
