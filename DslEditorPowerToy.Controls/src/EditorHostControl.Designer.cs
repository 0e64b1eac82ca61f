namespace DslEditorPowerToy.Controls
{
	partial class EditorHostControl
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
			this.leafedEditorHost = new DslEditorPowerToy.Controls.LeafedHostedEditorControl();
			this.SuspendLayout();
			// 
			// leafedEditorHost
			// 
			this.leafedEditorHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.leafedEditorHost.Location = new System.Drawing.Point(0, 0);
			this.leafedEditorHost.Name = "leafedEditorHost";
			this.leafedEditorHost.NavigationStyle = DslEditorPowerToy.Controls.NavigationOrientationStyle.Vertical;
			this.leafedEditorHost.Size = new System.Drawing.Size(309, 245);
			this.leafedEditorHost.TabIndex = 0;
			this.leafedEditorHost.EditorChanged += new System.EventHandler(this.leafedEditorHost_EditorChanged);
			this.leafedEditorHost.SelectionChanged += new System.EventHandler(this.leafedEditorHost_SelectionChanged);
			this.leafedEditorHost.SelectionChanging += new System.EventHandler(this.leafedEditorHost_SelectionChanging);
			// 
			// MultiEditorHost
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.leafedEditorHost);
			this.Name = "MultiEditorHost";
			this.Size = new System.Drawing.Size(309, 245);
			this.Load += new System.EventHandler(this.MultiEditorHost_Load);
			this.ResumeLayout(false);
		}

		#endregion

		private LeafedHostedEditorControl leafedEditorHost;
	}
}
