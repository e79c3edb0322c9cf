/*
 * Extends the date picker so its Value can be null. The nullable value lives in Tag, and a blank
 * custom format hides the date while it is null. Setting Value writes Tag and, for a date, the
 * base picker's date as well; reading it returns Tag and re-applies the matching format.
 */
using System;
using System.Windows.Forms;
using Belnotro.Utils;
using System.ComponentModel;

namespace Belnotro.UIComponents.View.CustomControls
{
    public class FBDateTimePicker : DateTimePicker
    {
        private System.ComponentModel.Container components;

        public FBDateTimePicker()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public override string Text
        {
            get
            {
                DateTime dt = DateTime.Parse("02/1969");
                return String.Format("{0:MM/yyyy}",dt);
            }
        }

        /// <summary>
        /// Hides the base DateTime Value with an object so null and DBNull can be stored; Tag, not
        /// base.Value, holds the value of record.
        /// </summary>
        public new object Value
        {
            get
            {
                if (this.Tag == null)
                    CustomFormat = " ";
                else
                    CustomFormat = FBUIHelper.DATE_FORMAT;

                return this.Tag;
            }
           
            set
            {
                // Both null and DBNull.Value blank the display and clear Tag, while base.Value
                // keeps its previous date.
                if ((value == null) || (value == DBNull.Value))
                {
                    this.CustomFormat = " ";
                    this.Tag = null;
                }
                else
                {
                    this.CustomFormat = FBUIHelper.DATE_FORMAT;
                    // Any other value must be a DateTime, or the cast throws.
                    this.Tag = base.Value = (DateTime)value;
                }
            }
        }
    }
}
