/*
 * A movie-export options panel built from combo boxes and numeric fields, persisted through string
 * attributes. The constructor fills the resolution, transition-direction and transition-type lists
 * with GenericItem entries, each pairing display text with a Size or enum value. The
 * transition-type handler switches the duration and direction controls on or off for the chosen
 * type. Save writes each control to an attribute named by the section plus a suffix, and Load
 * reads them back. Whether a _Type attribute exists decides if file type, resolution and FPS are
 * stored or filled with fixed defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Belnotro.Domain;
using Belnotro.Domain.Generic;
using Belnotro.Properties;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Domain.Facade;
using static Belnotro.Main.View.ProjectView.StoryRecorder;


namespace Belnotro.Main.View.ProjectView.OptionPanels
{
   public class MovieOptions : OptionsBase
   {
      /// <summary>
      /// Only the file-type list gets a selection here (FLV), because its items come from
      /// InitializeComponent. The three lists filled afterwards start with no selection until Load
      /// or the user picks one.
      /// </summary>
      public MovieOptions()
      {
         InitializeComponent();
         _movieTypeComboBox.SelectedIndex = 0;

         SetMovieResolutions();
         SetTransitionDirections();
         SetTransitionTypes();
      }

      /// <summary>
      /// Hides the group holding file type and resolution, and sets the panel width to the other
      /// two groups side by side: 254 + 212 = 466 with the designer sizes.
      /// </summary>
      public void HideFileType()
      {
         this._resolutionGroupBox.Visible = false;
         this.Width = this._timingGroupBox.Width + this._transitionGroupBox.Width;
      }

      /// <summary>
      /// Item order sets the indexes Load uses for its defaults: 0 is 320x240 and 1 is 480x360.
      /// </summary>
      private void SetMovieResolutions()
      {
         _resolutionComboBox.Items.Clear();

         GenericItem<string, Size> generic = new GenericItem<string, Size>("320x240", new Size(320, 240));
         generic.Equality = Equalities.ByValue;
         _resolutionComboBox.Items.Add(generic);

         generic = new GenericItem<string, Size>("480x360", new Size(480, 360));
         generic.Equality = Equalities.ByValue;
         _resolutionComboBox.Items.Add(generic);

         generic = new GenericItem<string, Size>("640x480", new Size(640, 480));
         generic.Equality = Equalities.ByValue;
         _resolutionComboBox.Items.Add(generic);
      }

      /// <summary>
      /// Fade + Scale and Page Turn get spaced display text, while the other entries show their
      /// enum names. Save and Load use the item's Value, not this text.
      /// </summary>
      private void SetTransitionTypes()
      {
         _transTypeComboBox.Items.Clear();

         GenericItem<string, Transitions> generic = new GenericItem<string, Transitions>(Transitions.None.ToString(), Transitions.None);
         generic.Equality = Equalities.ByValue;
         _transTypeComboBox.Items.Add(generic);
         
         generic = new GenericItem<string, Transitions>(Transitions.Random.ToString(), Transitions.Random);
         generic.Equality = Equalities.ByValue;
         _transTypeComboBox.Items.Add(generic);
         
         generic = new GenericItem<string, Transitions>(Transitions.Fade.ToString(), Transitions.Fade);
         generic.Equality = Equalities.ByValue;
         _transTypeComboBox.Items.Add(generic);

         generic = new GenericItem<string, Transitions>("Fade + Scale", Transitions.FadeScale);
         generic.Equality = Equalities.ByValue;
         _transTypeComboBox.Items.Add(generic);
         
         generic = new GenericItem<string, Transitions>("Page Turn", Transitions.PageTurn);
         generic.Equality = Equalities.ByValue;
         _transTypeComboBox.Items.Add(generic);
      }

      /// <summary>
      /// Save casts SelectedItem from this list to GenericItem&lt;string, TransitionDirection&gt;,
      /// so the list needs a selection before Save runs.
      /// </summary>
      private void SetTransitionDirections()
      {
         _transDirectionComboBox.Items.Clear();

         GenericItem<string, TransitionDirection> generic;
         
         generic = new GenericItem<string, TransitionDirection>(TransitionDirection.Random.ToString(), TransitionDirection.Random);
         generic.Equality = Equalities.ByValue;
         _transDirectionComboBox.Items.Add(generic);

         generic = new GenericItem<string, TransitionDirection>(TransitionDirection.Up.ToString(), TransitionDirection.Up);
         generic.Equality = Equalities.ByValue;
         _transDirectionComboBox.Items.Add(generic);

         generic = new GenericItem<string, TransitionDirection>(TransitionDirection.Down.ToString(), TransitionDirection.Down);
         generic.Equality = Equalities.ByValue;
         _transDirectionComboBox.Items.Add(generic);

         generic = new GenericItem<string, TransitionDirection>(TransitionDirection.Left.ToString(), TransitionDirection.Left);
         generic.Equality = Equalities.ByValue;
         _transDirectionComboBox.Items.Add(generic);

         generic = new GenericItem<string, TransitionDirection>(TransitionDirection.Right.ToString(), TransitionDirection.Right);
         generic.Equality = Equalities.ByValue;
         _transDirectionComboBox.Items.Add(generic);
      }

      /// <summary>
      /// Runs on every type change, including when Load assigns SelectedItem. None disables
      /// duration and direction. Random, Fade and Fade + Scale enable duration and lock direction.
      /// Page Turn enables both.
      /// </summary>
      private void _transTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (_transTypeComboBox.SelectedItem != null)
         {
            Transitions value = ((GenericItem<string, Transitions>)_transTypeComboBox.SelectedItem).Value;
            switch (value)
            {
               case Transitions.None:
                  // The chained assignment sets Enabled to false on both controls.
                  _transDurationNumericUpDown.Enabled = _transDirectionComboBox.Enabled = false;
                  break;

               case Transitions.Random:
                  _transDurationNumericUpDown.Enabled = true;
                  // Random transition order in the direction list puts index 0 at Random, the first
                  // of Random, Up, Down, Left, Right; reordering SetTransitionDirections changes
                  // which direction is forced here.
                  _transDirectionComboBox.SelectedIndex = 0;
                  _transDirectionComboBox.Enabled = false;
                  break;

               case Transitions.Fade:
               case Transitions.FadeScale:
                  _transDurationNumericUpDown.Enabled = true;
                  _transDirectionComboBox.Enabled = false;
                  break;

               case Transitions.PageTurn:

                  _transDurationNumericUpDown.Enabled = _transDirectionComboBox.Enabled = true;
                  // The Right default applies only when no direction is selected, so a direction
                  // that was loaded or chosen earlier stays.
                  if (_transDirectionComboBox.SelectedIndex < 0)
                     _transDirectionComboBox.SelectedItem = TransitionDirection.Right;
                  break;
            }
         }
      }

      /// <summary>
      /// Designer layout that also sets the value ranges: transition duration 1 to 30 (start 1),
      /// FPS 5 to 25 (start 25), and page time from the default minimum of 0 up to 60 (start 5). It
      /// also attaches the transition-type handler.
      /// </summary>
      private void InitializeComponent()
      {
         this._transitionGroupBox = new System.Windows.Forms.GroupBox();
         this._transDirectionComboBox = new Belnotro.UIComponents.View.CustomControls.FBComboBox();
         this.label14 = new System.Windows.Forms.Label();
         this._transDurationNumericUpDown = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
         this._transTypeComboBox = new Belnotro.UIComponents.View.CustomControls.FBComboBox();
         this.label11 = new System.Windows.Forms.Label();
         this.label12 = new System.Windows.Forms.Label();
         this._timingGroupBox = new System.Windows.Forms.GroupBox();
         this.label10 = new System.Windows.Forms.Label();
         this._fpsNumericUpDown = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
         this._pageTimeNumericUpDown = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
         this.label9 = new System.Windows.Forms.Label();
         this._resolutionGroupBox = new System.Windows.Forms.GroupBox();
         this._resolutionComboBox = new Belnotro.UIComponents.View.CustomControls.FBComboBox();
         this._resolutionLabel = new System.Windows.Forms.Label();
         this._movieTypeComboBox = new Belnotro.UIComponents.View.CustomControls.FBComboBox();
         this._movieTypeLabel = new System.Windows.Forms.Label();
         this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
         this._transitionGroupBox.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this._transDurationNumericUpDown)).BeginInit();
         this._timingGroupBox.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this._fpsNumericUpDown)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._pageTimeNumericUpDown)).BeginInit();
         this._resolutionGroupBox.SuspendLayout();
         this.flowLayoutPanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // _transitionGroupBox
         // 
         this._transitionGroupBox.Controls.Add(this._transDirectionComboBox);
         this._transitionGroupBox.Controls.Add(this.label14);
         this._transitionGroupBox.Controls.Add(this._transDurationNumericUpDown);
         this._transitionGroupBox.Controls.Add(this._transTypeComboBox);
         this._transitionGroupBox.Controls.Add(this.label11);
         this._transitionGroupBox.Controls.Add(this.label12);
         this._transitionGroupBox.Location = new System.Drawing.Point(3, 105);
         this._transitionGroupBox.Name = "_transitionGroupBox";
         this._transitionGroupBox.Size = new System.Drawing.Size(212, 96);
         this._transitionGroupBox.TabIndex = 70;
         this._transitionGroupBox.TabStop = false;
         this._transitionGroupBox.Text = "Transitions between Pages";
         // 
         // _transDirectionComboBox
         // 
         this._transDirectionComboBox.Border = true;
         this._transDirectionComboBox.BorderColor = Settings.Default.ControlBorderColor;
         this._transDirectionComboBox.BorderSize = 1;
         this._transDirectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this._transDirectionComboBox.FormattingEnabled = true;
         this._transDirectionComboBox.Location = new System.Drawing.Point(77, 70);
         this._transDirectionComboBox.Name = "_transDirectionComboBox";
         this._transDirectionComboBox.Size = new System.Drawing.Size(126, 21);
         this._transDirectionComboBox.TabIndex = 9;
         // 
         // label14
         // 
         this.label14.AutoSize = true;
         this.label14.Location = new System.Drawing.Point(6, 74);
         this.label14.Name = "label14";
         this.label14.Size = new System.Drawing.Size(52, 13);
         this.label14.TabIndex = 8;
         this.label14.Text = "Direction:";
         // 
         // _transDurationNumericUpDown
         // 
         this._transDurationNumericUpDown.Border = false;
         this._transDurationNumericUpDown.BorderColor = System.Drawing.Color.Black;
         this._transDurationNumericUpDown.BorderSize = 1;
         this._transDurationNumericUpDown.Location = new System.Drawing.Point(153, 44);
         this._transDurationNumericUpDown.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
         this._transDurationNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
         this._transDurationNumericUpDown.Name = "_transDurationNumericUpDown";
         this._transDurationNumericUpDown.Size = new System.Drawing.Size(50, 20);
         this._transDurationNumericUpDown.TabIndex = 7;
         this._transDurationNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
         this._transDurationNumericUpDown.Wrap = false;
         // 
         // _transTypeComboBox
         // 
         this._transTypeComboBox.Border = true;
         this._transTypeComboBox.BorderColor = Settings.Default.ControlBorderColor;
         this._transTypeComboBox.BorderSize = 1;
         this._transTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this._transTypeComboBox.FormattingEnabled = true;
         this._transTypeComboBox.Location = new System.Drawing.Point(77, 18);
         this._transTypeComboBox.Name = "_transTypeComboBox";
         this._transTypeComboBox.Size = new System.Drawing.Size(126, 21);
         this._transTypeComboBox.TabIndex = 6;
         this._transTypeComboBox.SelectedIndexChanged += new System.EventHandler(this._transTypeComboBox_SelectedIndexChanged);
         // 
         // label11
         // 
         this.label11.AutoSize = true;
         this.label11.Location = new System.Drawing.Point(7, 46);
         this.label11.Name = "label11";
         this.label11.Size = new System.Drawing.Size(50, 13);
         this.label11.TabIndex = 5;
         this.label11.Text = "Duration:";
         // 
         // label12
         // 
         this.label12.AutoSize = true;
         this.label12.Location = new System.Drawing.Point(6, 21);
         this.label12.Name = "label12";
         this.label12.Size = new System.Drawing.Size(34, 13);
         this.label12.TabIndex = 4;
         this.label12.Text = "Type:";
         // 
         // _timingGroupBox
         // 
         this._timingGroupBox.Controls.Add(this.label10);
         this._timingGroupBox.Controls.Add(this._fpsNumericUpDown);
         this._timingGroupBox.Controls.Add(this._pageTimeNumericUpDown);
         this._timingGroupBox.Controls.Add(this.label9);
         this._timingGroupBox.Location = new System.Drawing.Point(221, 3);
         this._timingGroupBox.Name = "_timingGroupBox";
         this._timingGroupBox.Size = new System.Drawing.Size(254, 96);
         this._timingGroupBox.TabIndex = 69;
         this._timingGroupBox.TabStop = false;
         this._timingGroupBox.Text = "Timing within Pages";
         // 
         // label10
         // 
         this.label10.AutoSize = true;
         this.label10.Location = new System.Drawing.Point(8, 46);
         this.label10.Name = "label10";
         this.label10.Size = new System.Drawing.Size(100, 13);
         this.label10.TabIndex = 3;
         this.label10.Text = "Frames per second:";
         // 
         // _fpsNumericUpDown
         // 
         this._fpsNumericUpDown.Border = false;
         this._fpsNumericUpDown.BorderColor = System.Drawing.Color.Black;
         this._fpsNumericUpDown.BorderSize = 1;
         this._fpsNumericUpDown.Location = new System.Drawing.Point(193, 44);
         this._fpsNumericUpDown.Maximum = new decimal(new int[] {
            25,
            0,
            0,
            0});
         this._fpsNumericUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
         this._fpsNumericUpDown.Name = "_fpsNumericUpDown";
         this._fpsNumericUpDown.Size = new System.Drawing.Size(50, 20);
         this._fpsNumericUpDown.TabIndex = 2;
         this._fpsNumericUpDown.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
         this._fpsNumericUpDown.Wrap = false;
         // 
         // _pageTimeNumericUpDown
         // 
         this._pageTimeNumericUpDown.Border = false;
         this._pageTimeNumericUpDown.BorderColor = System.Drawing.Color.Black;
         this._pageTimeNumericUpDown.BorderSize = 1;
         this._pageTimeNumericUpDown.Location = new System.Drawing.Point(193, 18);
         this._pageTimeNumericUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
         this._pageTimeNumericUpDown.Name = "_pageTimeNumericUpDown";
         this._pageTimeNumericUpDown.Size = new System.Drawing.Size(50, 20);
         this._pageTimeNumericUpDown.TabIndex = 1;
         this._pageTimeNumericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
         this._pageTimeNumericUpDown.Wrap = false;
         // 
         // label9
         // 
         this.label9.AutoSize = true;
         this.label9.Location = new System.Drawing.Point(8, 20);
         this.label9.Name = "label9";
         this.label9.Size = new System.Drawing.Size(166, 13);
         this.label9.TabIndex = 0;
         this.label9.Text = "Extra time after last page element:";
         // 
         // _resolutionGroupBox
         // 
         this._resolutionGroupBox.Controls.Add(this._resolutionComboBox);
         this._resolutionGroupBox.Controls.Add(this._resolutionLabel);
         this._resolutionGroupBox.Controls.Add(this._movieTypeComboBox);
         this._resolutionGroupBox.Controls.Add(this._movieTypeLabel);
         this._resolutionGroupBox.Location = new System.Drawing.Point(3, 3);
         this._resolutionGroupBox.Name = "_resolutionGroupBox";
         this._resolutionGroupBox.Size = new System.Drawing.Size(212, 96);
         this._resolutionGroupBox.TabIndex = 71;
         this._resolutionGroupBox.TabStop = false;
         this._resolutionGroupBox.Text = "File Type";
         // 
         // _resolutionComboBox
         // 
         this._resolutionComboBox.Border = true;
         this._resolutionComboBox.BorderColor = Settings.Default.ControlBorderColor;
         this._resolutionComboBox.BorderSize = 1;
         this._resolutionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this._resolutionComboBox.FormattingEnabled = true;
         this._resolutionComboBox.Location = new System.Drawing.Point(63, 55);
         this._resolutionComboBox.Name = "_resolutionComboBox";
         this._resolutionComboBox.Size = new System.Drawing.Size(126, 21);
         this._resolutionComboBox.TabIndex = 109;
         // 
         // _resolutionLabel
         // 
         this._resolutionLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this._resolutionLabel.Location = new System.Drawing.Point(3, 58);
         this._resolutionLabel.Name = "_resolutionLabel";
         this._resolutionLabel.Size = new System.Drawing.Size(60, 18);
         this._resolutionLabel.TabIndex = 108;
         this._resolutionLabel.Text = "Resolution:";
         this._resolutionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // _movieTypeComboBox
         // 
         this._movieTypeComboBox.Border = true;
         this._movieTypeComboBox.BorderColor = Settings.Default.ControlBorderColor;
         this._movieTypeComboBox.BorderSize = 1;
         this._movieTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this._movieTypeComboBox.FormattingEnabled = true;
         this._movieTypeComboBox.Items.AddRange(new object[] {
            "FLV",
            "MP4",
            "MPG"});
         this._movieTypeComboBox.Location = new System.Drawing.Point(64, 21);
         this._movieTypeComboBox.Name = "_movieTypeComboBox";
         this._movieTypeComboBox.Size = new System.Drawing.Size(126, 21);
         this._movieTypeComboBox.TabIndex = 107;
         // 
         // _movieTypeLabel
         // 
         this._movieTypeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this._movieTypeLabel.Location = new System.Drawing.Point(4, 27);
         this._movieTypeLabel.Name = "_movieTypeLabel";
         this._movieTypeLabel.Size = new System.Drawing.Size(54, 13);
         this._movieTypeLabel.TabIndex = 106;
         this._movieTypeLabel.Text = "File Type:";
         this._movieTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // flowLayoutPanel1
         // 
         this.flowLayoutPanel1.AutoSize = true;
         this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.flowLayoutPanel1.Controls.Add(this._resolutionGroupBox);
         this.flowLayoutPanel1.Controls.Add(this._timingGroupBox);
         this.flowLayoutPanel1.Controls.Add(this._transitionGroupBox);
         this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
         this.flowLayoutPanel1.Name = "flowLayoutPanel1";
         this.flowLayoutPanel1.Size = new System.Drawing.Size(480, 207);
         this.flowLayoutPanel1.TabIndex = 72;
         // 
         // MovieOptions
         // 
         this.Controls.Add(this.flowLayoutPanel1);
         this.Name = "MovieOptions";
         this.Size = new System.Drawing.Size(480, 207);
         this._transitionGroupBox.ResumeLayout(false);
         this._transitionGroupBox.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this._transDurationNumericUpDown)).EndInit();
         this._timingGroupBox.ResumeLayout(false);
         this._timingGroupBox.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this._fpsNumericUpDown)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._pageTimeNumericUpDown)).EndInit();
         this._resolutionGroupBox.ResumeLayout(false);
         this.flowLayoutPanel1.ResumeLayout(false);
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #region Variables

      private GroupBox _transitionGroupBox;
      private FBComboBox _transDirectionComboBox;
      private Label label14;
      private FBNumericUpDown _transDurationNumericUpDown;
      private FBComboBox _transTypeComboBox;
      private Label label11;
      private Label label12;
      private GroupBox _timingGroupBox;
      private Label label10;
      private FBNumericUpDown _fpsNumericUpDown;
      private FBNumericUpDown _pageTimeNumericUpDown;
      private GroupBox _resolutionGroupBox;
      private FBComboBox _resolutionComboBox;
      private Label _resolutionLabel;
      private FBComboBox _movieTypeComboBox;
      private Label _movieTypeLabel;
      private FlowLayoutPanel flowLayoutPanel1;
      private Label label9;
      #endregion
      #region OptionsBase Members

      /// <summary>
      /// Transition values are stored by enum name and numeric values as decimal text, so Load can
      /// read them back with Enum.Parse and decimal.Parse.
      /// </summary>
      public override void Save(string section)
      {
         // The _Type lookup controls only the first three writes. If it is null, file type,
         // resolution and FPS are not stored.
         AttributeObjectLinkFacade attribute = GetAttribute(section + "_Type");
         // YouTube does not have these attributes
         if (attribute != null)
         {
            attribute.Value = _movieTypeComboBox.SelectedItem.ToString();

            attribute = GetAttribute(section + "_Resolution");
            attribute.Value = _resolutionComboBox.SelectedItem.ToString();            

            attribute = GetAttribute(section + "_FPS");
            attribute.Value = _fpsNumericUpDown.Value.ToString();
         }

         // These four attributes are written for every section.
         attribute = GetAttribute(section + "_PageTime");
         attribute.Value = _pageTimeNumericUpDown.Value.ToString();

         attribute = GetAttribute(section + "_TransitionType");
         attribute.Value = ((GenericItem<string, Transitions>)_transTypeComboBox.SelectedItem).Value.ToString();

         attribute = GetAttribute(section + "_TransitionDuration");
         attribute.Value = _transDurationNumericUpDown.Value.ToString();

         attribute = GetAttribute(section + "_TransitionDirection");
         attribute.Value = ((GenericItem<string, TransitionDirection>)_transDirectionComboBox.SelectedItem).Value.ToString();
      }

      /// <summary>
      /// Order matters. The transition type is set first, which fires the handler. The direction is
      /// set afterwards, so a saved direction replaces the Random or Right value the handler may
      /// have forced.
      /// </summary>
      public override void Load(string section)
      {
         AttributeObjectLinkFacade attribute = GetAttribute(section + "_PageTime");
         // decimal.Parse throws on non-numeric text. Assigning a value outside the control's
         // range, for example 75 against a maximum of 60, throws ArgumentOutOfRangeException.
         _pageTimeNumericUpDown.Value = decimal.Parse(attribute.Value);

         attribute = GetAttribute(section + "_TransitionType");
         // The selection is assigned a bare enum value, not a GenericItem. The list items have
         // ByValue equality set.
         _transTypeComboBox.SelectedItem = Enum.Parse(typeof(Transitions), attribute.Value);

         attribute = GetAttribute(section + "_TransitionDuration");
         _transDurationNumericUpDown.Value = decimal.Parse(attribute.Value);

         attribute = GetAttribute(section + "_TransitionDirection");
         _transDirectionComboBox.SelectedItem = Enum.Parse(typeof(TransitionDirection), attribute.Value);


         // Both branches below leave these three controls enabled.
         _movieTypeComboBox.Enabled = _resolutionComboBox.Enabled = _fpsNumericUpDown.Enabled = true;

         attribute = GetAttribute(section + "_Type");
         if (attribute != null)
         {
            // Local and Web
            _movieTypeComboBox.SelectedItem = attribute.Value;

            attribute = GetAttribute(section + "_Resolution");
            // The stored resolution text goes through PublishSettingsForm.ParseResolution, and the
            // result is assigned as the selection.
            _resolutionComboBox.SelectedItem = PublishSettingsForm.ParseResolution(attribute.Value);

            attribute = GetAttribute(section + "_FPS");
            _fpsNumericUpDown.Value = decimal.Parse(attribute.Value);
         }
         else // YouTube
         {
            // Defaults used when the section has no _Type attribute.
            _movieTypeComboBox.SelectedIndex = 0;  // FLV
            if(section == "YouTube")
            {
               // Index 1 in the resolution list fills only the section named exactly YouTube.
               // Every other section gets index 0.
               _resolutionComboBox.SelectedIndex = 1; // 480x360
            }
            else
            {
               _resolutionComboBox.SelectedIndex = 0; // 320x240
            }
            // 25 fps matches both the designer's start value and its maximum.
            _fpsNumericUpDown.Value = new decimal(25);
         }
      }
      #endregion
   }
}
