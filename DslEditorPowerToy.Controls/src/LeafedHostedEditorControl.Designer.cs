namespace DslEditorPowerToy.Controls
{
	partial class LeafedHostedEditorControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.emptyLabel = new System.Windows.Forms.Label();
			this.hostPanel = new System.Windows.Forms.Panel();
			this.toolbar = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel = new System.Windows.Forms.ToolStripLabel();
			this.toolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.toolbar.SuspendLayout();
			this.SuspendLayout();
			// 
			// emptyLabel
			// 
			this.emptyLabel.BackColor = System.Drawing.Color.Transparent;
			this.emptyLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.emptyLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.emptyLabel.Location = new System.Drawing.Point(0, 0);
			this.emptyLabel.Name = "emptyLabel";
			this.emptyLabel.Size = new System.Drawing.Size(415, 304);
			this.emptyLabel.TabIndex = 0;
			this.emptyLabel.Text = "No editors to display";
			this.emptyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// hostPanel
			// 
			this.hostPanel.BackColor = System.Drawing.Color.Transparent;
			this.hostPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.hostPanel.Location = new System.Drawing.Point(0, 0);
			this.hostPanel.Name = "hostPanel";
			this.hostPanel.Size = new System.Drawing.Size(415, 304);
			this.hostPanel.TabIndex = 1;
			// 
			// toolbar
			// 
			this.toolbar.CanOverflow = false;
			this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripLabel,
			this.toolStripComboBox});
			this.toolbar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.toolbar.Location = new System.Drawing.Point(0, 0);
			this.toolbar.Name = "toolbar";
			this.toolbar.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.toolbar.Size = new System.Drawing.Size(415, 29);
			this.toolbar.TabIndex = 0;
			this.toolbar.TabStop = true;
			// 
			// toolStripLabel
			// 
			this.toolStripLabel.Name = "toolStripLabel";
			this.toolStripLabel.Size = new System.Drawing.Size(38, 26);
			this.toolStripLabel.Text = "Views:";
			// 
			// toolStripComboBox
			// 
			this.toolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.toolStripComboBox.Name = "toolStripComboBox";
			this.toolStripComboBox.Size = new System.Drawing.Size(121, 21);
			this.toolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox_SelectedIndexChanged);
			// 
			// LeafedEditorHost
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.hostPanel);
			this.Controls.Add(this.emptyLabel);
			this.Controls.Add(this.toolbar);
			this.Name = "LeafedEditorHost";
			this.Size = new System.Drawing.Size(415, 304);
			this.toolbar.ResumeLayout(false);
			this.toolbar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label emptyLabel;
		private System.Windows.Forms.Panel hostPanel;
		private System.Windows.Forms.ToolStrip toolbar;
		private System.Windows.Forms.ToolStripLabel toolStripLabel;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBox;
	}
}
