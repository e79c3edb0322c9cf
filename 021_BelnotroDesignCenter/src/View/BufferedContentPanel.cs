/*
 * Stacks ContentControls in a single column inside a panel. Each control is as wide as the panel
 * less a margin on both sides, ordered by DesignControl.Manager.Comparison, and separated by that
 * margin. Add, AddRange and ReplaceRange hook each control's Resize so that a child changing size
 * pushes the controls below it; Remove unhooks them. The panel's own Height tracks the bottom of
 * the stack. The _isSelfUpdating and _suspended flags keep the Resize handler from restacking
 * while the panel is moving controls itself or while a batch of changes is suspended.
 */
using System; 
using System.Collections.Generic; 
using System.ComponentModel; 
using System.Windows.Forms;

namespace Belnotro.DesignCenter.View
{
    internal class BufferedContentPanel : Panel
    {
        /// <summary>
        /// Kept in display order; placement, TabIndex and height all come from this list, not from
        /// the Controls collection.
        /// </summary>
        private List<ContentControl> _controls = new List<ContentControl>();
        /// <summary>
        /// Gap in pixels left of every control, above the first, between neighbours and below the
        /// last; it is also taken twice off the panel width.
        /// </summary>
        private int _margin = 2;

        internal BufferedContentPanel()
        {
            InitializeComponent();
        }

        internal System.Collections.ObjectModel.ReadOnlyCollection<ContentControl> ContentControls { get { return _controls.AsReadOnly(); } }

        /// <summary>
        /// Between these calls, Resize events from children are ignored and the other methods resume
        /// without performing layout; resuming relays out the whole list once.
        /// </summary>
        internal void SuspendControlsLayout() { _suspended = true; SuspendLayout(); } 
        /// <summary>
        /// Clearing the flag first lets LayoutContent and the final ResumeLayout(true) do one full
        /// layout covering everything changed while suspended.
        /// </summary>
        internal void ResumeControlsLayout() { _suspended = false; LayoutContent(); ResumeLayout(true); }

        internal void AddRange(ContentControl[] controls)
        {
            SuspendLayout();
            foreach (Control control in controls)
            {
                // Width comes from the cached _width that OnResize keeps in step with the panel,
                // so new controls match the existing ones.
                control.Width = _width - (_margin * 2);
                control.Resize += Control_Resize;
            }
            _controls.AddRange(controls);
            Controls.AddRange(controls);
            Sort();
            ResumeLayout(!_suspended);
        }

        internal void Add(ContentControl control)
        {
            SuspendLayout();
            control.Width = _width - (_margin * 2);
            control.Resize += Control_Resize;
            _controls.Add(control);
            Controls.Add(control);
            Sort();
            ResumeLayout(!_suspended);
        }

        internal void ReplaceRange(ContentControl[] controls)
        {
            SuspendLayout();
            // Old controls are unhooked first so they can no longer move the new stack.
            foreach (Control control in _controls)
            {
                control.Resize -= Control_Resize;
            }
            _controls.Clear();
            Controls.Clear();
            _controls.AddRange(controls);
            foreach (Control control in _controls)
            {
                control.Width = _width - (_margin * 2);
                control.Resize += Control_Resize;
            }
            _controls.Sort(DesignControl.Manager.Comparison);

            // Positions are assigned before the controls join the Controls collection, so they are
            // added already in place.
            LayoutContent();
            Controls.AddRange(controls);
            ResumeLayout(!_suspended);
        }

        internal void Remove(List<ContentControl> controls)
        {
            // While the flag is set, Control_Resize ignores any Resize the removals raise; the
            // gaps are closed by the full LayoutContent below.
            _isSelfUpdating = true;
            SuspendLayout();
            foreach (ContentControl control in controls)
            {
                control.Resize -= Control_Resize;
                _controls.Remove(control);
                Controls.Remove(control);
            }
            LayoutContent();
            ResumeLayout(!_suspended);
            _isSelfUpdating = false;
        }

        private void Control_Resize(object sender, EventArgs e)
        {
            // Skipped while the panel is placing controls itself or a batch is suspended;
            // ResumeControlsLayout then lays out everything at once.
            if (!_isSelfUpdating && !_suspended)
            {
                _isSelfUpdating = true;
                ContentControl control = sender as ContentControl;
                // Only controls after the resized one move: with margin 2, if the resized control
                // now ends at 50, the next gets Top 52 and the one after 52 plus that height plus
                // 2.
                int beginIndex = _controls.IndexOf(control) + 1;
                int top = control.Bottom + _margin;
                for (int i = beginIndex; i < _controls.Count; i++)
                {
                    _controls[i].Top = top;
                    top += _controls[i].Height + _margin;
                }
                UpdateHeight();
                _isSelfUpdating = false;
            }
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            // Only a width change matters; each child whose size then changes raises Resize, which
            // restacks the controls below it.
            if (_width != Width)
            {
                _width = Width;
                foreach (Control control in _controls)
                {
                    control.Width = _width - (_margin * 2);
                }
            }
        }

        internal void Sort()
        {
            // Sorting comes before layout so TabIndex and positions follow the comparison order.
            _controls.Sort(DesignControl.Manager.Comparison);
            SuspendLayout();
            LayoutContent();
            ResumeLayout(!_suspended);
            foreach (ContentControl control in _controls)
            {
                // Selected controls are scrolled into view through the parent, so the parent must
                // be a ScrollableControl whenever a control is selected.
                if (control.Selected)
                {
                    (Parent as ScrollableControl).ScrollControlIntoView(control);
                }
            }
        }

        internal void LayoutContent()
        {
            _isSelfUpdating = true;
            // Example with margin 2 and heights 30 and 40: tops become 2 and 34, and UpdateHeight
            // sets the panel Height to 76.
            int top = _margin;
            for (int i = 0; i < _controls.Count; i++)
            {
                // TabIndex follows list order, so keyboard order matches the visual stack.
                _controls[i].TabIndex = i;
                _controls[i].Location = new System.Drawing.Point(_margin, top); 
                top += _controls[i].Height + _margin;
            }
            UpdateHeight();
            _isSelfUpdating = false;
        }

        internal void Clear()
        {
            SuspendLayout();
            _controls.Clear();
            Controls.Clear();
            // Zero is the same height UpdateHeight gives an empty list.
            Height = 0;
            ResumeLayout(!_suspended);
        }

        private void UpdateHeight()
        {
            if (_controls.Count > 0)
            {
                // After layout, the last control in the list is the lowest, so its Bottom plus the
                // margin is the total height.
                Height = _controls[_controls.Count - 1].Bottom + _margin;
            }
            else
            {
                Height = 0;
            }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
        }

        /// <summary>
        /// Set while the panel positions controls itself so Control_Resize ignores the resulting
        /// events.
        /// </summary>
        bool _isSelfUpdating;
        /// <summary>
        /// Last panel width seen by OnResize; it is 0 until the first resize.
        /// </summary>
        int _width;
        /// <summary>
        /// Set between SuspendControlsLayout and ResumeControlsLayout.
        /// </summary>
        bool _suspended;
        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
