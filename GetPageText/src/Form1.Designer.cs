namespace GetPageText
{
    partial class Form1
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.axPDFEditorShell1 = new AxIPDFEDITORLib.AxPDFEditorShell();
            this.axPDFEditorDocumentView1 = new AxIPDFEDITORLib.AxPDFEditorDocumentView();
            ((System.ComponentModel.ISupportInitialize)(this.axPDFEditorShell1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axPDFEditorDocumentView1)).BeginInit();
            this.SuspendLayout();
            // 
            // axPDFEditorShell1
            // 
            this.axPDFEditorShell1.Enabled = true;
            this.axPDFEditorShell1.Location = new System.Drawing.Point(419, 13);
            this.axPDFEditorShell1.Name = "axPDFEditorShell1";
            this.axPDFEditorShell1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axPDFEditorShell1.OcxState")));
            this.axPDFEditorShell1.Size = new System.Drawing.Size(36, 36);
            this.axPDFEditorShell1.TabIndex = 0;
            // 
            // axPDFEditorDocumentView1
            // 
            this.axPDFEditorDocumentView1.Enabled = true;
            this.axPDFEditorDocumentView1.Location = new System.Drawing.Point(37, 25);
            this.axPDFEditorDocumentView1.Name = "axPDFEditorDocumentView1";
            this.axPDFEditorDocumentView1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axPDFEditorDocumentView1.OcxState")));
            this.axPDFEditorDocumentView1.Size = new System.Drawing.Size(343, 294);
            this.axPDFEditorDocumentView1.TabIndex = 1;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(470, 368);
            this.Controls.Add(this.axPDFEditorDocumentView1);
            this.Controls.Add(this.axPDFEditorShell1);
            this.Name = "Form1";
            this.Text = "Form1";
            ((System.ComponentModel.ISupportInitialize)(this.axPDFEditorShell1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axPDFEditorDocumentView1)).EndInit();
            this.ResumeLayout(false);
        }

        private AxIPDFEDITORLib.AxPDFEditorShell axPDFEditorShell1;
        private AxIPDFEDITORLib.AxPDFEditorDocumentView axPDFEditorDocumentView1;
    }
}
