namespace com.ZenleTo.ESLScore
{
    partial class AddRandomPilotsForm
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
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.novicesTrackBar = new System.Windows.Forms.TrackBar();
            this.novicesLabel = new System.Windows.Forms.Label();
            this.sportsmenLabel = new System.Windows.Forms.Label();
            this.sportsmenTrackBar = new System.Windows.Forms.TrackBar();
            this.expertsLabel = new System.Windows.Forms.Label();
            this.expertsTrackBar = new System.Windows.Forms.TrackBar();
            this.instructionLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.novicesTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sportsmenTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expertsTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.Location = new System.Drawing.Point(225, 227);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(150, 44);
            this.cancelButton.TabIndex = 12;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.okButton.Location = new System.Drawing.Point(25, 227);
            this.okButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(150, 44);
            this.okButton.TabIndex = 11;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // novicesTrackBar
            // 
            this.novicesTrackBar.Location = new System.Drawing.Point(166, 72);
            this.novicesTrackBar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.novicesTrackBar.Name = "novicesTrackBar";
            this.novicesTrackBar.Size = new System.Drawing.Size(156, 45);
            this.novicesTrackBar.TabIndex = 13;
            this.novicesTrackBar.Scroll += new System.EventHandler(this.novicesTrackBar_Scroll);
            // 
            // novicesLabel
            // 
            this.novicesLabel.AutoSize = true;
            this.novicesLabel.Location = new System.Drawing.Point(43, 72);
            this.novicesLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.novicesLabel.Name = "novicesLabel";
            this.novicesLabel.Size = new System.Drawing.Size(56, 20);
            this.novicesLabel.TabIndex = 14;
            this.novicesLabel.Text = "Novice";
            // 
            // sportsmenLabel
            // 
            this.sportsmenLabel.AutoSize = true;
            this.sportsmenLabel.Location = new System.Drawing.Point(43, 117);
            this.sportsmenLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.sportsmenLabel.Name = "sportsmenLabel";
            this.sportsmenLabel.Size = new System.Drawing.Size(87, 20);
            this.sportsmenLabel.TabIndex = 16;
            this.sportsmenLabel.Text = "Sportsman";
            // 
            // sportsmenTrackBar
            // 
            this.sportsmenTrackBar.Location = new System.Drawing.Point(166, 117);
            this.sportsmenTrackBar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.sportsmenTrackBar.Name = "sportsmenTrackBar";
            this.sportsmenTrackBar.Size = new System.Drawing.Size(156, 45);
            this.sportsmenTrackBar.TabIndex = 15;
            this.sportsmenTrackBar.Scroll += new System.EventHandler(this.sportsmenTrackBar_Scroll);
            // 
            // expertsLabel
            // 
            this.expertsLabel.AutoSize = true;
            this.expertsLabel.Location = new System.Drawing.Point(43, 172);
            this.expertsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.expertsLabel.Name = "expertsLabel";
            this.expertsLabel.Size = new System.Drawing.Size(55, 20);
            this.expertsLabel.TabIndex = 18;
            this.expertsLabel.Text = "Expert";
            // 
            // expertsTrackBar
            // 
            this.expertsTrackBar.Location = new System.Drawing.Point(166, 172);
            this.expertsTrackBar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.expertsTrackBar.Name = "expertsTrackBar";
            this.expertsTrackBar.Size = new System.Drawing.Size(156, 45);
            this.expertsTrackBar.TabIndex = 17;
            this.expertsTrackBar.Scroll += new System.EventHandler(this.expertsTrackBar_Scroll);
            // 
            // instructionLabel
            // 
            this.instructionLabel.Location = new System.Drawing.Point(5, 22);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Size = new System.Drawing.Size(394, 31);
            this.instructionLabel.TabIndex = 19;
            this.instructionLabel.Text = "Select # of pilots to add by class";
            this.instructionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AddRandomPilotsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 321);
            this.Controls.Add(this.instructionLabel);
            this.Controls.Add(this.expertsLabel);
            this.Controls.Add(this.expertsTrackBar);
            this.Controls.Add(this.sportsmenLabel);
            this.Controls.Add(this.sportsmenTrackBar);
            this.Controls.Add(this.novicesLabel);
            this.Controls.Add(this.novicesTrackBar);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "AddRandomPilotsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Random Pilots";
            this.Load += new System.EventHandler(this.AddRandomPilotsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.novicesTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sportsmenTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expertsTrackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TrackBar novicesTrackBar;
        private System.Windows.Forms.Label novicesLabel;
        private System.Windows.Forms.Label sportsmenLabel;
        private System.Windows.Forms.TrackBar sportsmenTrackBar;
        private System.Windows.Forms.Label expertsLabel;
        private System.Windows.Forms.TrackBar expertsTrackBar;
        private System.Windows.Forms.Label instructionLabel;
    }
}
