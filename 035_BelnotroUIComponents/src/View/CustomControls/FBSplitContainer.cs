/*
 * A SplitContainer that invalidates both panels on each mouse move while the left button drags, so
 * they repaint during the drag. A flag tracks the drag: it is set on a left mouse down, and
 * cleared on mouse up or on a move made without the left button held. It also holds border,
 * rounded-border, radius and shadow settings, and only Radius repaints when set.
 */
namespace Belnotro.UIComponents.View.CustomControls
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using Belnotro.Properties;

    #region Documentation
    ///#expand <summary><codefile><file path="DeveloperDocumentation/UIComponents/FBSplitContainer.cs.xml" /></codefile></summary>
    #endregion
    public class FBSplitContainer : SplitContainer
    {
        private bool shadow = false;

        #region Constructor
        public FBSplitContainer()
            : base()
        {            
            // The handlers are attached to the control's own events, so they run whenever the base
            // class raises them.
            MouseDown += new MouseEventHandler(splitContainer1_MouseDown);
            MouseUp += new MouseEventHandler(splitContainer1_MouseUp);
            MouseMove += new MouseEventHandler(splitContainer1_MouseMove);
        }
        #endregion

        public bool Shadow
        {
            get
            {
                return this.shadow;
            }
            set
            {
                this.shadow = value;
            }
        }

        #region Variables
        private bool _RoundedBorder;
        private bool _Border;
        private Color _BorderColor = Color.Black;
        private int _BorderSize = 1;
        private float _Radius = 4;
        #endregion

        #region Properties
        public Color BorderColor
        {
            get { return _BorderColor; }
            set
            {
                _BorderColor = value;
            }
        }
        public int BorderSize
        {
            get { return _BorderSize; }
            set
            {
                _BorderSize = value;
            }
        }
        public bool RoundedBorder
        {
            get { return _RoundedBorder; }
            set
            {
                _RoundedBorder = value;
            }
        }
        public bool Border
        {
            get { return _Border; }
            set
            {
                _Border = value;
            }
        }
        public float Radius
        {
            get { return _Radius; }
            set
            {
                _Radius = value;
                // Radius is the only setting here that repaints when changed.
                this.Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// True from a left press until the drag is seen to end.
        /// </summary>
        bool movingsplitter=false;

        void splitContainer1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts tracking. Other buttons leave the flag as it is.
            if (e.Button == MouseButtons.Left)
            {
                movingsplitter = true;
            }
        }

        void splitContainer1_MouseUp(object sender, MouseEventArgs e)
        {
            // A release of any button ends tracking.
            movingsplitter = false;
        }


        void splitContainer1_MouseMove(object sender, MouseEventArgs e)
        {
            if (movingsplitter == true)
            {
                // If the left button is no longer held when a move arrives, tracking stops even
                // though no MouseUp was seen.
                if (e.Button.Equals(MouseButtons.Left))
                {                    
                    // Both panels repaint so their contents follow the moving splitter.
                    Panel1.Invalidate();
                    Panel2.Invalidate();
                }
                else
                {
                    movingsplitter = false;
                }
            }
        }
    }
}
