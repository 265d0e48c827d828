namespace TalbeLor
{
    partial class VelrolioTextBox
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox = new System.Windows.Forms.TextBox();
            this.labelTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.BackColor = System.Drawing.Color.WhiteSmoke;
            this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox.ForeColor = System.Drawing.Color.DimGray;
            this.textBox.Location = new System.Drawing.Point(8, 8);
            this.textBox.Margin = new System.Windows.Forms.Padding(8);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(169, 16);
            this.textBox.TabIndex = 0;
            this.textBox.Text = "TextBox";
            this.textBox.Enter += new System.EventHandler(this.textBox_Enter);
            this.textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            this.textBox.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelTextBox
            // 
            this.labelTextBox.BackColor = System.Drawing.Color.WhiteSmoke;
            this.labelTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.labelTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTextBox.ForeColor = System.Drawing.Color.DimGray;
            this.labelTextBox.Location = new System.Drawing.Point(179, 8);
            this.labelTextBox.Name = "labelTextBox";
            this.labelTextBox.ReadOnly = true;
            this.labelTextBox.Size = new System.Drawing.Size(60, 16);
            this.labelTextBox.TabIndex = 1;
            this.labelTextBox.TabStop = false;
            this.labelTextBox.Text = "Test";
            // 
            // VelrolioTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DimGray;
            this.Controls.Add(this.labelTextBox);
            this.Controls.Add(this.textBox);
            this.Name = "VelrolioTextBox";
            this.Size = new System.Drawing.Size(242, 32);
            this.SizeChanged += new System.EventHandler(this.VelrolioTextBox_SizeChanged);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.VelrolioTextBox_Layout);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TextBox textBox;
        private System.Windows.Forms.TextBox labelTextBox;


    }
}
