using System.Data;
using System.Windows.Forms;

namespace Belnotro.DesignCenter.View
{
    /// <summary>
    /// The appearance page of the chart editor: it keeps the chart's property text and shows the
    /// series data the chart is drawn from. Chart movies are drawn by the RichChart library; the
    /// stand-in of that library draws none, so GetChart gives null and the editor leaves the
    /// component's chart movie unset.
    /// </summary>
    public class ChartControl : UserControl
    {
        private readonly DataGridView _seriesGrid = new DataGridView();
        private string _properties = string.Empty;

        public ChartControl()
        {
            _seriesGrid.Dock = DockStyle.Fill;
            _seriesGrid.ReadOnly = true;
            _seriesGrid.AllowUserToAddRows = false;
            _seriesGrid.AllowUserToDeleteRows = false;
            _seriesGrid.RowHeadersVisible = false;
            Controls.Add(_seriesGrid);
        }

        /// <summary>
        /// The chart's settings as stored in the component's FPChartProperties property.
        /// </summary>
        public string Properties
        {
            get { return _properties; }
            set { _properties = value ?? string.Empty; }
        }

        /// <summary>
        /// The table the chart shows; null clears the preview.
        /// </summary>
        public DataTable SeriesData
        {
            get { return _seriesGrid.DataSource as DataTable; }
            set { _seriesGrid.DataSource = value; }
        }

        /// <summary>
        /// The chart as an SWF movie, or null when no chart movie could be made.
        /// </summary>
        public byte[] GetChart()
        {
            return null;
        }
    }
}
