namespace FSRInstaller
{
    partial class UpdateSummaryForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateSummaryForm));
            this.NoticeLabel = new System.Windows.Forms.Label();
            this.UpdateSummaryListBox = new System.Windows.Forms.ListBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // NoticeLabel
            // 
            this.NoticeLabel.AutoSize = true;
            this.NoticeLabel.Location = new System.Drawing.Point(12, 22);
            this.NoticeLabel.Name = "NoticeLabel";
            this.NoticeLabel.Size = new System.Drawing.Size(201, 13);
            this.NoticeLabel.TabIndex = 0;
            this.NoticeLabel.Text = "A program az alábbi modulokat frissítette:";
            // 
            // UpdateSummaryListBox
            // 
            this.UpdateSummaryListBox.AccessibleName = "A program az alábbi modulokat frissítette:";
            this.UpdateSummaryListBox.FormattingEnabled = true;
            this.UpdateSummaryListBox.Location = new System.Drawing.Point(14, 49);
            this.UpdateSummaryListBox.Name = "UpdateSummaryListBox";
            this.UpdateSummaryListBox.Size = new System.Drawing.Size(257, 160);
            this.UpdateSummaryListBox.Sorted = true;
            this.UpdateSummaryListBox.TabIndex = 1;
            this.UpdateSummaryListBox.Enter += new System.EventHandler(this.UpdateSummaryListBox_Enter);
            // 
            // OKButton
            // 
            this.OKButton.AccessibleName = "OK";
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(105, 226);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "&OK";
            this.OKButton.UseVisualStyleBackColor = true;
            // 
            // UpdateSummaryForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.UpdateSummaryListBox);
            this.Controls.Add(this.NoticeLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateSummaryForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Frissítés";
            this.Shown += new System.EventHandler(this.UpdateSummaryForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label NoticeLabel;
        private System.Windows.Forms.ListBox UpdateSummaryListBox;
        private System.Windows.Forms.Button OKButton;
    }
}
