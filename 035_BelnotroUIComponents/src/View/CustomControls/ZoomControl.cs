using System;
using System.Globalization;
using System.Windows.Forms;

namespace Belnotro.UIComponents.View.CustomControls
{
    /// <summary>
    /// Zoom box: a list of zoom levels and "Fit to Window".
    /// ZoomPercentage is a fraction (0.5 is 50%). In fit mode (FitAll) the owner works out the zoom
    /// that fits and hands it back through SetRequestedZoomPercentage, which keeps fit mode.
    /// ZoomPercentageChanged is raised when the zoom or the mode changes.
    /// </summary>
    public class ZoomControl : UserControl
    {
        private const string FitToWindowText = "Fit to Window";
        private static readonly decimal[] sm_zoomLevels = { 0.25M, 0.5M, 0.75M, 1M, 1.5M, 2M };

        private ComboBox _zoomComboBox;
        private decimal _zoomPercentage = 1M;
        private bool _defaultToFit = true;
        private bool _fitAll = true;
        // Set while the box's text is written from code, so its own events are ignored.
        private bool _updating;

        public ZoomControl()
        {
            InitializeComponent();

            _zoomComboBox.Items.Add(FitToWindowText);
            foreach (decimal zoom in sm_zoomLevels)
                _zoomComboBox.Items.Add(FormatZoom(zoom));

            UpdateSelection();
        }

        public event EventHandler ZoomPercentageChanged;

        #region Properties

        public decimal ZoomPercentage
        {
            get { return _zoomPercentage; }
        }

        /// <summary>Whether the zoom follows the window (set by SetFitToWindow or the list).</summary>
        public bool FitAll
        {
            get { return _fitAll; }
        }

        /// <summary>Whether the control starts in fit mode; setting it puts it in that mode.</summary>
        public bool DefaultToFit
        {
            get { return _defaultToFit; }
            set
            {
                _defaultToFit = value;
                _fitAll = value;
                UpdateSelection();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the zoom without leaving fit mode; ZoomPercentageChanged is raised only when the
        /// value changes.
        /// </summary>
        public void SetRequestedZoomPercentage(decimal zoomPercentage)
        {
            bool changed = _zoomPercentage != zoomPercentage;
            _zoomPercentage = zoomPercentage;
            UpdateSelection();
            if (changed)
                OnZoomPercentageChanged(EventArgs.Empty);
        }

        public void SetFitToWindow()
        {
            _fitAll = true;
            UpdateSelection();
            OnZoomPercentageChanged(EventArgs.Empty);
        }

        private void SelectZoom(decimal zoomPercentage)
        {
            _fitAll = false;
            _zoomPercentage = zoomPercentage;
            UpdateSelection();
            OnZoomPercentageChanged(EventArgs.Empty);
        }

        protected virtual void OnZoomPercentageChanged(EventArgs e)
        {
            EventHandler handler = ZoomPercentageChanged;
            if (handler != null)
                handler(this, e);
        }

        private static string FormatZoom(decimal zoomPercentage)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:0}%", zoomPercentage * 100);
        }

        /// <summary>Selects the list entry for the current mode and zoom.</summary>
        private void UpdateSelection()
        {
            _updating = true;
            try
            {
                // A zoom that is not in the list (one worked out in fit mode) selects nothing.
                int level = Array.IndexOf(sm_zoomLevels, _zoomPercentage);
                _zoomComboBox.SelectedIndex = _fitAll ? 0 : (level < 0 ? -1 : level + 1);
            }
            finally
            {
                _updating = false;
            }
        }

        #endregion

        #region Event handlers

        private void _zoomComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (_updating)
                return;

            int index = _zoomComboBox.SelectedIndex;
            if (index == 0)
                SetFitToWindow();
            else if (index > 0)
                SelectZoom(sm_zoomLevels[index - 1]);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._zoomComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // _zoomComboBox
            // 
            this._zoomComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._zoomComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._zoomComboBox.Name = "_zoomComboBox";
            this._zoomComboBox.TabIndex = 0;
            this._zoomComboBox.SelectionChangeCommitted += new System.EventHandler(this._zoomComboBox_SelectionChangeCommitted);
            // 
            // ZoomControl
            // 
            this.Controls.Add(this._zoomComboBox);
            this.Name = "ZoomControl";
            this.Size = new System.Drawing.Size(120, 22);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
