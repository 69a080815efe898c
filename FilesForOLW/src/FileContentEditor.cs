/*
 * Provides the sidebar editor for an inserted file link, with two text boxes bound to the selected
 * content's stored FileName and ClassName. Typing in either box writes the value straight into the
 * content's properties and signals the edit. When the selection changes, the boxes are refilled
 * from the new content with their handlers detached, so the refill does not itself count as an
 * edit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FilesForOLW
{
    public class FileContentEditor : OpenLiveWriter.Api.SmartContentEditor
    {
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Edits the value stored as FileName, which GeneratePublishHtml uses as the link text; the
        /// label above it reads "Link Text".
        /// </summary>
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtClass;
        private OpenLiveWriter.Api.ISmartContentEditorSite EditorSite;

        public FileContentEditor(OpenLiveWriter.Api.ISmartContentEditorSite editorSite)
        {
            InitializeComponent();

            EditorSite = editorSite;
            txtClass.TextChanged += new EventHandler(txtClass_TextChanged);
            txtFileName.TextChanged += new EventHandler(txtFileName_TextChanged);
        }

        void txtFileName_TextChanged(object sender, EventArgs e)
        {
            // With nothing selected there is no content to write to, so the keystroke is ignored.
            OpenLiveWriter.Api.ISmartContent c = SelectedContent;
            if (c == null)
                return;

            Settings s = new Settings(c);

            s.FileName = txtFileName.Text;

            // Settings writes through to the content immediately, so only the notification
            // remains.
            OnContentEdited();
        }

        void txtClass_TextChanged(object sender, EventArgs e)
        {
            OpenLiveWriter.Api.ISmartContent c = SelectedContent;
            if (c == null)
                return;

            Settings s = new Settings(c);

            s.ClassName = txtClass.Text;

            OnContentEdited();

        }


        protected override void OnSelectedContentChanged()
        {

            OpenLiveWriter.Api.ISmartContent c = SelectedContent;

            // Detached first, so that setting Text below does not write the same values back and
            // report a spurious edit.
            txtClass.TextChanged -= txtClass_TextChanged;
            txtFileName.TextChanged -= txtFileName_TextChanged;

            Settings s = new Settings(c);
            txtFileName.Text = s.FileName;
            txtClass.Text = s.ClassName;

            txtClass.TextChanged += new EventHandler(txtClass_TextChanged);
            txtFileName.TextChanged += new EventHandler(txtFileName_TextChanged);



            base.OnSelectedContentChanged();
        }

        /// <summary>
        /// Lays out the "Link Text" label over txtFileName and the "Link Class" label over
        /// txtClass.
        /// </summary>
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
