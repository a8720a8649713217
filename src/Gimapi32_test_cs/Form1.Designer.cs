namespace Gimapi32_test_cs
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.uiGmSetBufferButton = new System.Windows.Forms.Button();
            this.uiSetGimapi32LibraryLocationButton = new System.Windows.Forms.Button();
            this.uiCheckDiagExistBtn = new System.Windows.Forms.Button();
            this.uiLibraryFolderTextBox = new System.Windows.Forms.TextBox();
            this.uiGmNoticeExport = new System.Windows.Forms.Button();
            this.uiCompareEllipseButton = new System.Windows.Forms.Button();
            this.uiGetVersionButton = new System.Windows.Forms.Button();
            this.uiNgsoDiagramsList = new System.Windows.Forms.Button();
            this.uiLoadGSOPattern = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // uiGmSetBufferButton
            // 
            this.uiGmSetBufferButton.Location = new System.Drawing.Point(12, 80);
            this.uiGmSetBufferButton.Name = "uiGmSetBufferButton";
            this.uiGmSetBufferButton.Size = new System.Drawing.Size(74, 19);
            this.uiGmSetBufferButton.TabIndex = 0;
            this.uiGmSetBufferButton.Text = "gmSetBuffer";
            this.uiGmSetBufferButton.UseVisualStyleBackColor = true;
            this.uiGmSetBufferButton.Click += new System.EventHandler(this.uiGmSetBufferButton_Click);
            // 
            // uiSetGimapi32LibraryLocationButton
            // 
            this.uiSetGimapi32LibraryLocationButton.Location = new System.Drawing.Point(13, 13);
            this.uiSetGimapi32LibraryLocationButton.Name = "uiSetGimapi32LibraryLocationButton";
            this.uiSetGimapi32LibraryLocationButton.Size = new System.Drawing.Size(259, 23);
            this.uiSetGimapi32LibraryLocationButton.TabIndex = 2;
            this.uiSetGimapi32LibraryLocationButton.Text = "Set Library Location";
            this.uiSetGimapi32LibraryLocationButton.UseVisualStyleBackColor = true;
            this.uiSetGimapi32LibraryLocationButton.Click += new System.EventHandler(this.uiSetGimapi32LibraryLocationButton_Click);
            // 
            // uiCheckDiagExistBtn
            // 
            this.uiCheckDiagExistBtn.Location = new System.Drawing.Point(13, 133);
            this.uiCheckDiagExistBtn.Name = "uiCheckDiagExistBtn";
            this.uiCheckDiagExistBtn.Size = new System.Drawing.Size(219, 23);
            this.uiCheckDiagExistBtn.TabIndex = 4;
            this.uiCheckDiagExistBtn.Text = "Check diagram existence && Count SA";
            this.uiCheckDiagExistBtn.UseVisualStyleBackColor = true;
            this.uiCheckDiagExistBtn.Click += new System.EventHandler(this.uiCheckDiagExistBtn_Click);
            // 
            // uiLibraryFolderTextBox
            // 
            this.uiLibraryFolderTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.uiLibraryFolderTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.uiLibraryFolderTextBox.Location = new System.Drawing.Point(13, 42);
            this.uiLibraryFolderTextBox.Margin = new System.Windows.Forms.Padding(2);
            this.uiLibraryFolderTextBox.Name = "uiLibraryFolderTextBox";
            this.uiLibraryFolderTextBox.Size = new System.Drawing.Size(260, 20);
            this.uiLibraryFolderTextBox.TabIndex = 7;
            this.uiLibraryFolderTextBox.TextChanged += new System.EventHandler(this.uiLibraryFolderTextBox_TextChanged);
            // 
            // uiGmNoticeExport
            // 
            this.uiGmNoticeExport.Location = new System.Drawing.Point(13, 161);
            this.uiGmNoticeExport.Margin = new System.Windows.Forms.Padding(2);
            this.uiGmNoticeExport.Name = "uiGmNoticeExport";
            this.uiGmNoticeExport.Size = new System.Drawing.Size(218, 24);
            this.uiGmNoticeExport.TabIndex = 8;
            this.uiGmNoticeExport.Text = "Export a notice with GIMAPI32";
            this.uiGmNoticeExport.UseVisualStyleBackColor = true;
            this.uiGmNoticeExport.Click += new System.EventHandler(this.uiGmNoticeExport_Click);
            // 
            // uiCompareEllipseButton
            // 
            this.uiCompareEllipseButton.Location = new System.Drawing.Point(12, 105);
            this.uiCompareEllipseButton.Name = "uiCompareEllipseButton";
            this.uiCompareEllipseButton.Size = new System.Drawing.Size(219, 22);
            this.uiCompareEllipseButton.TabIndex = 14;
            this.uiCompareEllipseButton.Text = "Compare ellipses GIMS/SPS";
            this.uiCompareEllipseButton.UseVisualStyleBackColor = true;
            this.uiCompareEllipseButton.Click += new System.EventHandler(this.uiCompareEllipseButton_Click);
            // 
            // uiGetVersionButton
            // 
            this.uiGetVersionButton.Location = new System.Drawing.Point(100, 80);
            this.uiGetVersionButton.Margin = new System.Windows.Forms.Padding(2);
            this.uiGetVersionButton.Name = "uiGetVersionButton";
            this.uiGetVersionButton.Size = new System.Drawing.Size(130, 19);
            this.uiGetVersionButton.TabIndex = 15;
            this.uiGetVersionButton.Text = "GIMAPI32 Version";
            this.uiGetVersionButton.UseVisualStyleBackColor = true;
            this.uiGetVersionButton.Click += new System.EventHandler(this.uiGetVersionButton_Click);
            // 
            // uiNgsoDiagramsList
            // 
            this.uiNgsoDiagramsList.Location = new System.Drawing.Point(13, 191);
            this.uiNgsoDiagramsList.Name = "uiNgsoDiagramsList";
            this.uiNgsoDiagramsList.Size = new System.Drawing.Size(217, 23);
            this.uiNgsoDiagramsList.TabIndex = 17;
            this.uiNgsoDiagramsList.Text = "List NGSO diagrams in notice";
            this.uiNgsoDiagramsList.UseVisualStyleBackColor = true;
            this.uiNgsoDiagramsList.Click += new System.EventHandler(this.uiNgsoDiagramsList_Click);
            // 
            // uiLoadGSOPattern
            // 
            this.uiLoadGSOPattern.Location = new System.Drawing.Point(13, 221);
            this.uiLoadGSOPattern.Name = "uiLoadGSOPattern";
            this.uiLoadGSOPattern.Size = new System.Drawing.Size(217, 23);
            this.uiLoadGSOPattern.TabIndex = 18;
            this.uiLoadGSOPattern.Text = "Load GSO Antenna Pattern Diagram";
            this.uiLoadGSOPattern.UseVisualStyleBackColor = true;
            this.uiLoadGSOPattern.Click += new System.EventHandler(this.uiLoadGSOPattern_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(441, 263);
            this.Controls.Add(this.uiLoadGSOPattern);
            this.Controls.Add(this.uiNgsoDiagramsList);
            this.Controls.Add(this.uiGetVersionButton);
            this.Controls.Add(this.uiCompareEllipseButton);
            this.Controls.Add(this.uiGmNoticeExport);
            this.Controls.Add(this.uiLibraryFolderTextBox);
            this.Controls.Add(this.uiCheckDiagExistBtn);
            this.Controls.Add(this.uiSetGimapi32LibraryLocationButton);
            this.Controls.Add(this.uiGmSetBufferButton);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button uiGmSetBufferButton;
        private System.Windows.Forms.Button uiSetGimapi32LibraryLocationButton;
        private System.Windows.Forms.Button uiCheckDiagExistBtn;
        private System.Windows.Forms.TextBox uiLibraryFolderTextBox;
        private System.Windows.Forms.Button uiGmNoticeExport;
        private System.Windows.Forms.Button uiCompareEllipseButton;
        private System.Windows.Forms.Button uiGetVersionButton;
        private System.Windows.Forms.Button uiNgsoDiagramsList;
        private System.Windows.Forms.Button uiLoadGSOPattern;
    }
}
