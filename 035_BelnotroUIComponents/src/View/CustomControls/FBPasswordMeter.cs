/*
 * Rates password strength as the user types, using a text box and a label that shows the rating
 * and a coloured bar. On each key release, the box's text is copied and scored by CheckPassword,
 * which adds points for length and character classes. ExecPasswordValidation maps the score to a
 * rating, colour and bar percentage and updates the label. Repainting the label then makes
 * lblRating_Paint draw a 2 px bar across that percentage of the label's width, so _color and
 * _width are shared state between validation and painting.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Belnotro.UIComponents.View.CustomControls
{
    public partial class FBPasswordMeter : UserControl
    {
        #region Declarations
        /// <summary>
        /// Stays null until the first key release; CheckPassword requires it to be set.
        /// </summary>
        private String _password;
        private PasswordRating _rating;
        private Color _color;
        /// <summary>
        /// Bar length as a percentage, from 0 to 100, of the label's width.
        /// </summary>
        private int _width;
        #endregion

        #region FBPasswordMeter

        /// <summary>
        /// Password meter constructor.
        /// </summary>
        public FBPasswordMeter()
        {
            InitializeComponent();
        }
        #endregion

        #region Editable Properties

        /// <summary>
        /// Password text box.
        /// </summary>
        public Control Password
        {
            // Exposed as a plain Control, so callers read the text without the text box's own
            // type.
            get { return this.txtPassword; }
        }

        /// <summary>
        /// Password error provider.
        /// </summary>
        public ErrorProvider Error
        {
            get { return this.errorProvider; }
        }

        /// <summary>
        /// Current password rating.
        /// </summary>
        public PasswordRating Rating
        {
            get { return _rating; }
            // Only ExecPasswordValidation assigns it.
            private set { _rating = value; }
        }
        #endregion

        #region Enumerations

        /// <summary>
        /// Values are ordered from weakest to strongest, matching the ascending score bands in
        /// ExecPasswordValidation.
        /// </summary>
        public enum PasswordRating
        {
            Not_Rated,
            Very_Easily_Compromised,
            Easily_Compromised,
            Somewhat_Secure,
            Secure,
            Very_Secure
        }
        #endregion

        #region Methods

        /// <summary>
        /// Password checker
        /// </summary>
        private int CheckPassword()
        {
            int score = 0;

            // Password length
            // Less than 5 characters
            if (_password.Length < 5)
            {
                // Length gives 3, 6, 12 or 18 points. The class checks below can add 32 more, so
                // the highest score is 50.
                score += 3;
            }
            // 5 to 7 characters
            else if (_password.Length > 4 && _password.Length < 8)
            {
                score += 6;
            }
            // 8 to 15 characters
            else if (_password.Length > 7 && _password.Length < 16)
            {
                score += 12;
            }
            // 16 or more
            else if (_password.Length > 15)
            {
                score += 18;
            }


            // Letters
            if (Regex.IsMatch(_password, @"[a-z]"))
            {
                // For example, "Abc12345" scores 12 for length, +1 lowercase, +5 uppercase, +5
                // digit, +5 three digits, +2 mixed case and +2 letters with digits. That totals
                // 32, which rates as Good.
                score += 1;
            }


            // Uppercase
            if (Regex.IsMatch(_password, @"[A-Z]"))
            {
                score += 5;
            }

            // Numbers
            if (Regex.IsMatch(_password, @"\d+"))
            {
                score += 5;
            }

            // 3 numbers
            if (Regex.IsMatch(_password, @"(.*[0-9].*[0-9].*[0-9])"))
            {
                score += 5;
            }

            // 1 symbol
            if (Regex.IsMatch(_password, @".[!,@,#,$,%,^,&,*,?,_,~]"))
            {
                // The class includes commas, so a comma counts as a symbol. The leading dot
                // requires a character before the symbol, so a symbol that only appears first does
                // not score here.
                score += 5;
            }

            // 2 symbols
            if (Regex.IsMatch(_password, @"(.*[!,@,#,$,%,^,&,*,?,_,~].*[!,@,#,$,%,^,&,*,?,_,~])"))
            {
                score += 5;
            }

            // Mixed case
            if (Regex.IsMatch(_password, @"([a-z].*[A-Z])|([A-Z].*[a-z])"))
            {
                score += 2;
            }

            // Letters and numbers
            if (Regex.IsMatch(_password, @"([a-zA-Z])") && Regex.IsMatch(_password, @"([0-9])"))
            {
                score += 2;
            }

            // Letters or numbers and symbols
            if (Regex.IsMatch(_password, @"([a-zA-Z0-9].*[!,@,#,$,%,^,&,*,?,_,~])|([!,@,#,$,%,^,&,*,?,_,~].*[a-zA-Z0-9])"))
            {
                score += 2;
            }

            // Checks are independent and add up, so one character can earn several bonuses.
            return score;
        }
        #endregion

        #region Get Rating
        /// <summary>
        /// Password rating label.
        /// </summary>
        private String GetRatingText(PasswordRating rating)
        {
            // Padding widens the auto-sized label, and the bar is drawn as a share of that width.
            // The designer's 286 px box gives 106 characters. A box narrower than 180 px gets
            // no padding.
            int padCount = Math.Max(0, txtPassword.Size.Width - 180);
            switch (rating)
            {
                case PasswordRating.Not_Rated:
                    return ("Not Rated").PadRight(padCount);
                case PasswordRating.Very_Easily_Compromised:
                    return ("Weak").PadRight(padCount);
                case PasswordRating.Easily_Compromised:
                    return ("Fair").PadRight(padCount);
                case PasswordRating.Somewhat_Secure:
                    return ("Good").PadRight(padCount);
                case PasswordRating.Secure:
                    return ("Strong").PadRight(padCount);
                case PasswordRating.Very_Secure:
                    return ("Very Strong").PadRight(padCount);
                default:
                    // Reached only for values outside the enum; uses a fixed width of 20 whatever
                    // the box size.
                    return ("Not Rated").PadRight(20);
            }
        }
        #endregion

        #region Validations
        /// <summary>
        /// Password validator and rating.
        /// </summary>
        private void ExecPasswordValidation()
        {
            // The score is computed even for an empty password, but the empty check below
            // overrides it with Not Rated.
            int score = CheckPassword();
            if (this._password.Length <= 0)
            {
                _color = Color.DarkGray;
                _width = 0;
                Rating = PasswordRating.Not_Rated;
                this.lblRating.Text = GetRatingText(Rating);
                this.lblRating.ForeColor = _color;

            } else if (score < 16) {

                _color = Color.Red;
                _width = 10;
                // Bands: below 16 Weak at 10%, 16–24 Fair at 20%, 25–34 Good at 50%, 35–44 Strong
                // at 80%, and 45 or more Very Strong at 100%.
                Rating = PasswordRating.Very_Easily_Compromised;
                this.lblRating.Text = GetRatingText(Rating);
                this.lblRating.ForeColor = _color;
                
            }
            else if (score > 15 && score < 25)
            {
                _color = Color.Red;
                _width = 20;
                Rating = PasswordRating.Easily_Compromised;
                this.lblRating.Text = GetRatingText(Rating);
                this.lblRating.ForeColor = _color;
            }
            else if (score > 24 && score < 35)
            {
				_color = Color.YellowGreen;
                _width = 50;
                Rating = PasswordRating.Somewhat_Secure;
                this.lblRating.Text = GetRatingText(Rating);
                this.lblRating.ForeColor = _color;
            }
            else if (score > 34 && score < 45)
            {
                _color = Color.Green;
                _width = 80;
                Rating = PasswordRating.Secure;
                this.lblRating.Text = GetRatingText(Rating);
                this.lblRating.ForeColor = _color;
            }
            else
            {
                _color = Color.Green;
                _width = 100;
                Rating = PasswordRating.Very_Secure;
                this.lblRating.Text = GetRatingText(Rating);
                this.lblRating.ForeColor = _color;
            }

            // Forces an immediate repaint so the Paint handler draws the bar with the new colour
            // and width.
            lblRating.Refresh();
        }
        #endregion

        #region Rating Label Paint

        private void lblRating_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            using (Pen RatingPen = new Pen(_color))
            {
                int height = lblRating.Height - 3;
                // Multiplying before dividing keeps integer precision. A 300 px label at 50% gives
                // a 150 px bar.
                int width = (lblRating.Width * _width);
                width = width / 100;
                // The bar is 2 px high and placed 3 px above the label's bottom edge.
                Rectangle rec = new Rectangle(new Point(lblRating.Location.X, height), new Size(width, 2));
                g.DrawRectangle(RatingPen, rec);
                using (SolidBrush ratingBrush = new SolidBrush(_color))
                {
                    g.FillRectangle(ratingBrush, rec);
                }
            }
        }
        #endregion

        #region Event - Key Up

        private void txtPassword_KeyUp(object sender, KeyEventArgs e)
        {
            // Runs on key release, so the text already includes the key just typed.
            _password = txtPassword.Text;
            ExecPasswordValidation();
        }

        #endregion
    }
}
