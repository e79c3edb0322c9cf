using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.PageEditor;
using System.Drawing.Imaging;

using Belnotro.UndoRedo;
using Belnotro.UIComponents.View.CustomControls;

using Belnotro.Utils;
using Belnotro.Domain.Management;

namespace Belnotro.DesignCenter.View {
    /// <summary>
    /// This DesignControl class is the main editing control for the DesignCenter. It inherits from the .NET UserControl.
	/// </summary>
    public partial class DesignControl : UserControl {
       //********************************************************************************************************************************
       ////
       //// D E L E G A T E   D E F I N I T I O N
       ////
       //******************************************************************************************************************************
        public delegate void FontLoadEventHandler(bool success, string font);

        private delegate ContentControl GetContentControlDelegate(FPComponent component);

        internal delegate void GroupChangedEventHandler(bool grouped, Guid group, Guid[] components);

        private delegate void VoidOneArgDelegate(object obj);

        private delegate void voidDelegate();

        public enum Sort {
            Depth = 0,
            Name = 1,
            Component = 2,
            TimeIn = 3,
        }

		//********************************************************************************************************************************
		////
		//// C L A S S   M E M B E R   V A R I A B L E   D E C L A R A T I O N S
		////
		//********************************************************************************************************************************
        private static Point _emptyPoint = new Point(int.MaxValue, int.MaxValue);

        //************************************************************************************************************************
		////
		//// P R I V A T E   M E T H O D S
		////
        //**************************************************************************************************************************
        /// <summary>
        /// This void method responds to a menu choice to perform a center action
        /// </summary>
        /// <param name="sender">the object that generates the menu item click event</param>
        /// <param name="e">the event argument object </param>
        private void _centerMenuItem_Click(object sender, EventArgs e) {
            Center();
        }

        private void align_Click(object sender, EventArgs e) {
            // The handler is shared by all six align items and picks the alignment from the
            // sender; any other sender does nothing.
            if (sender.Equals(_leftAlignMenuItem)) {
                Manager.Align(Alignment.Left);
            } else if (sender.Equals(_centerAlignMenuItem)) {
                Manager.Align(Alignment.Center);
            } else if (sender.Equals(_rightAlignMenuItem)) {
                Manager.Align(Alignment.Right);
            } else if (sender.Equals(_topAlignMenuItem)) {
                Manager.Align(Alignment.Top);
            } else if (sender.Equals(_middleAlignMenuItem)) {
                Manager.Align(Alignment.Middle);
            } else if (sender.Equals(_bottomAlignMenuItem)) {
                Manager.Align(Alignment.Bottom);
            }
        }
        
        private void _pasteContextMenuStrip_Opening(object sender, CancelEventArgs e) {
            // The paste item is re-checked each time the menu opens, so it reflects the clipboard
            // at that moment.
            _pasteToolStripMenuItem.Enabled = IsPasteAllowed;
        }

        private void renameToolStripMenuItem_Click(object sender, EventArgs e) {
            // Renaming works on exactly one selection; with none or several selected the click
            // does nothing.
            if (_selectedComponents.Count == 1) {
                _selectedComponents[0].ContentControl.Rename();
            }
        }

        /// <summary>
        /// This void method responds to an order menu bring to front or send to back user action
        /// </summary>
        /// <param name="sender">the object that is the source of the event</param>
        /// <param name="e">the event argument object</param>
        private void OrderMenuItem_Clicked(object sender, EventArgs e) {
            // The four depth items share this handler; each maps to one depth function applied to
            // the selection.
            if (sender == _bringToFrontMenuItem) {
                DepthCommand(new ASFunction(ASFunction.ASFunctionName.AS_bringToFront));
            } else if (sender == _bringForwardMenuItem) {
                DepthCommand(new ASFunction(ASFunction.ASFunctionName.AS_bringForward));
            } else if (sender == _sendToBackMenuItem) {
                DepthCommand(new ASFunction(ASFunction.ASFunctionName.AS_sendToBack));
            } else if (sender == _sendBackwardMenuItem) {
                DepthCommand(new ASFunction(ASFunction.ASFunctionName.AS_sendBackward));
            }
        }

        private void _savePageAsModelMenuItem_Click(object sender, EventArgs e) {
            ApplicationManager.SaveEditingModelAs();
        }

        private void Distribute_Click(object sender, EventArgs e) {
            if (sender == _distributeHorizontallyMenuItem) {
                Distribute(Orientation.Horizontal);
            } else if (sender == _distributeVerticallyMenuItem) {
                Distribute(Orientation.Vertical);
            }
        }

        private void _previewMenuItem_Click(object sender, EventArgs e) {
            ApplicationManager.SendCommand(SendCommand.PreviewSelection, null);
        }

        private void _groupMenuItem_Click(object sender, EventArgs e) {
            Group();
        }

        private void _ungroupMenuItem_Click(object sender, EventArgs e) {
            Ungroup();
        }

        private void _convertToGraphicMenuItem_Click(object sender, EventArgs e) {
            // Converts only when exactly one item is selected and it is a group; anything else
            // makes the click do nothing.
            if (_selectedComponents.Count == 1 && _selectedComponents[0].Base.ID == DomainConstants.DefaultGroupComponentId) {
                FPComponent group = _selectedComponents[0];

                // Members are found by matching GroupID against the group's ID across all
                // components, not only the selected ones.
                List<FPComponent> components = new List<FPComponent>();
                foreach (FPComponent component in _components) {
                    if (component.GroupID == group.ID) {
                        components.Add(component);
                    }
                }

                Point topLeft;
                // GetImage also reports the top-left position, so the new picture goes back where
                // the group stood.
                Image image = GetImage(components, out topLeft);
                // When no image comes back, nothing is deleted and no undo step is opened, so the
                // page stays as it was.
                if (image != null) {
                    // Delete, resource creation and insert share one compound undo step, so a
                    // single undo restores the group and its members.
                    BeginCompoundDo("Convert to Graphic");
                    // The group itself is added after the image is built, so it is deleted along
                    // with its members without being drawn.
                    components.Add(group);
                    Delete(components);

                    // build a unique file name for the group image
                    string name = StringUtils.ConvertToCompliancy(group.Label);
                    string path = name + ".png";
                    // A taken name gets a numeric suffix, e.g. "Logo.png", then "Logo_1.png",
                    // "Logo_2.png", until no resource has that name.
                    int count = 1;
                    while (ApplicationManager.ResourceManager.HasResource(path)) {
                        path = string.Format("{0}_{1}.png", name, count++);
                    }
                    // The file goes to the temporary directory first; InsertGraphic then makes it
                    // a picture resource.
                    path = Path.Combine(FileManager.Current.TemporaryDirectory, path);
                    image.Save(path, ImageFormat.Png);
                    // The image is disposed right after saving; only the file on disk is used
                    // after this point.
                    image.Dispose();
                    InsertGraphic(path, topLeft, false);
                    // This must run on every path that called BeginCompoundDo, or the compound
                    // undo step stays open.
                    UndoController.EndCompoundDo();
                }
            }
        }

    }
}
