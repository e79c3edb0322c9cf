/*
 * Previews a theme on a panel and lets the user arrange its pieces by dragging them between the
 * four corners. Each registered control is tracked by name in items, and the theme's Layouts map a
 * corner anchor to the ordered list of names shown in that corner. doLayout turns those lists into
 * control positions and records a drop rectangle per corner in areas. The mouse handlers move a
 * control, pick a corner and insertion slot from those rectangles, rewrite the lists on release
 * and lay out again. Context menu handlers open modal editors, copy their results into the theme,
 * then push the theme back onto the preview controls.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.ThemeEditor.Editor;
using Belnotro.ThemeEditor.Model;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.ThemeEditor.View
{
    public class ThemePanel : UserControl
    {
        /// <summary>
        /// These four combinations are the keys of theme.Layouts and the only cases doLayout
        /// positions; a control whose Anchor is anything else gets a list but is never shown.
        /// </summary>
        public const AnchorStyles TopLeft = AnchorStyles.Top | AnchorStyles.Left;
        public const AnchorStyles TopRight = AnchorStyles.Top | AnchorStyles.Right;
        public const AnchorStyles BottomLeft = AnchorStyles.Bottom | AnchorStyles.Left;
        public const AnchorStyles BottomRight = AnchorStyles.Bottom | AnchorStyles.Right;

        /// <summary>
        /// Sizing for the drop rectangles: a corner's width is its items plus spacing, raised to at
        /// least MinWidth, plus WidthBuffer; its height is at least MinHeight.
        /// </summary>
        public const int WidthBuffer = 20;
        public const int MinWidth = 50;
        public const int MinHeight = 100;

        private Theme theme = new Theme();
        /// <summary>
        /// Name to control; the same names are the entries of the layout lists and the ButtonSkins
        /// keys.
        /// </summary>
        private Dictionary<string, Control> items = new Dictionary<string, Control>();
        private Dictionary<Control, string> names = new Dictionary<Control, string>();

        /// <summary>
        /// Control being dragged, set only by a left button press; OnPaint draws the corner
        /// outlines while it is non-null.
        /// </summary>
        private Control dragging = null;
        /// <summary>
        /// Last pointer position in panel coordinates, used to move the dragged control by the
        /// delta of each mouse move.
        /// </summary>
        private int dragX;
        private int dragY;
        private Dictionary<AnchorStyles, Rectangle> areas = new Dictionary<AnchorStyles, Rectangle>();
        /// <summary>
        /// Corner under the pointer during a drag, or None when the pointer is outside every drop
        /// rectangle.
        /// </summary>
        private AnchorStyles currentDragArea = AnchorStyles.None;
        /// <summary>
        /// Insertion slot in currentDragArea's list: how many of its items have their centre left
        /// of the pointer.
        /// </summary>
        private int currentIndex;
        /// <summary>
        /// Names registered through addButton, which refreshButtons walks to reapply skins.
        /// </summary>
        private List<string> buttons = new List<string>();

        public ThemePanel()
        {
            // Runs first so the designer has set each control's Anchor before addItem reads it to
            // choose a corner.
            InitializeComponent();
            // Double buffering keeps the repaints during a drag from flickering.
            SetStyle(
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.UserPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            // Creating all four lists up front gives every corner a drop rectangle even while
            // empty, since doLayout builds areas only for keys present in Layouts.
            theme.Layouts[TopLeft] = new List<string>();
            theme.Layouts[TopRight] = new List<string>();
            theme.Layouts[BottomLeft] = new List<string>();
            theme.Layouts[BottomRight] = new List<string>();

            // The logo is Top|Right and both buttons are Bottom|Right in the designer, so
            // BottomRight starts as Prev then Next.
            addImage("Logo", picLogo);
            addButton("Prev", btnPrev);
            addButton("Next", btnNext);

            doLayout();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Theme Theme
        {
            get { return theme; }
            set
            {
                // A null theme is ignored and the current one kept.
                if(value == null)
                    return;

                theme = value;

                // Drops any scale-9 display built for the previous theme; refresh rebuilds it when
                // the new background needs one.
                scale9Display = null;
                refresh();
            }
        }

        public List<string> Items
        {
            // Returns a copy of the names, so changing the list does not affect the panel.
            get { return new List<string>(items.Keys); }
        }

        private void addImage(string name, Control c)
        {
            addItem(name, c);
        }

        private void addButton(string name, FakeButton button)
        {
            // Registers a fresh skin under the button's name; updateButton and editButton_Click
            // later index ButtonSkins by that same name.
            theme.ButtonSkins[name] = new ButtonSkin(name);
            button.skin = theme.ButtonSkins[name];
            // Only controls registered here get the button menu, so in editButton_Click the menu's
            // source control is always a button with a skin entry.
            button.ContextMenuStrip = mnuEditButton;

            this.SuspendLayout();
            buttons.Add(name);
            this.ResumeLayout();
            addItem(name, button);
        }

        private void addFrame(string name, Control c)
        {
            addItem(name, c);
        }

        private void addItem(string name, Control c)
        {
            // A control whose anchor is not yet a key gets its own list, for example
            // Bottom|Left|Right; doLayout's switch skips such keys.
            if (!theme.Layouts.ContainsKey(c.Anchor))
                theme.Layouts[c.Anchor] = new List<string>();

            theme.Layouts[c.Anchor].Add(name);

            // Setting Name ties the control back to its key: the mouse-up handler and
            // editButton_Click look the control up again by Name.
            items[name] = c;
            c.Name = name;
            
            // Every item shares the same three handlers, which tell controls apart by sender.
            c.MouseDown += new MouseEventHandler(c_MouseDown);
            c.MouseUp += new MouseEventHandler(c_MouseUp);
            c.MouseMove += new MouseEventHandler(c_MouseMove);
        }

        private void c_MouseUp(object sender, MouseEventArgs e)
        {
            // With no corner under the pointer the lists are left alone, and the doLayout below
            // snaps the control back into its old slot.
            if(currentDragArea != AnchorStyles.None)
            {
                // Moving to another corner: drop the name from its old list and insert it at the
                // slot chosen during the last mouse move.
                if(dragging.Anchor != currentDragArea)
                {
                    theme.Layouts[dragging.Anchor].Remove(dragging.Name);
                    theme.Layouts[currentDragArea].Insert(currentIndex, dragging.Name);
                }else
                {
                    
                    // Same corner: find the control's current position i in the list to decide how
                    // the removal shifts the target slot.
                    int i = 0;
                    Control temp;
                    foreach(string f in theme.Layouts[currentDragArea])
                    {
                        temp = items[f];
                        if(temp == dragging)
                            break;

                        i++;
                    }
                    if(currentIndex < i)
                    {
                        theme.Layouts[dragging.Anchor].Remove(dragging.Name);
                        theme.Layouts[currentDragArea].Insert(currentIndex, dragging.Name);
                    }else if(currentIndex > i)
                    {
                        theme.Layouts[dragging.Anchor].Remove(dragging.Name);
                        theme.Layouts[currentDragArea].Insert(currentIndex - 1, dragging.Name);
                    }
                }
                // Keeps the control's Anchor matching the list it now belongs to, since later
                // drags and addItem read Anchor to find that list.
                dragging.Anchor = currentDragArea;
            }
            currentDragArea = AnchorStyles.None;
            dragging = null;
            doLayout();
            Refresh();
        }

        private void c_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag; other buttons leave the context menus to work.
            if(e.Button == MouseButtons.Left)
            {
                dragging = (Control) sender;
                // Brings the dragged control to the top of the z-order so it draws over the items
                // it passes.
                dragging.BringToFront();
                currentDragArea = AnchorStyles.None;
                // Mouse coordinates are relative to the control, so adding its Left and Top
                // converts them to panel coordinates.
                dragX = dragging.Left + e.X;
                dragY = dragging.Top + e.Y;
                Refresh();
            }
        }


        private void c_MouseMove(object sender, MouseEventArgs e)
        {
            if(dragging != null)
            {
                currentDragArea = AnchorStyles.None;
                int oldIndex = currentIndex;
                currentIndex = 0;
                Control c = (Control) sender;
                // The pointer position in panel coordinates is recomputed from the sender; after
                // each move the control's new Left and Top keep this consistent.
                int x = c.Left + e.X;
                int y = c.Top + e.Y;

                // Moves the control by the pointer delta: a last dragY of 100 and a new y of 110
                // gives Top += 10, so the grab point stays under the pointer.
                dragging.Top -= (dragY - y);
                dragging.Left -= (dragX - x);
                dragX = x;
                dragY = y;

                foreach(AnchorStyles s in areas.Keys)
                {
                    if(isIn(new Point(dragX, dragY), areas[s]))
                    {
                        currentDragArea = s;

                        Control item;
                        foreach(string i in theme.Layouts[currentDragArea])
                        {
                            item = items[i];
                            // An item counts when its midpoint lies left of the pointer. The
                            // dragged control is in its own list and moves with the pointer, so it
                            // can count too. Lists run left to right on screen in every corner, so
                            // the count is the insertion slot.
                            if(item.Left + (item.Width / 2) < dragX)
                            {
                                currentIndex++;
                            }
                        }

                        // Only the hovered corner is invalidated here; a full Refresh follows only
                        // when the slot changed, so the red marker moves.
                        Invalidate(areas[s]);
                    }
                }
                if(oldIndex != currentIndex)
                {
                    Refresh();
                }
                // Paints any pending invalidated regions now rather than waiting for the message
                // loop.
                Update();
            }
        }

        /// <summary>
        /// Inclusive on every edge, unlike Rectangle.Contains: with X 10 and Width 50, a point at x
        /// 60 counts as inside.
        /// </summary>
        private bool isIn(Point p, Rectangle area)
        {
            if(p.X < area.X || p.X > area.X + area.Width)
                return false;

            if(p.Y < area.Y || p.Y > area.Y + area.Height)
                return false;

            return true;
        }

        private void doLayout()
        {
            this.SuspendLayout();

            // Everything is hidden first, so only names listed in a corner layout and registered
            // in items end up visible.
            foreach(Control c in items.Values)
            {
                c.Visible = false;
            }
            int x;
            int y;
            int w;
            int h;

            foreach(AnchorStyles anchor in theme.Layouts.Keys)
            {
                x = theme.Padding;
                y = theme.Padding;
                w = 0;
                // Starting h at MinHeight makes every drop rectangle at least 100 tall, even for
                // an empty corner.
                h = MinHeight;
                
                switch(anchor)
                {
                    case TopLeft:
                        x = theme.Padding;
                        y = theme.Padding;
                        foreach(string n in theme.Layouts[anchor])
                        {
                            if(items.ContainsKey(n))
                            {
                                Control c = items[n];
                                c.Top = y;
                                c.Left = x;

                                x += c.Width + theme.Spacing;
                                w += c.Width + theme.Spacing;
                                h = System.Math.Max(c.Height, h);
                                c.Visible = true;
                                c.Anchor = anchor;
                            }
                        }
                        // With widths 30 and 40 and Spacing 5, w is 80 and the rectangle is 100
                        // wide; an empty corner gets 70.
                        w = System.Math.Max(w, MinWidth) + WidthBuffer;
                        areas[anchor] = new Rectangle(theme.Padding, theme.Padding, w, h);
                        break;
                    case TopRight:
                        // Width and Height are read here, so the right and bottom corners match
                        // the panel's size at the time of the call.
                        x = this.Width - theme.Padding;
                        y = theme.Padding;
                        //we go right to left, so we're going to do it in reverse

                        theme.Layouts[anchor].Reverse();
                        foreach(string n in theme.Layouts[anchor])
                        {
                            if(items.ContainsKey(n))
                            {
                                Control c = items[n];
                                // Placed right to left from the padded edge, so the last list
                                // entry ends up rightmost and on-screen order still reads left to
                                // right.
                                x -= c.Width;
                                c.Top = y;
                                c.Left = x;

                                x -= theme.Spacing;
                                w += c.Width + theme.Spacing;
                                h = System.Math.Max(c.Height, h);
                                c.Visible = true;
                                c.Anchor = anchor;
                            }
                        }
                        // Restores the list's order, since the list is theme data and only the
                        // placement needed the reversal.
                        theme.Layouts[anchor].Reverse();

                        // With Padding 10, Spacing 5 and items 50 and 31 wide on a 774 panel, x
                        // ends at 673, then 653; w becomes 111, so the rectangle ends at 764, the
                        // padded right edge.
                        x -= WidthBuffer;
                        w = System.Math.Max(w, MinWidth) + WidthBuffer;
                        areas[anchor] = new Rectangle(x, theme.Padding, w, h);
                        break;
                    case BottomLeft:
                        x = theme.Padding;
                        y = this.Height - theme.Padding;
                        foreach(string n in theme.Layouts[anchor])
                        {
                            if(items.ContainsKey(n))
                            {
                                Control c = items[n];
                                // Bottom corners align each control's bottom edge on Height minus
                                // Padding.
                                c.Top = y - c.Height;
                                c.Left = x;

                                x += c.Width + theme.Spacing;
                                w += c.Width + theme.Spacing;
                                h = System.Math.Max(c.Height, h);
                                c.Visible = true;
                                c.Anchor = anchor;
                            }
                        }
                        w = System.Math.Max(w, MinWidth) + WidthBuffer;
                        areas[anchor] = new Rectangle(theme.Padding, y - h, w, h);
                        break;
                    case BottomRight:
                        x = this.Width - theme.Padding;
                        y = this.Height - theme.Padding;
                        //we go right to left, so we're going to do it in reverse

                        theme.Layouts[anchor].Reverse();
                        foreach(string n in theme.Layouts[anchor])
                        {
                            if(items.ContainsKey(n))
                            {
                                Control c = items[n];
                                x -= c.Width;
                                c.Top = y - c.Height;
                                c.Left = x;

                                x -= theme.Spacing;
                                w += c.Width + theme.Spacing;
                                h = System.Math.Max(c.Height, h);
                                c.Visible = true;
                                c.Anchor = anchor;
                            }
                        }
                        theme.Layouts[anchor].Reverse();

                        x -= WidthBuffer;
                        w = System.Math.Max(w, MinWidth) + WidthBuffer;
                        areas[anchor] = new Rectangle(x, y - h, w, h);
                        break;
                }
            }

            this.ResumeLayout();

            Update();
        }

        public void EditBackground()
        {
            // ShowDialog blocks until the editor closes; its BackgroundSkin then replaces the
            // theme's background.
            BackgroundEditor edit = new BackgroundEditor(theme.Background);
            edit.ShowDialog();
            theme.Background = edit.BackgroundSkin;
            refreshBackground();
        }

        #region context menu functions
        private void editBackground_Click(object sender, System.EventArgs e)
        {
            EditBackground();
        }

        private void editButton_Click(object sender, System.EventArgs e)
        {
            // SourceControl is the control the menu was opened on, and its Name is the ButtonSkins
            // key.
            Control c = mnuEditButton.SourceControl;
            ButtonEditor edit = new ButtonEditor(theme.ButtonSkins[c.Name]);
            edit.ShowDialog();
            theme.ButtonSkins[c.Name] = edit.ButtonSkin;

            // Pushes the edited skin onto the button, then doLayout re-places every item from the
            // current control widths.
            updateButton(c.Name);

            doLayout();

            System.Console.WriteLine(c);
        }

        private void editTitle_Click_1(object sender, System.EventArgs e)
        {
            TitleEditor edit = new TitleEditor(theme.Title);
            edit.ShowDialog();
            theme.Title = edit.Title;

            // refresh reapplies all theme parts and lays out again.
            refresh();
        }

        private void editCaption_Click(object sender, System.EventArgs e)
        {
            CaptionsEditor edit = new CaptionsEditor(theme.Captions);
            edit.ShowDialog();
            // Only the theme is updated here; lblCaptions takes the new value at the next refresh.
            theme.Captions = edit.Caption;
        }

        private void editTemplateBorderToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Opens the border editor on the theme's TemplateBorder; its menu item starts hidden
            // in InitializeComponent.
            TemplateBorderEditor edit = new TemplateBorderEditor(theme.TemplateBorder);
            edit.ShowDialog();
        }

        private void editTemplateMaskToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            TemplateBorderEditor edit = new TemplateBorderEditor(theme.TemplateMask);
            edit.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Public entry so the owner can lay the items out again, for example after resizing the
        /// panel.
        /// </summary>
        public void Layout()
        {
            doLayout();
        }

        private void refresh()
        {
            // Content is assigned before doLayout runs last, so positions are computed from the
            // controls' current sizes.
            refreshBackground();

            fakeTitle1.Title = theme.Title;

            lblCaptions.Captions = theme.Captions;

            picLogo.DisplayItem = theme.Logo;

            refreshButtons();

            doLayout();
        }

        private void refreshButtons()
        {
            foreach(string b in buttons)
            {
                updateButton(b);
            }
        }

        private void updateButton(string name)
        {
            // Each name in buttons was registered through addButton with a FakeButton, so the cast
            // matches.
            FakeButton c = (FakeButton) items[name];
            c.Skin = theme.ButtonSkins[name];    
        }

        private void refreshBackground()
        {
            // A Color of 0 leaves BackColor unchanged; any other value is read as a packed ARGB
            // integer.
            if(theme.Background.Color != 0)
                this.BackColor = System.Drawing.Color.FromArgb(theme.Background.Color);
            // With no image the previous BackgroundImage stays in place.
            if(theme.Background.Image != null)
                switch(theme.Background.Type)
                {
                    case BackgroundType.Tile:
                        BackgroundImage = theme.Background.Image;
                        BackgroundImageLayout = ImageLayout.Tile;
                        break;
                    case BackgroundType.Normal:
                        BackgroundImage = theme.Background.Image;
                        BackgroundImageLayout = ImageLayout.None;
                        break;
                    case BackgroundType.Stretch:
                        BackgroundImage = theme.Background.Image;
                        BackgroundImageLayout = ImageLayout.Stretch;
                        break;
                    case BackgroundType.Scale9:
                        // Scale-9 backgrounds are not drawn by the control's own image support;
                        // OnPaint draws them through scale9Display.
                        this.BackgroundImage = null;
                        generateScale();
                        break;
                    default:
                        break;
                }
        }

        private void generateScale()
        {
            // Builds nothing unless the theme, background, scale-9 data and image are all present
            // and the type is Scale9.
            if(!scale9)
                return;

            scale9Display = new Belnotro.ThemeEditor.Controls.Scale9Display(theme.Background.Image, theme.Background.Scale9);
            Refresh();
        }

        private bool scale9
        {
            get
            {
                return (theme != null &&
                    theme.Background != null &&
                    theme.Background.Type == BackgroundType.Scale9 &&
                    theme.Background.Scale9 != null &&
                    theme.Background.Image != null);
            }
        }

        private Belnotro.ThemeEditor.Controls.Scale9Display scale9Display;

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);

            // Fits an 800x600 sample area in the panel, keeping the 4:3 ratio and centring it. At
            // 774x583 the ratio is min(0.9675, 0.9717), giving 774x580 placed at (0, 1).
            if(Width >= 800 && Height >= 600)
            {
                lblSampleContent.Width = 800;
                lblSampleContent.Height = 600;
            }else
            {
                double ratio = Width * 1d / 800d;
                ratio = System.Math.Min(ratio, (Height * 1d / 600d));
                lblSampleContent.Width = (int) (800 * ratio);
                lblSampleContent.Height = (int) (600 * ratio);
            }
            lblSampleContent.Left = (Width - lblSampleContent.Width) / 2;
            lblSampleContent.Top = (Height - lblSampleContent.Height) / 2;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            if(scale9)
            {
                // With a scale-9 background but no display built yet, painting stops here, before
                // the drag outlines.
                if(scale9Display == null)
                    return;

                scale9Display.Draw(e.Graphics, Width, Height);
            }

            if(dragging != null)
            {
                Graphics g = e.Graphics;

                Rectangle area;
                foreach(AnchorStyles s in areas.Keys)
                {
                    area = areas[s];
                    // The hovered corner is outlined blue with a red insertion line; other corners
                    // are outlined black.
                    if(s == currentDragArea)
                    {
                        g.DrawRectangle(Pens.Blue, area);
                        int x = area.X;
                        // The line sits 5 pixels inside the item that would follow the drop, or 5
                        // pixels inside the rectangle's right edge when the slot is after the last
                        // item.
                        if(currentIndex < theme.Layouts[currentDragArea].Count)
                        {
                            x = items[theme.Layouts[currentDragArea][currentIndex]].Left + 5;
                        }else
                        {
                            x = area.X + area.Width - 5;
                        }
                        g.DrawLine(Pens.Red, x, area.Y, x, area.Y + area.Height);
                    }else
                    {
                        g.DrawRectangle(Pens.Black, area);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer components only when disposing from code.
            if(disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the preview controls and four context menus. Of the controls, only the logo, Prev
        /// and Next stay visible, and those three are registered as items by the constructor. The
        /// other buttons, the title, captions and sample label are set hidden here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ThemePanel));
            ButtonSkin buttonSkin1 = new ButtonSkin();
            ButtonStates buttonStates1 = new ButtonStates();
            ButtonSkin buttonSkin2 = new ButtonSkin();
            ButtonStates buttonStates2 = new ButtonStates();
            ButtonSkin buttonSkin3 = new ButtonSkin();
            ButtonStates buttonStates3 = new ButtonStates();
            ButtonSkin buttonSkin4 = new ButtonSkin();
            ButtonStates buttonStates4 = new ButtonStates();
            ButtonSkin buttonSkin5 = new ButtonSkin();
            ButtonStates buttonStates5 = new ButtonStates();
            ButtonSkin buttonSkin6 = new ButtonSkin();
            ButtonStates buttonStates6 = new ButtonStates();
            ButtonSkin buttonSkin7 = new ButtonSkin();
            ButtonStates buttonStates7 = new ButtonStates();
            ButtonSkin buttonSkin8 = new ButtonSkin();
            ButtonStates buttonStates8 = new ButtonStates();
            this.lblSampleContent = new Label();
            this.mnuEditBackground = new FBContextMenuStrip();
            this.editToolStripMenuItem2 = new ToolStripMenuItem();
            this.editTemplateBorderToolStripMenuItem = new ToolStripMenuItem();
            this.editTemplateMaskToolStripMenuItem = new ToolStripMenuItem();
            this.mnuEditCaptions = new FBContextMenuStrip();
            this.editToolStripMenuItem1 = new ToolStripMenuItem();
            this.mnuEditButton = new FBContextMenuStrip();
            this.editToolStripMenuItem3 = new ToolStripMenuItem();
            this.mnuEditTitle = new FBContextMenuStrip();
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.lblCaptions = new FakeCaptions();
            this.btnExit = new FakeButton();
            this.btnPrev = new FakeButton();
            this.btnLink1 = new FakeButton();
            this.btnCaptions = new FakeButton();
            this.btnMute = new FakeButton();
            this.btnMenu = new FakeButton();
            this.btnHelp = new FakeButton();
            this.fakeTitle1 = new FakeTitle();
            this.btnNext = new FakeButton();
            this.picLogo = new FakeDisplayItem();
            this.mnuEditBackground.SuspendLayout();
            this.mnuEditCaptions.SuspendLayout();
            this.mnuEditButton.SuspendLayout();
            this.mnuEditTitle.SuspendLayout();
            ((ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSampleContent
            // 
            this.lblSampleContent.BackColor = System.Drawing.Color.Transparent;
            this.lblSampleContent.ContextMenuStrip = this.mnuEditBackground;
            this.lblSampleContent.Location = new Point(34, 38);
            this.lblSampleContent.Name = "lblSampleContent";
            this.lblSampleContent.Size = new Size(640, 480);
            this.lblSampleContent.TabIndex = 31;
            this.lblSampleContent.Text = "Sample Content";
            this.lblSampleContent.TextAlign = ContentAlignment.MiddleCenter;
            this.lblSampleContent.Visible = false;
            // 
            // mnuEditBackground
            // 
            this.mnuEditBackground.BorderColor = System.Drawing.Color.Gray;
            this.mnuEditBackground.Items.AddRange(new ToolStripItem[] {
            this.editToolStripMenuItem2,
            this.editTemplateBorderToolStripMenuItem,
            this.editTemplateMaskToolStripMenuItem});
            this.mnuEditBackground.Name = "mnuEditBackground";
            this.mnuEditBackground.Size = new Size(186, 70);
            // 
            // editToolStripMenuItem2
            // 
            this.editToolStripMenuItem2.Name = "editToolStripMenuItem2";
            this.editToolStripMenuItem2.Size = new Size(185, 22);
            this.editToolStripMenuItem2.Text = "Edit";
            this.editToolStripMenuItem2.Click += new System.EventHandler(this.editBackground_Click);
            // 
            // editTemplateBorderToolStripMenuItem
            // 
            this.editTemplateBorderToolStripMenuItem.Name = "editTemplateBorderToolStripMenuItem";
            this.editTemplateBorderToolStripMenuItem.Size = new Size(185, 22);
            this.editTemplateBorderToolStripMenuItem.Text = "Edit Template Border";
            this.editTemplateBorderToolStripMenuItem.Visible = false;
            this.editTemplateBorderToolStripMenuItem.Click += new System.EventHandler(this.editTemplateBorderToolStripMenuItem_Click);
            // 
            // editTemplateMaskToolStripMenuItem
            // 
            this.editTemplateMaskToolStripMenuItem.Name = "editTemplateMaskToolStripMenuItem";
            this.editTemplateMaskToolStripMenuItem.Size = new Size(185, 22);
            this.editTemplateMaskToolStripMenuItem.Text = "Edit Template Mask";
            this.editTemplateMaskToolStripMenuItem.Visible = false;
            this.editTemplateMaskToolStripMenuItem.Click += new System.EventHandler(this.editTemplateMaskToolStripMenuItem_Click);
            // 
            // mnuEditCaptions
            // 
            this.mnuEditCaptions.BorderColor = System.Drawing.Color.Gray;
            this.mnuEditCaptions.Items.AddRange(new ToolStripItem[] {
            this.editToolStripMenuItem1});
            this.mnuEditCaptions.Name = "mnuEditCaptions";
            this.mnuEditCaptions.Size = new Size(104, 26);
            // 
            // editToolStripMenuItem1
            // 
            this.editToolStripMenuItem1.Name = "editToolStripMenuItem1";
            this.editToolStripMenuItem1.Size = new Size(103, 22);
            this.editToolStripMenuItem1.Text = "Edit";
            this.editToolStripMenuItem1.Click += new System.EventHandler(this.editCaption_Click);
            // 
            // mnuEditButton
            // 
            this.mnuEditButton.BorderColor = System.Drawing.Color.Gray;
            this.mnuEditButton.Items.AddRange(new ToolStripItem[] {
            this.editToolStripMenuItem3});
            this.mnuEditButton.Name = "mnuEditButton";
            this.mnuEditButton.Size = new Size(104, 26);
            // 
            // editToolStripMenuItem3
            // 
            this.editToolStripMenuItem3.Name = "editToolStripMenuItem3";
            this.editToolStripMenuItem3.Size = new Size(103, 22);
            this.editToolStripMenuItem3.Text = "Edit";
            this.editToolStripMenuItem3.Click += new System.EventHandler(this.editButton_Click);
            // 
            // mnuEditTitle
            // 
            this.mnuEditTitle.BorderColor = System.Drawing.Color.Gray;
            this.mnuEditTitle.Items.AddRange(new ToolStripItem[] {
            this.editToolStripMenuItem});
            this.mnuEditTitle.Name = "mnuEditTitle";
            this.mnuEditTitle.Size = new Size(104, 26);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new Size(103, 22);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editTitle_Click_1);
            // 
            // lblCaptions
            // 
            this.lblCaptions.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblCaptions.BackColor = System.Drawing.Color.Transparent;
            this.lblCaptions.BorderStyle = BorderStyle.FixedSingle;
            this.lblCaptions.ButtonImage = null;
            this.lblCaptions.Captions = null;
            this.lblCaptions.ContextMenuStrip = this.mnuEditCaptions;
            this.lblCaptions.Location = new Point(-9, 536);
            this.lblCaptions.Name = "lblCaptions";
            this.lblCaptions.Scale9 = null;
            this.lblCaptions.Scale9Mode = false;
            this.lblCaptions.Size = new Size(793, 17);
            this.lblCaptions.SizeMode = ImageLayout.Tile;
            this.lblCaptions.TabIndex = 20;
            this.lblCaptions.Text = resources.GetString("lblCaptions.Text");
            this.lblCaptions.Visible = false;
            // 
            // btnExit
            // 
            this.btnExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnExit.AutoSize = true;
            this.btnExit.BackgroundImageLayout = ImageLayout.Zoom;
            this.btnExit.BorderStyle = BorderStyle.FixedSingle;
            this.btnExit.ButtonImage = null;
            this.btnExit.Location = new Point(11, 557);
            this.btnExit.Name = "btnExit";
            this.btnExit.Scale9 = null;
            this.btnExit.Scale9Mode = false;
            this.btnExit.Size = new Size(26, 15);
            this.btnExit.SizeMode = ImageLayout.Zoom;
            buttonSkin1.States = buttonStates1;
            buttonSkin1.Swf = null;
            this.btnExit.Skin = buttonSkin1;
            this.btnExit.TabIndex = 29;
            this.btnExit.Text = "Exit";
            this.btnExit.TextAlign = ContentAlignment.MiddleCenter;
            this.btnExit.Visible = false;
            // 
            // btnPrev
            // 
            this.btnPrev.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnPrev.AutoSize = true;
            this.btnPrev.BackgroundImageLayout = ImageLayout.Zoom;
            this.btnPrev.BorderStyle = BorderStyle.FixedSingle;
            this.btnPrev.ButtonImage = null;
            this.btnPrev.Location = new Point(656, 557);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Scale9 = null;
            this.btnPrev.Scale9Mode = false;
            this.btnPrev.Size = new Size(50, 15);
            this.btnPrev.SizeMode = ImageLayout.Zoom;
            buttonSkin2.States = buttonStates2;
            buttonSkin2.Swf = null;
            this.btnPrev.Skin = buttonSkin2;
            this.btnPrev.TabIndex = 28;
            this.btnPrev.Text = "Previous";
            this.btnPrev.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnLink1
            // 
            this.btnLink1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnLink1.AutoSize = true;
            this.btnLink1.BackgroundImageLayout = ImageLayout.Zoom;
            this.btnLink1.BorderStyle = BorderStyle.FixedSingle;
            this.btnLink1.ButtonImage = null;
            this.btnLink1.Location = new Point(408, 557);
            this.btnLink1.Name = "btnLink1";
            this.btnLink1.Scale9 = null;
            this.btnLink1.Scale9Mode = false;
            this.btnLink1.Size = new Size(35, 15);
            this.btnLink1.SizeMode = ImageLayout.Zoom;
            buttonSkin3.States = buttonStates3;
            buttonSkin3.Swf = null;
            this.btnLink1.Skin = buttonSkin3;
            this.btnLink1.TabIndex = 27;
            this.btnLink1.Text = "Link1";
            this.btnLink1.TextAlign = ContentAlignment.MiddleCenter;
            this.btnLink1.Visible = false;
            // 
            // btnCaptions
            // 
            this.btnCaptions.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCaptions.AutoSize = true;
            this.btnCaptions.BackgroundImageLayout = ImageLayout.Zoom;
            this.btnCaptions.BorderStyle = BorderStyle.FixedSingle;
            this.btnCaptions.ButtonImage = null;
            this.btnCaptions.Location = new Point(296, 557);
            this.btnCaptions.Name = "btnCaptions";
            this.btnCaptions.Scale9 = null;
            this.btnCaptions.Scale9Mode = false;
            this.btnCaptions.Size = new Size(50, 15);
            this.btnCaptions.SizeMode = ImageLayout.Zoom;
            buttonSkin4.States = buttonStates4;
            buttonSkin4.Swf = null;
            this.btnCaptions.Skin = buttonSkin4;
            this.btnCaptions.TabIndex = 26;
            this.btnCaptions.Text = "Captions";
            this.btnCaptions.TextAlign = ContentAlignment.MiddleCenter;
            this.btnCaptions.Visible = false;
            // 
            // btnMute
            // 
            this.btnMute.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnMute.AutoSize = true;
            this.btnMute.BackgroundImageLayout = ImageLayout.Zoom;
            this.btnMute.BorderStyle = BorderStyle.FixedSingle;
            this.btnMute.ButtonImage = null;
            this.btnMute.Location = new Point(248, 557);
            this.btnMute.Name = "btnMute";
            this.btnMute.Scale9 = null;
            this.btnMute.Scale9Mode = false;
            this.btnMute.Size = new Size(33, 15);
            this.btnMute.SizeMode = ImageLayout.Zoom;
            buttonSkin5.States = buttonStates5;
            buttonSkin5.Swf = null;
            this.btnMute.Skin = buttonSkin5;
            this.btnMute.TabIndex = 25;
            this.btnMute.Text = "Mute";
            this.btnMute.TextAlign = ContentAlignment.MiddleCenter;
            this.btnMute.Visible = false;
            // 
            // btnMenu
            // 
            this.btnMenu.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnMenu.AutoSize = true;
            this.btnMenu.BackgroundImageLayout = ImageLayout.Zoom;
            this.btnMenu.BorderStyle = BorderStyle.FixedSingle;
            this.btnMenu.ButtonImage = null;
            this.btnMenu.Location = new Point(162, 557);
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.Scale9 = null;
            this.btnMenu.Scale9Mode = false;
            this.btnMenu.Size = new Size(36, 15);
            this.btnMenu.SizeMode = ImageLayout.Zoom;
            buttonSkin6.States = buttonStates6;
            buttonSkin6.Swf = null;
            this.btnMenu.Skin = buttonSkin6;
            this.btnMenu.TabIndex = 24;
            this.btnMenu.Text = "Menu";
            this.btnMenu.TextAlign = ContentAlignment.MiddleCenter;
            this.btnMenu.Visible = false;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnHelp.AutoSize = true;
            this.btnHelp.BackgroundImageLayout = ImageLayout.Zoom;
            this.btnHelp.BorderStyle = BorderStyle.FixedSingle;
            this.btnHelp.ButtonImage = null;
            this.btnHelp.Location = new Point(79, 557);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Scale9 = null;
            this.btnHelp.Scale9Mode = false;
            this.btnHelp.Size = new Size(31, 15);
            this.btnHelp.SizeMode = ImageLayout.Zoom;
            buttonSkin7.States = buttonStates7;
            buttonSkin7.Swf = null;
            this.btnHelp.Skin = buttonSkin7;
            this.btnHelp.TabIndex = 23;
            this.btnHelp.Text = "Help";
            this.btnHelp.TextAlign = ContentAlignment.MiddleCenter;
            this.btnHelp.Visible = false;
            // 
            // fakeTitle1
            // 
            this.fakeTitle1.AutoSize = true;
            this.fakeTitle1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.fakeTitle1.BackColor = System.Drawing.Color.Transparent;
            this.fakeTitle1.Location = new Point(0, 6);
            this.fakeTitle1.Name = "fakeTitle1";
            this.fakeTitle1.Size = new Size(51, 29);
            this.fakeTitle1.TabIndex = 30;
            this.fakeTitle1.Title = null;
            this.fakeTitle1.Visible = false;
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnNext.AutoSize = true;
            this.btnNext.BackgroundImageLayout = ImageLayout.Zoom;
            this.btnNext.BorderStyle = BorderStyle.FixedSingle;
            this.btnNext.ButtonImage = null;
            this.btnNext.ForeColor = SystemColors.ControlText;
            this.btnNext.Location = new Point(723, 557);
            this.btnNext.Name = "btnNext";
            this.btnNext.Scale9 = null;
            this.btnNext.Scale9Mode = false;
            this.btnNext.Size = new Size(31, 15);
            this.btnNext.SizeMode = ImageLayout.Zoom;
            buttonSkin8.States = buttonStates8;
            buttonSkin8.Swf = null;
            this.btnNext.Skin = buttonSkin8;
            this.btnNext.TabIndex = 22;
            this.btnNext.Text = "Next";
            this.btnNext.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // picLogo
            // 
            this.picLogo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.picLogo.BackColor = System.Drawing.Color.Transparent;
            this.picLogo.BorderStyle = BorderStyle.FixedSingle;
            this.picLogo.DisplayItem = null;
            this.picLogo.Location = new Point(656, 6);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new Size(100, 50);
            this.picLogo.TabIndex = 21;
            this.picLogo.TabStop = false;
            // 
            // ThemePanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ContextMenuStrip = this.mnuEditBackground;
            this.Controls.Add(this.lblCaptions);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnLink1);
            this.Controls.Add(this.btnCaptions);
            this.Controls.Add(this.btnMute);
            this.Controls.Add(this.btnMenu);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.fakeTitle1);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.lblSampleContent);
            this.Name = "ThemePanel";
            this.Size = new Size(774, 583);
            this.mnuEditBackground.ResumeLayout(false);
            this.mnuEditCaptions.ResumeLayout(false);
            this.mnuEditButton.ResumeLayout(false);
            this.mnuEditTitle.ResumeLayout(false);
            ((ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Stays null here because InitializeComponent never assigns it, so Dispose skips it.
        /// </summary>
        private IContainer components = null;
        private FakeTitle fakeTitle1;
        private FakeCaptions lblCaptions;
        private FakeButton btnExit;
        private FakeButton btnPrev;
        private FakeButton btnLink1;
        private FakeButton btnCaptions;
        private FakeButton btnMute;
        private FakeButton btnMenu;
        private FakeButton btnHelp;
        private FakeButton btnNext;
        private FakeDisplayItem picLogo;
        private Label lblSampleContent;
        private FBContextMenuStrip mnuEditBackground;
        private ToolStripMenuItem editToolStripMenuItem2;
        private ToolStripMenuItem editTemplateBorderToolStripMenuItem;
        private FBContextMenuStrip mnuEditCaptions;
        private ToolStripMenuItem editToolStripMenuItem1;
        private FBContextMenuStrip mnuEditButton;
        private ToolStripMenuItem editToolStripMenuItem3;
        private FBContextMenuStrip mnuEditTitle;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem editTemplateMaskToolStripMenuItem;
    }
}
