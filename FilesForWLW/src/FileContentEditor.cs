/*
 * Side panel for editing an inserted file's link text and CSS class. Each text box change writes
 * straight into the selected content's properties through a new Settings wrapper, then tells the
 * host the content was edited. When the host selects other content, the boxes are refilled from
 * its properties with the change handlers detached.
 */
using OpenLiveWriter.Api;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FilesForWLW
{
    public class FileContentEditor : SmartContentEditor
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtClass;
        private ISmartContentEditorSite EditorSite;

        public FileContentEditor(ISmartContentEditorSite editorSite)
        {
            InitializeComponent();
            EditorSite = editorSite;
            txtClass.TextChanged += new EventHandler(txtClass_TextChanged);
            txtFileName.TextChanged += new EventHandler(txtFileName_TextChanged);
        }

        /// <summary>
        /// This box sits under the Link Text label. With no selection there is nothing to write to,
        /// so the edit is dropped.
        /// </summary>
        void txtFileName_TextChanged(object sender, EventArgs e)
        {
            ISmartContent content = SelectedContent;
            if (content == null)
                return;

            Settings settings = new Settings(content);
            settings.FileName = txtFileName.Text;
            OnContentEdited();
        }

        private void txtClass_TextChanged(object sender, EventArgs e)
        {
            ISmartContent content = SelectedContent;
            if (content == null)
                return;

            Settings settings = new Settings(content);
            settings.ClassName = txtClass.Text;
            OnContentEdited();
        }

        protected override void OnSelectedContentChanged()
        {
            ISmartContent content = SelectedContent;
            // Handlers come off first so that filling the boxes below does not write the values
            // back and raise a content-edited notification for a mere selection change.
            txtClass.TextChanged -= new EventHandler(txtClass_TextChanged);
            txtFileName.TextChanged -= new EventHandler(txtFileName_TextChanged);

            Settings settings = new Settings(content);
            txtFileName.Text = settings.FileName;
            txtClass.Text = settings.ClassName;
            txtClass.TextChanged += new EventHandler(txtClass_TextChanged);
            txtFileName.TextChanged += new EventHandler(txtFileName_TextChanged);
            base.OnSelectedContentChanged();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtClass = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Link Text";
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(6, 29);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(191, 20);
            this.txtFileName.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Link Class";
            // 
            // txtClass
            // 
            this.txtClass.Location = new System.Drawing.Point(7, 73);
            this.txtClass.Name = "txtClass";
            this.txtClass.Size = new System.Drawing.Size(190, 20);
            this.txtClass.TabIndex = 5;
            // 
            // FileContentEditor
            // 
            this.Controls.Add(this.txtClass);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.label1);
            this.Name = "FileContentEditor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
