/*
 * Edits a file-reference property of one or more components through a read-only label, a browse
 * button and an optional clear button. AddProperties binds one property per group and shows their
 * common value. Reset unbinds them, and both use the same rule to add or remove this control as a
 * file-drop listener on the component. A file chosen in the dialog, dropped or pasted is checked
 * against the combined filter string and passed to DesignControl.Manager.AddResource inside a
 * compound step. The returned reference is written through the Text setter, which reports it to
 * the bound properties; incoming property changes are skipped while IsSelfUpdating is set.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text; 
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;
using Belnotro.Domain;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Domain.Management;

namespace Belnotro.DesignCenter.View
{
    public class FileControl : FPControl 
    {
        /// <summary>
        /// Computed each time ComponentControl is set; gates drop acceptance and file-drop listener
        /// registration.
        /// </summary>
        private bool _pasteAllowed;
        private bool m_clearable;
        private string[] _filters;
        /// <summary>
        /// Dialog filter built from Filters; every extension check searches this string.
        /// </summary>
        private string _filter = string.Empty;

        public FileControl()
        {
            // IsSelfUpdating stays set while child controls are built, so handlers that check it
            // do nothing during setup.
            IsSelfUpdating = true;
            InitializeComponent();
            IsSelfUpdating = false;
        }

        public override string Text
        {
            get
            {
                return _fileLabel.Text;
            }
            set
            {
                // Null becomes empty, so the label, the delete button state and the reported value
                // agree.
                if (value == null) value = string.Empty;
                _fileLabel.Text = value;
                m_deleteButton.Enabled = !string.IsNullOrEmpty(value);
                // Pastes and the clear button both write the value back to the bound properties
                // through this setter.
                OnValueChanged(Property, value, m_Properties);
            }
        }

        /// <summary>
        /// The flag also decides whether FileControl_Resize reserves room for the delete button.
        /// </summary>
        public bool Clearable { get { return m_clearable; } set { m_clearable = value; m_deleteButton.Visible = m_clearable; PerformLayout(); } }
        /// <summary>
        /// Each name is mapped through FileFilters.Values and the results are joined with '|' with
        /// no trailing bar; a null array throws here, and browseButton_Click also reads _filters.
        /// </summary>
        public string[] Filters { get { return _filters; } set { _filters = value; StringBuilder builder = new StringBuilder(); for (int index = 0; index < _filters.Length; index++) { builder.Append(FileFilters.Values(_filters[index]) + (index < _filters.Length - 1 ? "|" : "")); } _filter = builder.ToString(); } }
        public override string Label { get { return textLabel.Text; } set { textLabel.Text = value; } }
        public override FPComponentControl ComponentControl 
        { 
            get 
            { 
                return base.ComponentControl; 
            } 
            set 
            { 
                base.ComponentControl = value; 
                // Pasting is allowed only when the component control has Required or AllowDrop set
                // to "true" in any letter case and is not nested in a parent named
                // CollectionControl; a null value disables it.
                _pasteAllowed = value != null && ("true".Equals(value["Required"], StringComparison.CurrentCultureIgnoreCase) || "true".Equals(value["AllowDrop"], StringComparison.CurrentCultureIgnoreCase)) && (value.ParentControl == null || !"CollectionControl".Equals(value.ParentControl.Name));
            } 
        }

        internal override bool IsPasteAllowed(string[] files)
        {
            if (_pasteAllowed)
            {
                if (files != null) 
                {
                    foreach (string file in files) 
                    { 
                        // One file is enough: its lower-cased extension must appear somewhere in
                        // the filter string, and a file without an extension never matches.
                        if (Path.HasExtension(file) && _filter.Contains(Path.GetExtension(file.ToLower()))) 
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        internal override bool Paste(string[] files)
        { 
            bool pasted = false;
            if (files != null)
            { 
                foreach (string file in files) 
                {
                    if (Path.HasExtension(file) && _filter.Contains(Path.GetExtension(file.ToLower())))
                    {
                        // Adding the resource and the resulting property update form one compound
                        // step, named in the plural when several properties are bound.
                        DesignControl.Manager.BeginCompoundDo(m_Properties.Count > 1 ? "Update Components" : "Update Component");
                        string reference = DesignControl.Manager.AddResource(file);
                        // An empty reference leaves the property unchanged, and the method returns
                        // false.
                        if (!string.IsNullOrEmpty(reference)) 
                        {
                            pasted = true;
                            Text = reference;
                        }
                        DesignControl.Manager.EndCompoundDo();
                        // Only the first matching file is used, even when several are dropped.
                        break;
                    }
                }
            }
            return pasted;
        }

        public override void Reset()
        {
            IsSelfUpdating = true;
            foreach (Property property in m_Properties)
            {
                // Handlers are detached before the list is cleared so old properties no longer
                // update this control.
                property.ValueChanged -= property_ValueChanged;
            }
            // Same condition as in AddProperties, so the listener is removed where it was added.
            if (_pasteAllowed && ((Tab == ControlBuilder.Tab.Content) || (ComponentControl.ContentIndex < 0)))
            {
                foreach (Property property in m_Properties)
                {
 		             property.Component.RemoveFileDropListner(this);
                }
            }
            m_Properties.Clear();
            IsSelfUpdating = false;
        }

        public override void AddProperties(PropertyGroup group)
        {
            // A component control without a property name binds nothing.
            if (!string.IsNullOrEmpty(ComponentControl.Property))
            {
                if (_pasteAllowed && ((Tab == ControlBuilder.Tab.Content) || (ComponentControl.ContentIndex < 0)))
                {
                    group.Component.AddFileDropListner(this);
                }
                Property property = group.GetProperty(ComponentControl.Property);
                property.ValueChanged += property_ValueChanged;
                m_Properties.Add(property);
                // With several groups bound, the label shows GetCommonValue over all of them.
                UpdateValues();
            }
        }

        private void property_ValueChanged(object sender, EventArgs e)
        {
            // Ignored while IsSelfUpdating is set, as during UpdateValues and Reset.
            if (!IsSelfUpdating)
            {
                _fileLabel.Text = GetCommonValue(m_Properties);
                m_deleteButton.Enabled = !string.IsNullOrEmpty(_fileLabel.Text);
            }
        }

        private void UpdateValues()
        {
            IsSelfUpdating = true;
            _fileLabel.Text = GetCommonValue(m_Properties); 
            m_deleteButton.Enabled = !string.IsNullOrEmpty(_fileLabel.Text);
            IsSelfUpdating = false;
        }

        public override string ToString()
        {
            return _fileLabel.Text;
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            // A starting folder is offered only when exactly one filter name is set.
            if (_filters.Length == 1)
            {
                openFileDlg.InitialDirectory = DesignControl.Manager.GetCurrentFileDirectory(_filters[0]);
            }
            openFileDlg.Filter = _filter;
            bool loop = true;
            while (loop)
            {
                if (openFileDlg.ShowDialog(ParentForm) != DialogResult.Cancel)
                {
                    if (_filters.Length == 1)
                    {
                        // The folder is stored for the next browse of that kind even if the file
                        // is then rejected below.
                        if ("Graphic".Equals(_filters[0]))
                        {
                            DesignControl.Manager.CurrentGraphicDir = Path.GetDirectoryName(openFileDlg.FileName);
                        }
                        else if ("Video".Equals(_filters[0]))
                        {
                            DesignControl.Manager.CurrentVideoDir = Path.GetDirectoryName(openFileDlg.FileName);
                        }
                        else if ("Audio".Equals(_filters[0]))
                        {
                            DesignControl.Manager.CurrentAudioDir = Path.GetDirectoryName(openFileDlg.FileName);
                        }
                        else if ("Flash".Equals(_filters[0]))
                        {
                            DesignControl.Manager.CurrentFlashDir = Path.GetDirectoryName(openFileDlg.FileName);
                        }
                    }
                    // Only FileName is checked here; Paste checks each entry again.
                    if (_filter.Contains(Path.GetExtension(openFileDlg.FileName).ToLower()))
                    {
                        loop = false;
                        Paste(openFileDlg.FileNames);
                    }
                    else
                    {
                        // An invalid type shows a warning and the dialog opens again; only Cancel
                        // leaves the loop without a paste.
                        UIComponents.View.CustomControls.Announcer.AnnounceExclamation(@"""" + Path.GetFileName(openFileDlg.FileName) + @""" is not a valid file type.", "Unknown file type");
                        loop = true;
                    }
                }
                else
                {
                    return;
                }
            }
        }

        private void labelControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicks on the labels focus this control and are raised as its own MouseDown.
            Focus();
            base.OnMouseDown(e);
        }

        private void Control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Key previews from child controls are raised as this control's PreviewKeyDown.
            base.OnPreviewKeyDown(e);
        }

        private void FileControl_Resize(object sender, EventArgs e)
        {
            // With the designer sizes (Width 125, clearable, delete width 22), deleteW is 25, the
            // label width is 125-27-25-9 = 64, browse Left is 70 and delete Left is 100. Without
            // the clear button, the label widens to 89 and browse moves to 95.
            int deleteW = m_clearable ? m_deleteButton.Width + 3 : 0;
            _fileLabel.Width = Width - browseButton.Width - deleteW - 9;
            browseButton.Left = Width - browseButton.Width - deleteW - 3;
            if (m_clearable)
            {
                m_deleteButton.Left = Width - deleteW;
            }
        }

        public void Browse()
        {
            // Runs the same path as a click on the browse button.
            browseButton.PerformClick();
        }

        private void FileControl_DragEnter(object sender, DragEventArgs e)
        {
            // Copy is set only when the data holds files and IsPasteAllowed accepts one; otherwise
            // the effect stays as it was and no drop follows.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) && (IsPasteAllowed(e.Data.GetData(DataFormats.FileDrop) as string[])))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void FileControl_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Paste filters the files again, so a drop with no matching file changes nothing.
                Paste(e.Data.GetData(DataFormats.FileDrop) as string[]);
            }
        }

        private void m_deleteButton_Click(object sender, EventArgs e)
        {
            // Clearing through Text disables this button and reports an empty value to the bound
            // properties.
            Text = string.Empty;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Displays the current reference; its Text backs this control's Text and ToString.
        /// </summary>
        private FBLabel _fileLabel;
        /// <summary>
        /// Caption exposed through the Label property.
        /// </summary>
        private Label textLabel;
        private FBImageButton browseButton;
        private FBImageButton m_deleteButton;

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textLabel = new System.Windows.Forms.Label();
            this._fileLabel = new FBLabel();
            this.browseButton = new FBImageButton();
            this.m_deleteButton = new FBImageButton();
            this.SuspendLayout();
            // 
            // textLabel
            // 
            this.textLabel.AutoSize = true;
            this.textLabel.Location = new System.Drawing.Point(3, 3);
            this.textLabel.Margin = new System.Windows.Forms.Padding(0);
            this.textLabel.Name = "textLabel";
            this.textLabel.Size = new System.Drawing.Size(28, 13);
            this.textLabel.TabIndex = 0;
            this.textLabel.Text = "File:";
            this.textLabel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            this.textLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelControl_MouseDown);
            // 
            // _fileLabel
            // 
            this._fileLabel.BackColor = System.Drawing.SystemColors.Window;
            this._fileLabel.Border = true;
            this._fileLabel.BorderColor = Properties.Settings.Default.ControlBorderColor;
            this._fileLabel.BorderSize = 1;
            this._fileLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._fileLabel.ClearCorners = false;
            this._fileLabel.Location = new System.Drawing.Point(3, 19);
            this._fileLabel.Margin = new System.Windows.Forms.Padding(0);
            this._fileLabel.MinimumSize = new System.Drawing.Size(10, 10);
            this._fileLabel.Name = "_fileLabel";
            this._fileLabel.Radius = 8;
            this._fileLabel.RoundedBorder = false;
            this._fileLabel.Size = new System.Drawing.Size(64, 20);
            this._fileLabel.TabIndex = 1;
            this._fileLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._fileLabel.UseMnemonic = false;
            this._fileLabel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            this._fileLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelControl_MouseDown);
            // 
            // browseButton
            // 
            this.browseButton.FlatAppearance.BorderSize = 0;
            this.browseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.browseButton.Image = Properties.Resources.browse_openFile;
            this.browseButton.ImageActive = null;
            this.browseButton.ImageActiveKey = null;
            this.browseButton.ImageDown = null;
            this.browseButton.ImageDownKey = null;
            this.browseButton.ImageInactive = null;
            this.browseButton.ImageInactiveKey = null;
            this.browseButton.ImageOver = null;
            this.browseButton.ImageOverKey = null;
            this.browseButton.Location = new System.Drawing.Point(70, 17);
            this.browseButton.Margin = new System.Windows.Forms.Padding(0);
            this.browseButton.Name = "browseButton";
            this.browseButton.ScaleImageActive = null;
            this.browseButton.ScaleImageDown = null;
            this.browseButton.ScaleImageInactive = null;
            this.browseButton.ScaleImageOver = null;
            this.browseButton.Size = new System.Drawing.Size(27, 22);
            this.browseButton.TabIndex = 2;
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // m_deleteButton
            // 
            this.m_deleteButton.FlatAppearance.BorderSize = 0;
            this.m_deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_deleteButton.Image = Properties.Resources.delete;
            this.m_deleteButton.ImageActive = null;
            this.m_deleteButton.ImageActiveKey = null;
            this.m_deleteButton.ImageDown = null;
            this.m_deleteButton.ImageDownKey = null;
            this.m_deleteButton.ImageInactive = null;
            this.m_deleteButton.ImageInactiveKey = null;
            this.m_deleteButton.ImageOver = null;
            this.m_deleteButton.ImageOverKey = null;
            this.m_deleteButton.Location = new System.Drawing.Point(100, 17);
            this.m_deleteButton.Margin = new System.Windows.Forms.Padding(0);
            this.m_deleteButton.Name = "m_deleteButton";
            this.m_deleteButton.ScaleImageActive = null;
            this.m_deleteButton.ScaleImageDown = null;
            this.m_deleteButton.ScaleImageInactive = null;
            this.m_deleteButton.ScaleImageOver = null;
            this.m_deleteButton.Size = new System.Drawing.Size(22, 22);
            this.m_deleteButton.TabIndex = 3;
            this.m_deleteButton.UseVisualStyleBackColor = true;
            this.m_deleteButton.Click += new System.EventHandler(this.m_deleteButton_Click);
            // 
            // FileControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.m_deleteButton);
            this.Controls.Add(this._fileLabel);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.textLabel);
            this.Name = "FileControl";
            this.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.Size = new System.Drawing.Size(125, 45);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FileControl_DragDrop);
            this.Resize += new System.EventHandler(this.FileControl_Resize);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FileControl_DragEnter);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
