/*
 * Tests the tab strip's editor dialog end to end. A WinForms timer polls for the open
 * TabFormEditor and runs the test's actions against its controls while the modal EditComponent
 * call blocks. Any assertion failure is rethrown after the dialog closes. The tests check the IDs
 * and text given to new tabs, how moving, renaming and removing change Tabs, what accept and
 * cancel return and leave in SelectedIndex, and that Tabs is edited with TabItemCollectionEditor.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zalsavex.Web.UI.WebControls;

namespace Zalsavex.WebControls.Tests
{
    /// <summary>
    /// Drives the "Build Tabs" dialog the way a designer host reaches it; needs a display (Xvfb).
    /// </summary>
    public class TabEditorTests
    {
        private static T Find<T>(Form form, string name) where T : Control
        {
            // Searches child controls recursively and takes the first match, so a missing name
            // throws IndexOutOfRangeException.
            return (T)form.Controls.Find(name, true)[0];
        }

        private static string[] Ids(TabStrip strip)
        {
            return strip.Tabs.Select(tab => tab.ID).ToArray();
        }

        /// <summary>
        /// Opens the editor on the strip and runs the actions against the dialog once it is shown.
        /// </summary>
        private static bool EditComponent(TabStrip strip, Action<Form> actions)
        {
            // The editor is fetched through TypeDescriptor, the same lookup a designer host
            // performs.
            ComponentEditor editor = (ComponentEditor)TypeDescriptor.GetEditor(strip, typeof(ComponentEditor));
            Exception failure = null;
            Timer timer = new Timer();
            timer.Interval = 100;
            // Ticks run through the modal dialog's message loop on the UI thread. Until the dialog
            // is visible a tick just returns, so polling continues every 100 ms.
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.OfType<TabFormEditor>().FirstOrDefault();
                if (dialog == null || !dialog.Visible)
                    return;
                // Stopped first so a later tick cannot start the actions a second time while they
                // run.
                timer.Stop();
                // A failure is stored and the dialog closed, so EditComponent returns and the
                // exception can be rethrown on the test thread.
                try { actions(dialog); }
                catch (Exception e) { failure = e; dialog.Close(); }
            };
            timer.Start();
            // Blocks until the dialog closes. The result is true for accept and false for cancel,
            // as the tests assert.
            bool result = editor.EditComponent(strip);
            timer.Dispose();
            if (failure != null)
                throw failure;
            return result;
        }

        [Fact]
        public void TabBuilderAddsRemovesMovesAndEditsTabs()
        {
            TabStrip strip = new TabStrip();
            strip.Tabs.Add(new TabItem { ID = "TabItem1", Text = "Tab 1" });
            strip.Tabs.Add(new TabItem { ID = "TabItem3", Text = "Tab 3" });

            bool accepted = EditComponent(strip, dialog =>
            {
                ListBox list = Find<ListBox>(dialog, "elementsListBox");
                Find<Button>(dialog, "addButton").PerformClick();
                // TabItem1 and TabItem3 already exist, so the new tab takes the free number 2, is
                // appended at index 2 and becomes selected.
                Assert.Equal(new[] { "TabItem1", "TabItem3", "TabItem2" }, Ids(strip));
                Assert.Equal("Tab 2", strip.Tabs[2].Text);
                Assert.Equal(2, list.SelectedIndex);

                // Moving up swaps indices 2 and 1, and the selection follows the moved tab.
                Find<Button>(dialog, "upButton").PerformClick();
                Assert.Equal(new[] { "TabItem1", "TabItem2", "TabItem3" }, Ids(strip));
                Assert.Equal(1, list.SelectedIndex);
                list.SelectedIndex = 0;
                Find<Button>(dialog, "downButton").PerformClick();
                Assert.Equal(new[] { "TabItem2", "TabItem1", "TabItem3" }, Ids(strip));

                PropertyGrid grid = Find<PropertyGrid>(dialog, "_propertyGrid");
                // After the down move the selection followed TabItem1 from index 0 to 1, so the
                // grid shows that tab.
                Assert.Same(strip.Tabs[1], grid.SelectedObject);
                // Climbing to the root reaches every category, not only the selected item's.
                GridItem root = grid.SelectedGridItem;
                while (root.Parent != null)
                    root = root.Parent;
                GridItem text = root.GridItems.Cast<GridItem>().SelectMany(category => category.GridItems.Cast<GridItem>())
                    .First(item => item.Label == "Text");
                // Writing through the descriptor changes the tab object itself, as the next
                // assertion shows.
                text.PropertyDescriptor.SetValue(grid.SelectedObject, "Renamed");
                Assert.Equal("Renamed", strip.Tabs[1].Text);

                list.SelectedIndex = 2;
                Find<Button>(dialog, "removeButton").PerformClick();
                Assert.Equal(new[] { "TabItem2", "TabItem1" }, Ids(strip));

                Find<Button>(dialog, "aceptButton").PerformClick();
            });

            Assert.True(accepted);
            // Accepting with two tabs left leaves the strip with its first tab selected.
            Assert.Equal(0, strip.SelectedIndex);
        }

        [Fact]
        public void AnEmptyStripGetsTabItem1AndCancelReturnsFalse()
        {
            TabStrip strip = new TabStrip();
            bool accepted = EditComponent(strip, dialog =>
            {
                Find<Button>(dialog, "addButton").PerformClick();
                Assert.Equal(new[] { "TabItem1" }, Ids(strip));
                Assert.Equal("Tab 1", strip.Tabs[0].Text);
                Find<Button>(dialog, "cancelButton").PerformClick();
            });
            Assert.False(accepted);
            // After cancel the strip has no selected tab, even though a tab was added.
            Assert.Equal(-1, strip.SelectedIndex);
        }

        [Fact]
        public void TabsAreEditedThroughTheCollectionEditor()
        {
            PropertyDescriptor tabs = TypeDescriptor.GetProperties(typeof(TabStrip))["Tabs"];
            Assert.IsType<TabItemCollectionEditor>(tabs.GetEditor(typeof(UITypeEditor)));
        }
    }
}
