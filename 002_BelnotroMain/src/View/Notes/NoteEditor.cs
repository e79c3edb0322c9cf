/*
 * Manages a single notes window that edits the production notes of the node currently being
 * edited. That one instance lives in a static field and is never actually closed: closing it saves
 * the text and hides it, so ShowForm can bring the same window back. Static handlers on the edit
 * manager save the text into the outgoing node while the editing item is changing, and reload it
 * from the new node once the change is done. Saving and loading are both skipped while the window
 * is hidden, and showing it again triggers a fresh load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Belnotro.Domain.Interfaces;
using Belnotro.Main.View.NodeEdgeSetView.Builder;
using Belnotro.UIComponents.View.CustomControls;
using System.Drawing.Design;

namespace Belnotro.Main.View.Notes
{
    /// <summary>
    /// Window for editing the production notes of the node being edited.
    /// </summary>
    [System.ComponentModel.DesignerCategory( "" )]
    public class NoteEditor: FBForm
    {
        /// <summary>
        /// Static field initializers run before the static constructor body, so this instance
        /// already exists when the handlers below are attached.
        /// </summary>
        private static NoteEditor _editor = new NoteEditor();

        static NoteEditor()
        {
            EditManagerBase.Current.EditingItemChanging += new System.ComponentModel.CancelEventHandler( EditManager_EditingItemChanging );
            EditManagerBase.Current.EditingItemChanged += new EventHandler( EditManager_EditingItemChanged );
        }

        /// <summary>
        /// A minimized window is restored first. A visible window is activated, and a hidden one is
        /// shown with parentControl as its owner. In every case focus then moves to the text box.
        /// </summary>
        public static void ShowForm( Control parentControl )
        {
            if ( _editor.WindowState == FormWindowState.Minimized )
            {
                _editor.WindowState = FormWindowState.Normal;
            }

            if ( _editor.Visible )
            {
                _editor.Activate();
            }
            else
            {
                _editor.Show( parentControl );
            }

            RichTextBox.Focus();
        }

        public static void CloseForm()
        {
            _editor.Close();
        }

        public static RichTextBox RichTextBox
        {
            get { return _editor.notesControl.RichTextBox; }
        }


        /// <summary>
        /// The form is not yet visible while the constructor runs, so InitializeText returns at
        /// once; the real load happens in OnVisibleChanged.
        /// </summary>
        private NoteEditor()
        {
            InitializeComponent();
            InitializeText();
        }

        private void InitializeText()
        {
            if ( !Visible )
            {
                return;
            }

            // With no node, the editor is cleared and disabled. A node that is not an IMeasure
            // gets the same treatment below, because only IMeasure exposes ProductionNotes here.
            if ( EditManagerBase.Current.EditingNode == null )
            {
                notesControl.ClearText();
                notesControl.Enabled = false;
            }
            else
            {
                IMeasure node = EditManagerBase.Current.EditingNode as IMeasure;

                if ( node != null )
                {
                    // Empty notes clear the control instead of assigning an empty string to
                    // RichText.
                    if ( node.ProductionNotes != String.Empty )
                    {
                        notesControl.RichText = node.ProductionNotes;
                    }
                    else
                    {
                        notesControl.ClearText();
                    }

                    notesControl.Enabled = true;
                }
                else
                {
                    notesControl.ClearText();
                    notesControl.Enabled = false;
                }
            }
        }

        /// <summary>
        /// This method is static because the edit manager handlers are static. While the window is
        /// hidden it writes nothing, which is why OnClosing saves before it hides.
        /// </summary>
        private static void Save()
        {
            if ( EditManagerBase.Current.EditingNode == null || !_editor.Visible )
            {
                return;
            }

            IMeasure node = EditManagerBase.Current.EditingNode as IMeasure;

            if ( node != null )
            {
                node.ProductionNotes = _editor.notesControl.RichText;
            }
        }

        #region Event Handlers

        /// <summary>
        /// Runs before the edit manager switches items, so the text is written into the node that
        /// is still being edited. It never sets e.Cancel.
        /// </summary>
        private static void EditManager_EditingItemChanging( object sender, CancelEventArgs e )
        {
            Save();
        }

        /// <summary>
        /// Loads the newly edited node's notes, or clears and disables the editor; this does
        /// nothing while the window is hidden.
        /// </summary>
        private static void EditManager_EditingItemChanged( object sender, EventArgs e )
        {
            _editor.InitializeText();
        }

        /// <summary>
        /// Close passes through OnClosing, so the window is saved and hidden rather than disposed.
        /// This button is also the AcceptButton and CancelButton, so Enter and Escape take the same
        /// path.
        /// </summary>
        private void buttonClose_Click( object sender, EventArgs e )
        {
            Close();
        }

        /// <summary>
        /// Visible is already true when this is called on show, so InitializeText does not return
        /// early.
        /// </summary>
        protected override void OnVisibleChanged( EventArgs e )
        {
            if ( Visible )
            {
                InitializeText();
            }

            base.OnVisibleChanged( e );
        }

        /// <summary>
        /// Cancelling the close keeps the single instance alive for ShowForm. Save must run before
        /// Hide, because Save writes nothing once the window is hidden.
        /// </summary>
        protected override void OnClosing( CancelEventArgs e )
        {
            Save();
            Hide();
            e.Cancel = true;
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonClose = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.notesControl = new Belnotro.Main.View.NodeEdgeSetView.Builder.NotesControl();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add( this.buttonClose );
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point( 0, 396 );
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding( 0 );
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding( 8, 4, 0, 0 );
            this.flowLayoutPanel1.Size = new System.Drawing.Size( 398, 35 );
            this.flowLayoutPanel1.TabIndex = 11;
            // 
            // buttonClose
            // 
            this.buttonClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Disabled = null;
            this.buttonClose.Down = null;
            this.buttonClose.Font = new System.Drawing.Font( "Segoe UI", 8.25F );
            this.buttonClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonClose.Location = new System.Drawing.Point( 325, 7 );
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Off = null;
            this.buttonClose.Over = null;
            this.buttonClose.Size = new System.Drawing.Size( 62, 23 );
            this.buttonClose.TabIndex = 9;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler( this.buttonClose_Click );
            // 
            // panel1
            // 
            this.panel1.Controls.Add( this.notesControl );
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point( 0, 0 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size( 398, 396 );
            this.panel1.TabIndex = 12;
            // 
            // notesControl
            // 
            this.notesControl.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 237 ) ) ) ), ( (int)( ( (byte)( 234 ) ) ) ), ( (int)( ( (byte)( 225 ) ) ) ) );
            this.notesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notesControl.Font = new System.Drawing.Font( "Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.notesControl.Location = new System.Drawing.Point( 0, 0 );
            this.notesControl.Name = "notesControl";
            this.notesControl.RichText = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Segoe UI;}}\r\n\\viewkind4\\uc1\\pard\\f0\\fs17\\par\r\n}\r\n";
            this.notesControl.Size = new System.Drawing.Size( 398, 396 );
            this.notesControl.TabIndex = 0;
            // 
            // NoteEditor
            // 
            this.AcceptButton = this.buttonClose;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size( 398, 431 );
            this.Controls.Add( this.panel1 );
            this.Controls.Add( this.flowLayoutPanel1 );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "NoteEditor";
            this.Text = "Notes";
            this.flowLayoutPanel1.ResumeLayout( false );
            this.panel1.ResumeLayout( false );
            this.ResumeLayout( false );
        }

        private NotesControl notesControl;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private FBButton buttonClose;
        private System.Windows.Forms.Panel panel1;

        #endregion
    }
}
