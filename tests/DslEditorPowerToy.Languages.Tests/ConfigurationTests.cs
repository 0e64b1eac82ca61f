/*
 * Tests the editor configuration domain model directly in a store. It covers the defaults of new
 * domains and editors, toolbox merging, deletion through the embedding, and validation messages
 * per category. It also covers the diagram rules that give editors shapes and the rule tying
 * navigation style to hosting style. Each test builds its own store, and model changes go through
 * InTransaction, which commits each one. The helpers NewStore, InTransaction, NewDomain and
 * NewDiagram are internal, so other classes of this assembly can reach them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DslEditorPowerToy.Controls;
using DslEditorPowerToy.Languages.EditorConfiguration;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using Xunit;

// The generated domain model fills its static type maps on first use, as one designer thread does; the classes run in turn.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DslEditorPowerToy.Languages.Tests
{
	public class ConfigurationTests
	{
		/// <summary>
		/// The store holds the core design surface model and the editor configuration model.
		/// </summary>
		internal static Store NewStore()
		{
			return new Store(null, typeof(CoreDesignSurfaceDomainModel), typeof(EditorConfigurationDomainModel));
		}

		/// <summary>
		/// Wraps one change in a transaction and commits it; lambdas that only change state return
		/// 0 because a result is required.
		/// </summary>
		internal static T InTransaction<T>(Store store, Func<T> change)
		{
			using (Transaction transaction = store.TransactionManager.BeginTransaction("test"))
			{
				T result = change();
				transaction.Commit();
				return result;
			}
		}

		internal static DslDomain NewDomain(Store store, int editors)
		{
			return InTransaction(store, () =>
			{
				// Elements created through ElementFactory by domain class id get their declared
				// defaults, which the first test checks.
				DslDomain domain = (DslDomain)store.ElementFactory.CreateElement(DslDomain.DomainClassId);
				for (int i = 0; i < editors; i++)
					domain.DslEditors.Add((DslEditor)store.ElementFactory.CreateElement(DslEditor.DomainClassId));
				return domain;
			});
		}

		[Fact]
		public void BuildsAConfigurationWithDefaults()
		{
			Store store = NewStore();
			DslDomain domain = NewDomain(store, 2);
			DslEditor editor = domain.DslEditors.First();

			Assert.Equal(2, domain.DslEditors.Count);
			Assert.Same(domain, editor.DslDomain);
			// Domain defaults: a title template, the bitmaps file name, Vertical navigation and
			// tool window hosting.
			Assert.Equal(new object[] { "{DslName} Details", "DslEditorsToolWindowBitmaps.bmp", NavigationOrientationStyle.Vertical, EditorHostStyle.ToolWindow },
				new object[] { domain.ToolWindowTitle, domain.ToolWindowBitmapsFile, domain.NavigationStyle, domain.HostingStyle });
			Assert.Equal(new object[] { "My Custom Details", "DslEditorPowerToy.Controls.Editors.SelectionTrackerEditor", "", true },
				new object[] { editor.Caption, editor.EditorControl, editor.Icon, editor.Active });
			// ClassName uses the id in N format, 32 hex digits; EditorId is the same id in D
			// format, with hyphens.
			Assert.Equal("Editor_" + editor.Id.ToString("N"), editor.ClassName);
			Assert.Equal(editor.Id.ToString("D"), editor.EditorId);
			Assert.Throws<ArgumentException>(() => new EditorConfigurationDomainModel(store).CreateElement(store.DefaultPartition, typeof(DslDomainHasDslEditors), null));
		}

		[Fact]
		public void AddsAnEditorFromTheToolboxAndRemovesIt()
		{
			Store store = NewStore();
			DslDomain domain = NewDomain(store, 0);
			// The helper is given an empty service container and offers exactly one toolbox item.
			ModelingToolboxItem item = new EditorConfigurationToolboxHelper(new System.ComponentModel.Design.ServiceContainer()).CreateToolboxItems().Single();

			Assert.Equal("DSL Editor", item.DisplayName);
			Assert.True(ElementMerge.CanMerge(domain, item.Prototype));
			// Merging the item's prototype into the domain creates a new editor with the default
			// caption and embeds it.
			DslEditor editor = InTransaction(store, () => (DslEditor)ElementMerge.Merge(domain, item.Prototype));
			Assert.Equal(new[] { editor }, domain.DslEditors);
			Assert.Equal("My Custom Details", editor.Caption);

			// MergeDisconnect only removes the embedding link: the editor leaves the domain but is
			// not deleted until Delete runs.
			InTransaction(store, () => { ElementMerge.MergeDisconnect(domain, editor); return 0; });
			Assert.Equal(0, domain.DslEditors.Count);
			Assert.Null(editor.DslDomain);
			Assert.False(editor.IsDeleted);
			InTransaction(store, () => { editor.Delete(); return 0; });
			Assert.True(editor.IsDeleted);
			Assert.DoesNotContain(editor, store.ElementDirectory.AllElements);
		}

		[Fact]
		public void MergeAcceptsOnlyEditorsAndDeleteFollowsTheEmbedding()
		{
			Store store = NewStore();
			DslDomain domain = NewDomain(store, 2);
			ElementGroup group = new ElementGroup(store.DefaultPartition);
			group.AddGraph(NewDomain(store, 0), true);
			// A prototype built from a whole domain cannot merge into a domain; only editors are
			// accepted.
			Assert.False(ElementMerge.CanMerge(domain, group.CreatePrototype()));
			Assert.Throws<ArgumentNullException>(() => new EditorConfigurationToolboxHelper(null));

			DslEditor[] editors = domain.DslEditors.ToArray();
			// Deleting one editor leaves the domain and the other editor in place.
			InTransaction(store, () => { editors[0].Delete(); return 0; });
			Assert.False(domain.IsDeleted);
			Assert.Equal(new[] { editors[1] }, domain.DslEditors);
			// Deleting the domain deletes the editor it still embeds.
			InTransaction(store, () => { domain.Delete(); return 0; });
			Assert.True(editors[1].IsDeleted);
		}

		private static List<ValidationMessage> Validate(DslDomain domain, ValidationCategories categories)
		{
			// A fresh controller for each call keeps messages from earlier validations out of the
			// result.
			ValidationController controller = new ValidationController();
			controller.Validate(domain.Partition, categories);
			return controller.ValidationMessages.ToList();
		}

		private static string Messages(DslDomain domain, ValidationCategories categories)
		{
			return string.Join("|", Validate(domain, categories).Select(m => m.Kind + ": " + m.Description));
		}

		[Fact]
		public void ValidationReportsEachRule()
		{
			Store store = NewStore();
			DslDomain domain = NewDomain(store, 0);
			// Zero editors, an empty title and a default bitmaps file that is not found give three
			// errors, in this order.
			InTransaction(store, () => domain.ToolWindowTitle = "");
			Assert.Equal("Error: No editors exist within this domain.  At least one editor must exist for all extended features of the Domain Specific Language Editor Power Toy to function properly.  Add an editor by adding a new relationship from the Domain to Editor object."
				+ "|Error: The Tool Window Title is not set for this domain.  Please specify a Domain.ToolWindowTitle."
				+ "|Error: The Tool Window Bitmaps File for the domain was not found.  Make sure that DslEditorsToolWindowBitmaps.bmp is a valid file, or remove the value from the Tool Window Bitmaps File property.",
				Messages(domain, ValidationCategories.Menu));

			DslEditor editor = InTransaction(store, () =>
			{
				domain.ToolWindowBitmapsFile = "";
				// Each property of the added editor is set to break a rule, and the emptied
				// bitmaps file now fails as unset rather than as missing.
				DslEditor added = new DslEditor(store) { Caption = "", EditorControl = "", Icon = "missing.ico", Active = false };
				domain.DslEditors.Add(added);
				return added;
			});
			string messages = Messages(domain, ValidationCategories.Save);
			Assert.Contains("Warning: No editors are active within this domain.", messages);
			Assert.Contains("Error: The Tool Window Bitmaps File is not set for this domain.", messages);
			Assert.Contains("Error: This editor does not have a caption.", messages);
			Assert.Contains("Error: The Editor.EditorControl property for this editor has not been set.", messages);
			Assert.Contains("Error: The icon for this editor could not be found.  Make sure that this editors icon file missing.ico exists", messages);
			Assert.Equal(6, Validate(domain, ValidationCategories.Open).Count);
			// The last Menu message concerns the added editor alone.
			Assert.Same(editor, Validate(domain, ValidationCategories.Menu).Last().ReferencedModelElements.Single());
		}

		[Fact]
		public void ValidationPassesAValidConfigurationAndSkipsToolWindowRulesForDesigners()
		{
			// GetTempFileName creates an empty file, so the bitmaps file and the icon both point
			// at an existing path.
			string bitmaps = Path.GetTempFileName();
			Store store = NewStore();
			DslDomain domain = NewDomain(store, 1);
			InTransaction(store, () => { domain.ToolWindowBitmapsFile = bitmaps; domain.DslEditors.First().Icon = bitmaps; return 0; });
			Assert.True(new ValidationController().Validate(domain.Partition, ValidationCategories.Open | ValidationCategories.Menu));
			// None of these rules runs in the Load category.
			Assert.Empty(Validate(domain, ValidationCategories.Load));

			// Designer hosting skips the tool window title and bitmaps rules, so their empty
			// values pass.
			InTransaction(store, () => { domain.HostingStyle = EditorHostStyle.Designer; domain.ToolWindowTitle = ""; domain.ToolWindowBitmapsFile = ""; return 0; });
			Assert.Empty(Validate(domain, ValidationCategories.Menu));
			File.Delete(bitmaps);
		}

		internal static EditorConfigurationDiagram NewDiagram(Store store, DslDomain domain)
		{
			return InTransaction(store, () => new EditorConfigurationDiagram(store) { ModelElement = domain });
		}

		[Fact]
		public void DiagramGivesNewEditorsTheirShapes()
		{
			Store store = NewStore();
			// The rules go on before the domain and diagram exist, so each editor added later gets
			// a shape.
			EditorConfigurationDomainModel.EnableDiagramRules(store);
			DslDomain domain = NewDomain(store, 0);
			EditorConfigurationDiagram diagram = NewDiagram(store, domain);
			DslEditor[] editors = InTransaction(store, () =>
			{
				domain.DslEditors.Add(new DslEditor(store));
				domain.DslEditors.Add(new DslEditor(store));
				return domain.DslEditors.ToArray();
			});

			DslEditorShape[] shapes = diagram.NestedChildShapes.Cast<DslEditorShape>().ToArray();
			Assert.Equal(editors, shapes.Select(s => s.Subject));
			// Each editor is presented by its own shape only.
			Assert.Equal(new[] { shapes[0] }, PresentationViewsSubject.GetPresentation(editors[0]));
			// New shapes measure 2.5 by 0.75, and the second is placed below the first.
			Assert.Equal(new SizeD(2.5, 0.75), shapes[0].Size);
			Assert.True(shapes[1].AbsoluteBounds.Top >= shapes[0].AbsoluteBounds.Bottom);
			// An active editor's shape has no overridden outline pen.
			Assert.Null(shapes[0].StyleSet.GetOverriddenPenSettings(DiagramPens.ShapeOutline));

			// An inactive editor's shape is faded, and restored when it is active again.
			InTransaction(store, () => editors[0].Active = false);
			Assert.True(shapes[0].StyleSet.GetOverriddenPenSettings(DiagramPens.ShapeOutline).IsOverridden(PenSettingsFlags.DashStyle));
			InTransaction(store, () => editors[0].Active = true);
			Assert.Null(shapes[0].StyleSet.GetOverriddenBrushSettings(DiagramBrushes.ShapeBackground));

			// Deleting an editor deletes its shape and removes it from the diagram.
			InTransaction(store, () => { editors[0].Delete(); return 0; });
			Assert.Equal(new[] { shapes[1] }, diagram.NestedChildShapes);
			Assert.True(shapes[0].IsDeleted);
		}

		[Fact]
		public void DiagramRulesAreOffUntilEnabled()
		{
			Store store = NewStore();
			DslDomain domain = NewDomain(store, 0);
			EditorConfigurationDiagram diagram = NewDiagram(store, domain);
			// Without EnableDiagramRules, adding an editor makes no shape.
			InTransaction(store, () => { domain.DslEditors.Add(new DslEditor(store)); return 0; });
			Assert.Empty(diagram.NestedChildShapes);

			EditorConfigurationDomainModel.EnableDiagramRules(store);
			// Disabling after enabling turns the rules off again.
			EditorConfigurationDomainModel.DisableDiagramRules(store);
			InTransaction(store, () => { domain.DslEditors.Add(new DslEditor(store)); return 0; });
			Assert.Empty(diagram.NestedChildShapes);
			Assert.Throws<ArgumentNullException>(() => EditorConfigurationDomainModel.EnableDiagramRules(null));
		}

		[Fact]
		public void HostingStyleChangesSetTheNavigationStyle()
		{
			Store store = NewStore();
			DslDomain domain = NewDomain(store, 0);
			// EnableDiagramRules is never called in this test, so the navigation changes come from
			// a rule that is on without it.
			NewDiagram(store, domain);
			InTransaction(store, () => domain.NavigationStyle = NavigationOrientationStyle.HorizontalList);

			// Switching to Designer sets Vertical navigation, replacing the HorizontalList chosen
			// before.
			InTransaction(store, () => domain.HostingStyle = EditorHostStyle.Designer);
			Assert.Equal(NavigationOrientationStyle.Vertical, domain.NavigationStyle);
			InTransaction(store, () => domain.NavigationStyle = NavigationOrientationStyle.HorizontalList);
			// Switching back to ToolWindow sets HorizontalTabsBottom, again replacing
			// HorizontalList.
			InTransaction(store, () => domain.HostingStyle = EditorHostStyle.ToolWindow);
			Assert.Equal(NavigationOrientationStyle.HorizontalTabsBottom, domain.NavigationStyle);
		}
	}
}
