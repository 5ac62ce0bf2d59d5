/*
 * Windows Forms dialog that edits a TabStrip's Tabs collection in place. A list bound through a
 * BindingSource shows each tab by its Text, and a PropertyGrid edits the selected tab. Add,
 * remove, up and down change the strip's collection at once and then refresh the binding. The
 * list's selection handler switches these buttons on and off, and that keeps the indexes the
 * reorder handlers use in range. Accept sets OK and gives the strip a selected tab if it has tabs
 * but none is selected.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Zalsavex.Web.UI.WebControls
{
    public class TabFormEditor : System.Windows.Forms.Form
    {
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ListBox elementsListBox;
        private System.Windows.Forms.PropertyGrid _propertyGrid;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button removeButton;
        private System.Windows.Forms.Button aceptButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.Button upButton;
        private System.Windows.Forms.Button downButton;
        private TabStrip _strip;
        /// <summary>
        /// Number of tabs when the dialog opened.
        /// </summary>
        private int startItems;
        /// <summary>
        /// Scratch copy of the collection, rebuilt on every reorder.
        /// </summary>
        private TabItem[] tempItems;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.elementsListBox = new System.Windows.Forms.ListBox();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this._propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.addButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.aceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.upButton = new System.Windows.Forms.Button();
            this.downButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resource1.logoZalsavex;
            this.pictureBox1.Location = new System.Drawing.Point(5, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(170, 62);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // elementsListBox
            // 
            this.elementsListBox.DataSource = this.bindingSource1;
            this.elementsListBox.FormattingEnabled = true;
            this.elementsListBox.Location = new System.Drawing.Point(5, 70);
            this.elementsListBox.Name = "elementsListBox";
            this.elementsListBox.Size = new System.Drawing.Size(170, 160);
            this.elementsListBox.TabIndex = 1;
            this.elementsListBox.SelectedIndexChanged += new System.EventHandler(this.elementsListBox_SelectedIndexChanged);
            // 
            // _propertyGrid
            // 
            this._propertyGrid.Location = new System.Drawing.Point(209, 2);
            this._propertyGrid.Name = "_propertyGrid";
            this._propertyGrid.Size = new System.Drawing.Size(219, 266);
            this._propertyGrid.TabIndex = 2;
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(5, 236);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(75, 23);
            this.addButton.TabIndex = 3;
            this.addButton.Text = "Agregar";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // removeButton
            // 
            this.removeButton.Enabled = false;
            this.removeButton.Location = new System.Drawing.Point(86, 236);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(75, 23);
            this.removeButton.TabIndex = 4;
            this.removeButton.Text = "Quitar";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // aceptButton
            // 
            this.aceptButton.Location = new System.Drawing.Point(272, 274);
            this.aceptButton.Name = "aceptButton";
            this.aceptButton.Size = new System.Drawing.Size(75, 23);
            this.aceptButton.TabIndex = 5;
            this.aceptButton.Text = "Aceptar";
            this.aceptButton.UseVisualStyleBackColor = true;
            this.aceptButton.Click += new System.EventHandler(this.aceptButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(353, 274);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancelar";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // upButton
            // 
            this.upButton.Enabled = false;
            this.upButton.Image = Resource1.up;
            this.upButton.Location = new System.Drawing.Point(181, 70);
            this.upButton.Name = "upButton";
            this.upButton.Size = new System.Drawing.Size(22, 23);
            this.upButton.TabIndex = 7;
            this.upButton.UseVisualStyleBackColor = true;
            this.upButton.Click += new System.EventHandler(this.upButton_Click);
            // 
            // downButton
            // 
            this.downButton.Enabled = false;
            this.downButton.Image = Resource1.down;
            this.downButton.Location = new System.Drawing.Point(181, 99);
            this.downButton.Name = "downButton";
            this.downButton.Size = new System.Drawing.Size(22, 23);
            this.downButton.TabIndex = 8;
            this.downButton.UseVisualStyleBackColor = true;
            this.downButton.Click += new System.EventHandler(this.downButton_Click);
            // 
            // TabFormEditor
            // 
            this.AcceptButton = this.aceptButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(432, 304);
            this.Controls.Add(this.downButton);
            this.Controls.Add(this.upButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.aceptButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this._propertyGrid);
            this.Controls.Add(this.elementsListBox);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TabFormEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Build Tabs";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion

        public TabFormEditor(TabStrip strip)
        {
            _strip = strip;
            InitializeComponent();
            // Add any constructor code after InitializeComponent call
            startItems = _strip.Tabs.Count;

            // Binding directly to the live collection means the list shows the strip's own items;
            // ResetBindings is needed after each change to refresh it.
            bindingSource1.DataSource = _strip.Tabs;

            this.elementsListBox.DisplayMember = "Text";

        }

        private void aceptButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            if (_strip.Tabs.Count > 0 && _strip.SelectedIndex == -1)
                _strip.SelectedIndex = 0;
            this.Close();
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            TabItem item = new TabItem();

            string[] names=GetNames(_strip.Tabs.ToArray());

            item.ID = names[0];
            item.Text = names[1];

            // A new tab's panel takes the strip's current size.
            item.ContainerPanel.Width = _strip.Width;
            item.ContainerPanel.Height = _strip.Height;
                       
            _strip.Tabs.Add(item);

            bindingSource1.ResetBindings(false);

            // Selecting the new last row raises SelectedIndexChanged, which shows the tab in the
            // grid and updates the buttons.
            this.elementsListBox.SetSelected(elementsListBox.Items.Count - 1, true);
        }

        /// <summary>
        /// Returns the lowest n of 1 or more for which no item has ID "TabItem"+n, as {ID, Text}.
        /// For example, IDs TabItem1 and TabItem3 give {"TabItem2", "Tab 2"}. The loop ends because
        /// at most items.Length values of n can be taken.
        /// </summary>
        private string[] GetNames(TabItem[] items)
        {
            string[] names = new string[2];

            if (items.Length > 0)
            {
                int countNum = 1;
                while (true)
                {
                    bool found=false;
                    foreach (TabItem item in items)
                    {
                        if (item.ID == "TabItem" + countNum)
                        {
                            found = true;
                            break;
                        }
                    }
                    if(found)
                        countNum++;
                    else
                    {
                        names[0]="TabItem"+countNum;
                        names[1]="Tab "+countNum;
                        break;
                    }
                }
            }
            else
            {
                names[0] = "TabItem1";
                names[1] = "Tab 1";
            }
            return names;
        }

        private void elementsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection the grid keeps showing the last selected object.
            if (this.elementsListBox.SelectedIndex > -1)
                _propertyGrid.SelectedObject = elementsListBox.SelectedItem;

            removeButton.Enabled = elementsListBox.SelectedIndex > -1;

            // Up is enabled only below the first row and down only above the last, which the
            // reorder handlers rely on.
            upButton.Enabled = elementsListBox.SelectedIndex > 0;
            downButton.Enabled = elementsListBox.SelectedIndex > -1 && elementsListBox.SelectedIndex < elementsListBox.Items.Count - 1;
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            // The remove button is enabled only while a row is selected, so the index is valid
            // here.
            _strip.Tabs.Remove(_strip.Tabs[elementsListBox.SelectedIndex]);
            bindingSource1.ResetBindings(false);
        }

        /// <summary>
        /// Rebuilds the collection with the selected item moved up one place. For example,
        /// [A,B,C,D] with index 2: the first loop adds A, then C is added, and the second loop adds
        /// B and D while skipping index 2, giving [A,C,B,D].
        /// </summary>
        private void upButton_Click(object sender, EventArgs e)
        {
            int currentIndex = elementsListBox.SelectedIndex;

            tempItems = new TabItem[_strip.Tabs.Count];
            _strip.Tabs.CopyTo(tempItems);

            _strip.Tabs.Clear();

            for (int i = 0; i < currentIndex - 1; i++)
                _strip.Tabs.Add(tempItems[i]);

            _strip.Tabs.Add(tempItems[currentIndex]);

            for (int i = currentIndex - 1; i < tempItems.Length; i++)
            {
                if (i != currentIndex)
                    _strip.Tabs.Add(tempItems[i]);
            }

            bindingSource1.ResetBindings(true);

            // The moved item stays selected at its new index.
            elementsListBox.SelectedIndex = currentIndex - 1;
        }

        /// <summary>
        /// Moves the selected item down one place. For example, [A,B,C,D] with index 1: A is added,
        /// then C and B, and the loop from index 3 adds D, giving [A,C,B,D].
        /// </summary>
        private void downButton_Click(object sender, EventArgs e)
        {
            int currentIndex = elementsListBox.SelectedIndex;

            tempItems = new TabItem[_strip.Tabs.Count];
            _strip.Tabs.CopyTo(tempItems);

            _strip.Tabs.Clear();

            for (int i = 0; i < currentIndex; i++)
                _strip.Tabs.Add(tempItems[i]);

            _strip.Tabs.Add(tempItems[currentIndex + 1]);
            _strip.Tabs.Add(tempItems[currentIndex]);

            for (int i = currentIndex + 2; i < tempItems.Length; i++)
            {
                if (i != currentIndex)
                    _strip.Tabs.Add(tempItems[i]);
            }

            bindingSource1.ResetBindings(true);

            elementsListBox.SelectedIndex = currentIndex + 1;
        }
    }
}
