namespace LORNEVEX.UI.AirDatasourcePlugin.Controls
{
    partial class ucProjectControl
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

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtProject = new System.Windows.Forms.TextBox();
            this.btnDeleteProject = new System.Windows.Forms.Button();
            this.btnAddProject = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnUpgrade = new System.Windows.Forms.Button();
            this.lblProjectNewer = new System.Windows.Forms.Label();
            this.lblDSNewer = new System.Windows.Forms.Label();
            this.lblInSync = new System.Windows.Forms.Label();
            this.lblDsVersion = new System.Windows.Forms.Label();
            this.lblProjVersion = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Project:";
            // 
            // txtProject
            // 
            this.txtProject.Location = new System.Drawing.Point(75, 9);
            this.txtProject.Name = "txtProject";
            this.txtProject.Size = new System.Drawing.Size(182, 20);
            this.txtProject.TabIndex = 1;
            this.txtProject.TextChanged += new System.EventHandler(this.txtProject_TextChanged);
            // 
            // btnDeleteProject
            // 
            this.btnDeleteProject.Location = new System.Drawing.Point(273, 7);
            this.btnDeleteProject.Name = "btnDeleteProject";
            this.btnDeleteProject.Size = new System.Drawing.Size(125, 24);
            this.btnDeleteProject.TabIndex = 2;
            this.btnDeleteProject.Text = "Delete Project";
            this.btnDeleteProject.UseVisualStyleBackColor = true;
            this.btnDeleteProject.Click += new System.EventHandler(this.btnDeleteProject_Click);
            // 
            // btnAddProject
            // 
            this.btnAddProject.Location = new System.Drawing.Point(273, 7);
            this.btnAddProject.Name = "btnAddProject";
            this.btnAddProject.Size = new System.Drawing.Size(125, 24);
            this.btnAddProject.TabIndex = 3;
            this.btnAddProject.Text = "Add Project";
            this.btnAddProject.UseVisualStyleBackColor = true;
            this.btnAddProject.Click += new System.EventHandler(this.btnAddProject_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(118, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Current Project Version:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnUpgrade);
            this.groupBox1.Controls.Add(this.lblProjectNewer);
            this.groupBox1.Controls.Add(this.lblDSNewer);
            this.groupBox1.Controls.Add(this.lblInSync);
            this.groupBox1.Controls.Add(this.lblDsVersion);
            this.groupBox1.Controls.Add(this.lblProjVersion);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 52);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(417, 245);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Versioning";
            // 
            // btnUpgrade
            // 
            this.btnUpgrade.Location = new System.Drawing.Point(19, 107);
            this.btnUpgrade.Name = "btnUpgrade";
            this.btnUpgrade.Size = new System.Drawing.Size(97, 23);
            this.btnUpgrade.TabIndex = 11;
            this.btnUpgrade.Text = "Upgrage project";
            this.btnUpgrade.UseVisualStyleBackColor = true;
            this.btnUpgrade.Visible = false;
            this.btnUpgrade.Click += new System.EventHandler(this.btnUpgrade_Click);
            // 
            // lblProjectNewer
            // 
            this.lblProjectNewer.Location = new System.Drawing.Point(16, 71);
            this.lblProjectNewer.Name = "lblProjectNewer";
            this.lblProjectNewer.Size = new System.Drawing.Size(368, 55);
            this.lblProjectNewer.TabIndex = 10;
            this.lblProjectNewer.Text = "Your project has a higher version than your datasource. Please upgrade your Datasource to the latest version before continuing";
            this.lblProjectNewer.Visible = false;
            // 
            // lblDSNewer
            // 
            this.lblDSNewer.Location = new System.Drawing.Point(16, 71);
            this.lblDSNewer.Name = "lblDSNewer";
            this.lblDSNewer.Size = new System.Drawing.Size(395, 33);
            this.lblDSNewer.TabIndex = 9;
            this.lblDSNewer.Text = "Your datasource is newer than your project. You need to upgrade the project in order to take advantage of the latest features offered by the datasource";
            this.lblDSNewer.Visible = false;
            // 
            // lblInSync
            // 
            this.lblInSync.Location = new System.Drawing.Point(16, 71);
            this.lblInSync.Name = "lblInSync";
            this.lblInSync.Size = new System.Drawing.Size(368, 55);
            this.lblInSync.TabIndex = 8;
            this.lblInSync.Text = "Your project and datasource versions are in sync. All datasource features will be available on the project";
            this.lblInSync.Visible = false;
            // 
            // lblDsVersion
            // 
            this.lblDsVersion.AutoSize = true;
            this.lblDsVersion.Location = new System.Drawing.Point(172, 49);
            this.lblDsVersion.Name = "lblDsVersion";
            this.lblDsVersion.Size = new System.Drawing.Size(13, 13);
            this.lblDsVersion.TabIndex = 7;
            this.lblDsVersion.Text = "0";
            // 
            // lblProjVersion
            // 
            this.lblProjVersion.AutoSize = true;
            this.lblProjVersion.Location = new System.Drawing.Point(172, 27);
            this.lblProjVersion.Name = "lblProjVersion";
            this.lblProjVersion.Size = new System.Drawing.Size(13, 13);
            this.lblProjVersion.TabIndex = 6;
            this.lblProjVersion.Text = "0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(140, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Current Datasource Version:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txtProject);
            this.panel1.Controls.Add(this.btnAddProject);
            this.panel1.Controls.Add(this.btnDeleteProject);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(417, 52);
            this.panel1.TabIndex = 6;
            // 
            // ucProjectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Name = "ucProjectControl";
            this.Size = new System.Drawing.Size(417, 297);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtProject;
        private System.Windows.Forms.Button btnDeleteProject;
        private System.Windows.Forms.Button btnAddProject;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnUpgrade;
        private System.Windows.Forms.Label lblProjectNewer;
        private System.Windows.Forms.Label lblDSNewer;
        private System.Windows.Forms.Label lblInSync;
        private System.Windows.Forms.Label lblDsVersion;
        private System.Windows.Forms.Label lblProjVersion;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;
    }
}
