/*
 * Edits the window size for web publishing and draws a small preview of how a fixed 4:3 content
 * area sits inside the chosen window. Load fills both size fields from the section's "_Resolution"
 * and "_Popup" attributes, and Save writes them back. The width and height handlers share the
 * _isSelfUpdating flag, so that setting one field from the other does not bounce back.
 * _resolutionAspectRatio is recomputed only by UpdateResolutionAspectRatio; while the lock box is
 * checked, the handlers use it to derive one dimension from the other.
 */
using System;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Domain.Facade;
using System.Drawing;

namespace Belnotro.Main.View.ProjectView.OptionPanels
{
    public partial class WebOptions : OptionsBase
    {
        /// <summary>
        /// Set while code changes a size field itself, so that field's ValueChanged handler does
        /// nothing.
        /// </summary>
        private bool _isSelfUpdating = false;

        // actual aspect ratio of belnotro - fixed 4:3
        private decimal _defaultResolutionAspectRatio = 4m / 3m;
        // aspect ratio based on updown number fields on dialog
        private decimal _resolutionAspectRatio = 4m / 3m;

        public WebOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resizes the preview panel to the window's ratio and fits the 4:3 image inside it.
        /// Example: 1920x1080 gives a ratio of about 1.78, which is wider than 4:3. The panel
        /// height becomes 94/1.78, rounded to 53, and its top border is (71-53)/2 = 9. The image is
        /// then 68x51 at x = (92-68)/2 = 12.
        /// </summary>
        private void UpdateResolutionAspectRatio()
        {
            _resolutionAspectRatio = (decimal)_resolutionWidth.Value / (decimal)_resolutionHeight.Value;
            if (_resolutionAspectRatio != _defaultResolutionAspectRatio)
            {
                int imageBorderX = 0;
                int imageBorderY = 0;
                int imageContainerWidth = 94;
                int imageContainerHeight = 71;
                if (_resolutionAspectRatio > _defaultResolutionAspectRatio)
                {
                    // user is specifying a window wider than aspect ratio 4:3
                    imageContainerHeight = Convert.ToInt32((decimal)imageContainerWidth / _resolutionAspectRatio);
                    // Caps the panel height at 65 for ratios only slightly wider than 4:3, which
                    // keeps a visible 2-pixel band above it.
                    if (imageContainerHeight >= 65)
                    {
                        imageContainerHeight = 65;
                        imageBorderY = 2;
                    }
                    else
                    {
                        imageBorderY = (71 - imageContainerHeight) / 2;
                    }
                    _resolutionImage.Size = new Size(Convert.ToInt32((decimal)(imageContainerHeight - 2) * _defaultResolutionAspectRatio), imageContainerHeight - 2);
                    _resolutionImage.Location = new Point((imageContainerWidth - 2 - _resolutionImage.Width) / 2, 0);
                }
                else
                {
                    // user is specifying a window taller than 4:3 
                    imageContainerWidth = Convert.ToInt32((decimal)imageContainerHeight * _resolutionAspectRatio);
                    // Example: 1000x1000 gives a panel width of 71*1 = 71 and a side border of 11.
                    // The image is 69 wide and 69/(4/3), rounded to 52, high, placed at y = 8.
                    if (imageContainerWidth >= 88)
                    {
                        imageContainerWidth = 88;
                        imageBorderX = 2;
                    }
                    else
                    {
                        imageBorderX = (94 - imageContainerWidth) / 2;
                    }
                    _resolutionImage.Size = new Size(imageContainerWidth - 2, Convert.ToInt32((decimal)(imageContainerWidth - 2) / _defaultResolutionAspectRatio));
                    _resolutionImage.Location = new Point(0, (imageContainerHeight - 2 - _resolutionImage.Height) / 2);
                }
                _resolutionImagePanel.Location = new Point(imageBorderX, imageBorderY);
                _resolutionImagePanel.Size = new Size(imageContainerWidth, imageContainerHeight);
                _resolutionNoteLabel.Visible = true;
            }
            else
            {
                // aspect ratio is default 4:3
                _resolutionImage.Location = new Point(0, 0);
                _resolutionImage.Size = new Size(92, 69);
                _resolutionImagePanel.Location = new Point(0, 0);
                _resolutionImagePanel.Size = new Size(94, 71);
                _resolutionNoteLabel.Visible = false;
            }
        }

        private void _resolutionWidth_ValueChanged(object sender, EventArgs e)
        {
            // Setting the other field below raises its ValueChanged event. The flag makes that
            // nested call return at once.
            if (!_isSelfUpdating)
            {
                _isSelfUpdating = true;
                // While locked, the stored ratio is not recomputed. The height follows the width
                // and is clamped to the control's range, so clamping can change the ratio.
                if (_lockCheckBox.Checked)
                {
                    // keep aspect ratio
                    _resolutionHeight.Value = Math.Max(_resolutionHeight.Minimum, Math.Min(_resolutionHeight.Maximum, _resolutionWidth.Value / _resolutionAspectRatio));
                }
                else
                {
                    UpdateResolutionAspectRatio();
                }
                _isSelfUpdating = false;
            }
        }

        private void _resolutionHeight_ValueChanged(object sender, EventArgs e)
        {
            if (!_isSelfUpdating)
            {
                _isSelfUpdating = true;
                // This mirrors the width handler: the width follows the height and is clamped to
                // the width field's range.
                if (_lockCheckBox.Checked)
                {
                    // keep aspect ratio
                    _resolutionWidth.Value = Math.Max(_resolutionWidth.Minimum, Math.Min(_resolutionWidth.Maximum, _resolutionHeight.Value * _resolutionAspectRatio));
                }
                else
                {
                    UpdateResolutionAspectRatio();
                }
                _isSelfUpdating = false;
            }
        }

        private void _lockCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box captures the current fields as the ratio to keep. Unchecking it
            // changes nothing.
            if (_lockCheckBox.Checked)
            {
                UpdateResolutionAspectRatio();
            }
        }

        private void _popupCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_popupCheckBox.Checked)
            {
                _lockCheckBox.Enabled = _resolutionWidth.Enabled = _resolutionHeight.Enabled = true;
                UpdateResolutionAspectRatio();
            }
            else
            {
                // Turning the popup off disables the size controls, hides the note and resets the
                // image to full size.
                _lockCheckBox.Enabled = _resolutionWidth.Enabled = _resolutionHeight.Enabled = _resolutionNoteLabel.Visible = false;
                _resolutionImage.Location = new Point(0, 0);
                _resolutionImage.Size = new Size(92, 69);
            }
        }

        #region ISectionControl Members

        public override void Save(string section)
        {
            AttributeObjectLinkFacade aol = GetAttribute(section + "_AspectRatio");

            if(_popupCheckBox.Checked)
            {
                aol = GetAttribute(section + "_Resolution");
                // The resolution is stored as whole numbers in the form "WIDTHxHEIGHT". It is
                // written only when the popup is on, so otherwise the previous value is kept.
                aol.Value = Convert.ToInt32(_resolutionWidth.Value).ToString() + "x" + Convert.ToInt32(_resolutionHeight.Value).ToString();
            }

            aol = GetAttribute(section + "_Popup");
            // The attribute's first allowed value means the popup is on, and the second means it
            // is off.
            aol.Value = (_popupCheckBox.Checked ? aol.Attribute.Values[0] : aol.Attribute.Values[1]);
        }

        public override void Load(string section)
        {
            AttributeObjectLinkFacade aol = GetAttribute(section + "_Resolution");
            Size resolution = PublishSettingsForm.ParseResolution(aol.Value);
            // This suppresses both handlers while the two values are set, so the ratio is computed
            // once from the complete pair.
            _isSelfUpdating = true;
            _resolutionWidth.Value = resolution.Width;
            _resolutionHeight.Value = resolution.Height;
            _isSelfUpdating = false;
            UpdateResolutionAspectRatio();

            aol = GetAttribute(section + "_Popup");
            // This is set after the size fields, so the popup handler sees the loaded values when
            // it enables or disables the controls.
            _popupCheckBox.Checked = aol.Value.Equals(aol.Attribute.Values[0]);
        }

        #endregion
    }
}
