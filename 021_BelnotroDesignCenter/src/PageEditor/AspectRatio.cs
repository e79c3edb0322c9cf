namespace Belnotro.DesignCenter.PageEditor
{
    /// <summary>
    /// The stage proportions of the page editor, as whole numbers (4:3, 16:9). Two ratios are
    /// equal when both numbers are.
    /// </summary>
    public struct AspectRatio
    {
        private readonly int _horizontal;
        private readonly int _vertical;

        public AspectRatio(int horizontal, int vertical)
        {
            _horizontal = horizontal;
            _vertical = vertical;
        }

        public int Horizontal { get { return _horizontal; } }

        public int Vertical { get { return _vertical; } }
    }
}
