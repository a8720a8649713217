namespace Gimapi32_test_cs
{
    partial class InputDialog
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
            this.uiPromptLabel = new System.Windows.Forms.Label();
            this.uiInputTextBox = new System.Windows.Forms.TextBox();
            this.uiOkButton = new System.Windows.Forms.Button();
            this.uiCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // uiPromptLabel
            // 
            this.uiPromptLabel.AutoSize = true;
            this.uiPromptLabel.Location = new System.Drawing.Point(12, 9);
            this.uiPromptLabel.Name = "uiPromptLabel";
            this.uiPromptLabel.Size = new System.Drawing.Size(0, 13);
            this.uiPromptLabel.TabIndex = 0;
            // 
            // uiInputTextBox
            // 
            this.uiInputTextBox.Location = new System.Drawing.Point(12, 30);
            this.uiInputTextBox.Name = "uiInputTextBox";
            this.uiInputTextBox.Size = new System.Drawing.Size(260, 20);
            this.uiInputTextBox.TabIndex = 1;
            // 
            // uiOkButton
            // 
            this.uiOkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uiOkButton.Location = new System.Drawing.Point(116, 60);
            this.uiOkButton.Name = "uiOkButton";
            this.uiOkButton.Size = new System.Drawing.Size(75, 23);
            this.uiOkButton.TabIndex = 2;
            this.uiOkButton.Text = "OK";
            this.uiOkButton.UseVisualStyleBackColor = true;
            // 
            // uiCancelButton
            // 
            this.uiCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uiCancelButton.Location = new System.Drawing.Point(197, 60);
            this.uiCancelButton.Name = "uiCancelButton";
            this.uiCancelButton.Size = new System.Drawing.Size(75, 23);
            this.uiCancelButton.TabIndex = 3;
            this.uiCancelButton.Text = "Cancel";
            this.uiCancelButton.UseVisualStyleBackColor = true;
            // 
            // InputDialog
            // 
            this.AcceptButton = this.uiOkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uiCancelButton;
            this.ClientSize = new System.Drawing.Size(284, 95);
            this.Controls.Add(this.uiCancelButton);
            this.Controls.Add(this.uiOkButton);
            this.Controls.Add(this.uiInputTextBox);
            this.Controls.Add(this.uiPromptLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Input";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label uiPromptLabel;
        private System.Windows.Forms.TextBox uiInputTextBox;
        private System.Windows.Forms.Button uiOkButton;
        private System.Windows.Forms.Button uiCancelButton;
    }
}
