/*
 * Groups and ungroups the selected page components, drops or pastes files and images onto the
 * page, works out how long a page's timed media runs, and finds, selects and replaces text in
 * editable text boxes. Grouping and ungrouping change the shared _components, _selectedComponents
 * and _zIndex state, the _contentPanel controls and the page editor's components together. Each of
 * these steps is bracketed by BeginCompoundDo and EndCompoundDo, so the attribute changes recorded
 * between them are closed as one compound undo entry. Panel layout is suspended for the duration
 * of those steps. The undo helpers record a command only while none of the Busy, InUndoRedo or
 * UndoRedoPaused flags is set.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Belnotro.DesignCenter.Management;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.PageEditor;
using Belnotro.Domain.Management;
using Belnotro.Media;
using Belnotro.UIComponents.Dialogs;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.UndoRedo;
using Belnotro.Utils;
using Belnotro.Utils.Files;
using FPComponent = Belnotro.DesignCenter.Model.FPComponent;
using Property = Belnotro.DesignCenter.Model.Property;
using Rectangle = System.Drawing.Rectangle;
#endregion
namespace Belnotro.DesignCenter.View
{
    public partial class DesignControl : UserControl
    {
        #region Groups

        /// <summary>
        /// Builds one new group component from the current selection. Any selected groups are
        /// dissolved, and their children join the new group along with the plain selected
        /// components. Every member's groupID, visibility and time span are aligned to the new
        /// group, and the page editor is then asked to create the group.
        /// </summary>
        public void Group()
        {
            if (IsGroupAllowed == null)
                return;

            // group all
            BeginCompoundDo("Group");

            // create group component
            FPComponent group = new FPComponent(GetBaseComponent(DomainConstants.DefaultGroupComponentId));
            // Holds the existing groups found in the selection; each one is destroyed after its
            // children have been moved over.
            List<FPComponent> groupComponents = new List<FPComponent>();

            // The new group's members in a flat list: plain selected components, plus the children
            // lifted out of any selected groups.
            List<FPComponent> components = new List<FPComponent>();
            List<ContentControl> controls = new List<ContentControl>();
            List<Guid> groupList = new List<Guid>();

            // Stays suspended until ResumeControlsLayout near the end, so the batched removals
            // below do not trigger a layout pass each.
            _contentPanel.SuspendControlsLayout();

            // timeIn starts at MaxValue so the first Min takes the first member's value. timeOut
            // starts at -1, meaning no member has been seen yet; 0 later means open-ended.
            decimal timeIn    = Decimal.MaxValue;
            decimal timeOut   = -1;
            foreach (FPComponent component in _selectedComponents)
            {
                // A selected group hands its visible, locked and label values to the new group.
                // When several groups are selected, the last one in the selection supplies these
                // values.
                if (DomainConstants.DefaultGroupComponentId.Equals(component.Base.ID))
                {
                    group["visible"].Value  = component["visible"].Value;
                    group["locked"].Value   = component["locked"].Value;
                    group["label"].Value    = component["label"].Value;

                    // remove existing children
                    ContentControl[] oldChildren = component.ContentControl.Children;
                    // The children are captured into oldChildren first and then detached, because
                    // this group component is destroyed further down.
                    component.ContentControl.ClearChildren();
                    groupComponents.Add(component);

                    // update child component settings
                    groupList.Clear();
                    foreach (ContentControl child in oldChildren)
                    {
                        components.Add(child.Component);
                        groupList.Add(child.Component.ID);

                        ChangeAttributeCommand(component.ID, "groupID", component.GroupID.ToString(), Guid.Empty.ToString());
                        component.GroupID = Guid.Empty;
                    }

                    if (GroupChanged != null)
                    {
                        // Tells listeners that this old group no longer holds the children whose
                        // IDs are in groupList.
                        GroupChanged(false, component.ID, groupList.ToArray());
                    }
                }
                else
                {
                    components.Add(component);
                }
            }

            // remove previous groups
            if (groupComponents.Count > 0)
            {
                // Each dissolved group gives back one z-index slot.
                _zIndex -= groupComponents.Count;

                List<ContentControl> removedControls = new List<ContentControl>(groupComponents.Count);
                foreach (FPComponent component in groupComponents)
                {
                    _components.Remove(component);
                    // Each dissolved group's XML is recorded in its own UngroupCommand inside the
                    // compound before it is destroyed.
                    UndoController.Do(
                        new UngroupCommand(_groupMenuItem.Text, NodeId,
                                           new[] { component.Xml }));

                    removedControls.Add(component.ContentControl);
                    _pageEditor.AS_DestroyComponent(component.ID);
                }

                // The controls of all dissolved groups are removed from the panel in one batch.
                _contentPanel.Remove(removedControls);
            }

            // update group settings
            groupList.Clear();
            // The group's visible value, either copied from a selected group or taken from the
            // group base's default, is pushed onto every visual member so all members share it.
            string visible = group["visible"].Value;
            int numAudibleChildren = 0;
            FPAttribute property;
            foreach (FPComponent component in components)
            {
                // count non-visual children, the group is non-visual if all children are
                if (!component.IsVisual) numAudibleChildren++;

                groupList.Add(component.ID);
                controls.Add(component.ContentControl);

                // change groupid
                ChangeAttributeCommand(component.ID, "groupID", component.GroupID.ToString(), group.ID.ToString());
                component.GroupID = group.ID;

                if (component.IsVisual)
                {
                    // change visibility settings and record undo
                    property = component["visible"];
                    if (visible != property.Value)
                    {
                        //  change attribute: change visible attribute
                        ChangeAttributeCommand(component.ID, "visible", property.Value, visible);
                        property.Value = visible;
                    }
                }

                  // change locked settings
                property = component["locked"];
                // Any locked value other than "0" is recorded as a change from "1" to "0".
                if (property.Value != "0")
                {
                    ChangeAttributeCommand(component.ID, "locked", "1", "0");
                }

                // change collapsed settings
                property = component["collapsed"];
                // A member whose collapsed value is "0" is recorded as changing to "1".
                if (property.Value == "0")
                {
                    ChangeAttributeCommand(component.ID, "collapsed", "0", "1");
                }
                
                // The group starts at its earliest member. For example, members with timeIn 2 and
                // 5 give a group timeIn of 2.
                timeIn = Math.Min(timeIn, Decimal.Parse(component["timeIn"].Value, DecimalFormatInfo));

                // Once any member has a timeOut of 0 or less, the group's timeOut becomes 0 and
                // stays there. For example, members ending at 8 and 0 give 0, while members ending
                // at 8 and 12 give 12.
                if (timeOut != 0)
                {
                    decimal temp = Decimal.Parse(component["timeOut"].Value, DecimalFormatInfo);
                    if (temp > 0)
                    {
                        timeOut = Math.Max(timeOut, temp);
                    }
                    else
                    {
                        timeOut = 0;
                    }
                }
            }

            // The group is non-visual only when every member is non-visual. With no members at
            // all, both counts are 0, so this branch is taken as well.
            if (numAudibleChildren == components.Count)
            {
                group.IsVisual = false;
            }
            

            if (GroupChanged != null)
            {
                GroupChanged(true, group.ID, groupList.ToArray());
            }

            // The new group's XML is recorded as a GroupCommand in the same compound as the
            // dissolve and attribute commands above.
            UndoController.Do(new GroupCommand(_groupMenuItem.Text, NodeId, new[] { group.Xml }));

            // clear formatting informaion
            _formatControl.Reset();

            // adjust time_in/time_out as needed
            string strTimeIn = timeIn.ToString(DecimalFormatInfo);
            string strTimeOut = timeOut.ToString(DecimalFormatInfo);
            FPAttribute attr;
            // Every member is given the group's span so that the members share one timeIn and
            // timeOut. For example, a member running from 5 to 8 in a group spanning 2 to 0 is
            // recorded and set to 2 and 0.
            foreach (ContentControl control in controls)
            {
                attr = control.Component["timeIn"];
                if (attr.Value != strTimeIn)
                {
                    ChangeAttributeCommand(attr.Component.ID, attr.Name, attr.Value, strTimeIn);
                    attr.Value = strTimeIn;
                }

                attr = control.Component["timeOut"];
                if (attr.Value != strTimeOut)
                {
                    ChangeAttributeCommand(attr.Component.ID, attr.Name, attr.Value, strTimeOut);
                    attr.Value = strTimeOut;
                }
            }

            group["timeIn"].Value = strTimeIn;
            group["timeOut"].Value = strTimeOut;

            // The selection is cleared without further notification before the members' controls
            // leave the panel.
            DeselectAll(false);

            _contentPanel.Remove(controls);
            _contentPanel.ResumeControlsLayout();
            // Closes the compound opened at the top, so everything recorded since then is grouped
            // together.
            EndCompoundDo();

            // force creation of the group component
            _tempComponents.Add(group);
            // The new group is not placed in _components here. It is held in _tempComponents when
            // the page editor is asked to create it by ID and class path.
            _pageEditor.AS_CreateComponent(group.ID, String.Empty, group.Base.Component.ClassPath);
        }

        /// <summary>
        /// Dissolves every selected group. The group components are removed from the model and the
        /// page editor, and their children return to the panel as independent, selected components
        /// with no groupID.
        /// </summary>
        public void Ungroup()
        {
            if (!IsUngroupAllowed)
                return;

            BeginCompoundDo("Ungroup");
            _contentPanel.SuspendControlsLayout();

            List<FPComponent> groups = new List<FPComponent>();
            List<ContentControl> controls = new List<ContentControl>();
            List<ContentControl> removedControls = new List<ContentControl>(groups.Count);
            List<Guid> childComponentIds = new List<Guid>();
            List<string> groupXmlList = new List<string>();

            // remove group component
            foreach (FPComponent component in _selectedComponents)
            {
                if (DomainConstants.DefaultGroupComponentId.Equals(component.Base.ID))
                {
                    // Each removed group gives back one z-index slot.
                    _zIndex--;

                    removedControls.Add(component.ContentControl);
                    _components.Remove(component);
                    // The XML is read here, before ClearChildren below, so the recorded group
                    // still describes its children.
                    groupXmlList.Add(component.Xml);

                    removedControls.Add(component.ContentControl);
                    _pageEditor.AS_DestroyComponent(component.ID);

                    // These children are collected across all groups and later re-added to the
                    // panel and selected.
                    ContentControl[] children = component.ContentControl.Children;
                    controls.AddRange(children);
                    component.ContentControl.ClearChildren();
                    groups.Add(component);

                    childComponentIds.Clear();
                    foreach(ContentControl child in children)
                    {
                        childComponentIds.Add(child.Component.ID);
                    }

                    if (GroupChanged != null)
                    {
                        // Tells listeners that this group has lost the listed children.
                        GroupChanged(false, component.ID, childComponentIds.ToArray());
                    }
                }
            }
            // Clearing the selection first means only the freed children end up selected.
            DeselectAll(false);
            _contentPanel.Remove(removedControls);

            // create undo before adding each control
            UndoController.Do(new UngroupCommand(_groupMenuItem.Text, NodeId, groupXmlList.ToArray()));
            foreach (ContentControl child in controls)
            {
                // Each freed child gets an undo record for leaving its group, and is then selected
                // both here and in the page editor.
                ChangeAttributeCommand(child.Component.ID, "groupID", child.Component.GroupID.ToString(), string.Empty);
                child.Component.GroupID = Guid.Empty;
                child.Selected = true;
                AddToSelectedComponents(child.Component);
                _pageEditor.AS_AddToSelection(child.Component.ID);
            }

            // The format controls are refreshed from the new selection before the children's
            // controls are added back to the panel.
            _formatControl.UpdateControls(_selectedComponents);
            _contentPanel.AddRange(controls.ToArray());
            EndCompoundDo();

            _contentPanel.ResumeControlsLayout();
            // Raised after layout resumes, once the panel holds the freed children again.
            OnContentChanged();
        }

        /// <summary>
        /// Linear search that returns the first component whose Label equals label using an
        /// ordinal, case-sensitive comparison, or null when none matches.
        /// </summary>
        private FPComponent GetComponent(string label, List<FPComponent> components)
        {
            foreach (FPComponent component in components)
            {
                if (component.Label.Equals(label))
                {
                    return component;
                }
            }

            return null;
        }

        /// <summary>
        /// Turns clipboard or drag data into a PNG file in the temporary directory and inserts it
        /// as a graphic at location. The formats are tried in order: "image/png", "PNG", a Bitmap
        /// object, and finally the first listed format; the first one that produces a bitmap wins.
        /// </summary>
        private FPComponent pasteImage(IDataObject dataObj, Point location)
        {
            Bitmap bitmap = null;

            if (bitmap == null && dataObj.GetDataPresent("image/png"))
            {
                bitmap = new Bitmap((MemoryStream)(dataObj.GetData("image/png")));
            }

            if (bitmap == null && dataObj.GetDataPresent("PNG"))
            {
                bitmap = new Bitmap((MemoryStream)(dataObj.GetData("PNG")));
            }

            if (bitmap == null)
            {
                bitmap = dataObj.GetData(typeof(Bitmap)) as Bitmap;
            }

            if (bitmap == null)
            {
                // Last resort: the data of the first listed format is treated as a MemoryStream
                // holding image bytes.
                bitmap = new Bitmap((MemoryStream) dataObj.GetData(dataObj.GetFormats()[0]));
            }

            // save to file
            int counter                     = 1;

            // The counter stops at the first name not already known to the resource manager. For
            // example, if suffixes _1 and _2 exist, the file is saved with _3.png.
            string name                     = "Image_" + DateTime.Now.ToString("yyyy.MM.dd") + "_";
            while (ApplicationManager.ResourceManager.HasResource(name + counter + ".png"))
            {
                counter++;
            }

            name      = Path.Combine(FileManager.Current.TemporaryDirectory, name + counter + ".png");
            bitmap.Save(name, System.Drawing.Imaging.ImageFormat.Png);
            // The bitmap is disposed after saving; the insertion below works only from the file
            // path.
            bitmap.Dispose();

            return InsertGraphic(name, location);
        }

        /// <summary>
        /// Hit test that returns the top-most visual component under location that is showing at
        /// the page editor's current time, or null if there is none.
        /// </summary>
        private FPComponent GetComponent(List<FPComponent> components, Point location)
        {
            // get composite component to add to
            FPComponent parent = null;
            Rectangle bounds;
            int zIndex = -1;
            int currentZIndex;

            decimal currentTime = 0;
            // If the editor's time cannot be parsed, TryParse leaves currentTime at 0.
            decimal.TryParse(_pageEditor.AS_GetCurrentTime(), System.Globalization.NumberStyles.Number, DecimalFormatInfo, out currentTime);
            
            decimal timeIn;
            decimal timeOut;

            foreach (FPComponent component in components)
            {
                if (component.IsVisual)
                {
                    // get time
                    timeIn = Decimal.Parse(component["timeIn"].Value, DecimalFormatInfo);
                    timeOut = Decimal.Parse(component["timeOut"].Value, DecimalFormatInfo);

                    // A component is showing when timeIn is at or before the current time and
                    // timeOut is either 0 (open-ended) or later than it. For example, at time 4, a
                    // component spanning 3 to 0 qualifies but one spanning 3 to 4 does not.
                    if (timeIn <= currentTime)
                    {
                        if (timeOut == 0 || timeOut > currentTime)
                        {
                            bounds = new Rectangle(Int32.Parse(component["x"].Value),
                                                   Int32.Parse(component["y"].Value),
                                                   Int32.Parse(component["width"].Value),
                                                   Int32.Parse(component["height"].Value));

                            currentZIndex = Int32.Parse(component["z"].Value);
                            // The comparison is strict, so on equal z the earlier component in the
                            // list is kept. Starting zIndex at -1 lets a component with z 0 win.
                            if (bounds.Contains(location) && currentZIndex > zIndex)
                            {
                                parent = component;
                                zIndex = currentZIndex;
                            }
                        }
                    }
                }
            }
            return parent;
        }

        /// <summary>
        /// Handles files dropped or pasted at location. If a selected component under the point
        /// accepts them and the user agrees, they are pasted into it. Otherwise each file becomes a
        /// new component. When copy is set, the new components are passed to Copy afterwards.
        /// </summary>
        private void DropFiles(string[] files, Point location, bool isWebFileDrop, bool copy)
        {
            if (files == null ||files.Length < 1)
            {
                return;
            }

            // check to see if we are dragging files over a component that can paste files
            if (!location.Equals(_emptyPoint))
            {
                // Only selected components are considered as paste targets.
                FPComponent parent = GetComponent(_selectedComponents, location);
                if (parent != null)
                {
                    // For a web drop, files holds a file name followed by a URL (they are passed
                    // to DownloadFile in that order), so only the name is checked.
                    if (isWebFileDrop ? parent.IsPasteAllowed(new[] { files[0] }) : parent.IsPasteAllowed(files))
                    {
                        DialogResult result = MessageBox.Show(
                            ParentForm,
                                "Do you want to add this file to the selected Page element?\r\n" +
                                "Note: If the Page element can only contain one file, it will be replaced with the new one.",
                            "Update Page Element",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question);

                        // Answering No skips the paste, and the files fall through to be inserted
                        // as new components.
                        if (result == DialogResult.Yes)
                        {
                            if (isWebFileDrop)
                            {
                                string tmpFile = DownloadFile(StringUtils.ConvertToCompliancy(files[0]), files[1]);
                                if (!string.IsNullOrEmpty(tmpFile))
                                {
                                    files = new[] { tmpFile };
                                }
                                else
                                {
                                    // A failed or cancelled download ends the drop without
                                    // inserting anything.
                                    return;
                                }
                            }
                            parent.Paste(files);
                            return;
                        }
                    }
                }
            }

            FPComponent component;
            List<FPComponent> newComponents = new List<FPComponent>();

            if (isWebFileDrop)
            {
                string tmpFile = DownloadFile(StringUtils.ConvertToCompliancy(files[0]), files[1]);
                if (!string.IsNullOrEmpty(tmpFile))
                {
                    component = InsertComponent(tmpFile, location);
                    if (copy && component != null)
                    {
                        newComponents.Add(component);
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                int shiftFactor = 0;

                // Several files dropped with no location are placed starting at (10,10).
                if (files.Length > 1 && location.Equals(_emptyPoint))
                {
                    location = new Point(10, 10);
                }

                Point loc;

                // Counts the files that InsertComponent can handle. With more than one,
                // _multiSelection is set and _selectionCounter becomes count - 1; for example,
                // three images give 2.
                var count = 0;
                foreach(string filename in files)
                {
                    if (IsPasteAllowedFile(filename))
                        count++;
                }
                if (count > 1)
                {
                    _multiSelection = true;
                    _selectionCounter = count - 1;
                }

                foreach (string file in files)
                {
                    // Each file is placed diagonally below the previous one. For example, three
                    // images dropped at (100,100) land at (100,100), (150,150) and (200,200). Only
                    // visual components advance the offset, so an audio file in between does not.
                    loc = new Point(location.X + shiftFactor, location.Y + shiftFactor);
                    component = InsertComponent(file, loc);
                    if (component != null)
                    {
                        if(component.IsVisual)
                            shiftFactor += 50;
                        if (copy)
                        {
                            newComponents.Add(component);
                        }
                    }
                }
            }

            // Copy receives only the components that were actually created.
            if (copy)
            {
                Copy(newComponents, false);
            }
        }

        /// <summary>
        /// Creates a component from a file, chosen by its lower-cased extension. Returns null for a
        /// null or empty name, a missing or unknown extension, or an unreadable text file.
        /// </summary>
        private FPComponent InsertComponent(string file, Point location)
        {
            FPComponent component = null;
            if (!String.IsNullOrEmpty(file))
            {
                string extension = Path.GetExtension(file);
                if (!String.IsNullOrEmpty(extension))
                {
                    extension = extension.ToLower();
                    // The filters are checked in this order, so an extension listed in more than
                    // one filter goes to the first matching branch.
                    if (FileFilters.Values(FileFilter.GraphicFiles).Contains(extension))
                    {
                        component = InsertGraphic(file, location);
                    }
                    else if (FileFilters.Values(FileFilter.AudioFiles).Contains(extension))
                    {
                        // Audio is inserted without a location.
                        component = InsertAudio(file);
                    }
                    else if (FileFilters.Values(FileFilter.VideoFiles).Contains(extension))
                    {
                        component = InsertVideo(file, location);
                    }
                    else if (FileFilters.Values(FileFilter.FlashFiles).Contains(extension))
                    {
                        component = InsertFlash(file, location);  
                    }
                    else if (file.EndsWith(".txt", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Any failure while reading the text file is swallowed, and the method
                        // returns null.
                        try
                        {
                            StreamReader sr = new StreamReader(file);
                            string text = sr.ReadToEnd();
                            sr.Close();
                            component = InsertText(text, location);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            return component;
        }

        /// <summary>
        /// Uses the same extension checks as InsertComponent, so both must change together.
        /// DropFiles relies on this to predict how many files will be inserted.
        /// </summary>
        private bool IsPasteAllowedFile(string file)
        {
            if (!String.IsNullOrEmpty(file))
            {
                string extension = Path.GetExtension(file);
                if (!String.IsNullOrEmpty(extension))
                {
                    extension = extension.ToLower();
                    if (FileFilters.Values(FileFilter.GraphicFiles).Contains(extension))
                    {
                        return true;
                    }
                    if (FileFilters.Values(FileFilter.AudioFiles).Contains(extension))
                    {
                        return true;
                    }
                    if (FileFilters.Values(FileFilter.VideoFiles).Contains(extension))
                    {
                        return true;
                    }
                    if (FileFilters.Values(FileFilter.FlashFiles).Contains(extension))
                    {
                        return true;
                    }
                    if (file.EndsWith(".txt", StringComparison.CurrentCultureIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Downloads url into a folder chosen by the file's kind. Returns the saved path, or null
        /// on cancel, failure or an empty file. When the download only duplicates an existing file
        /// of the same name, that existing path is returned instead.
        /// </summary>
        public string DownloadFile(string fileName, string url)
        {
            Cursor.Current = Cursors.WaitCursor;

            string savePath;
            // The extension is lower-cased, and this lower-cased form is also used when building
            // renamed copies.
            string extension = Path.GetExtension(fileName).ToLower();

            if (FileFilters.Values(FileFilter.GraphicFiles).Contains(extension))
            {
                savePath = ApplicationManager.GetValue("UserPreferences.LastSearchedImagePath").ToString();
            }
            else if (FileFilters.Values(FileFilter.VideoFiles).Contains(extension))
            {
                savePath = ApplicationManager.GetValue("UserPreferences.LastSearchedVideoPath").ToString();
            }
            else if (FileFilters.Values(FileFilter.AudioFiles).Contains(extension))
            {
                savePath = ApplicationManager.GetValue("UserPreferences.LastSearchedAudioPath").ToString();
            }
            else
            {
                // Any other extension, including Flash files, goes to the default document
                // location.
                savePath = ApplicationManager.GetValue("UserPreferences.DefaultDocumentLocation").ToString();
            }

            // The remembered folder falls back to the system's pictures, music or documents
            // folder, which a new user's home may not hold yet; the download cannot write into a
            // missing folder.
            Directory.CreateDirectory(savePath);
            var tmpPath = Path.Combine(savePath, fileName);
            var saveTo = tmpPath;
            var count = 2;
            // Appends (2), (3) and so on until the name is free. For example, if photo.jpg and
            // photo(2).jpg exist, the download is saved as photo(3).jpg.
            while (File.Exists(tmpPath))
            {
                tmpPath = Path.Combine(savePath, Path.GetFileNameWithoutExtension(fileName) + "(" + count++ + ")" + extension);
            }

            DownloadProgressForm dlg = new DownloadProgressForm();
            dlg.DownloadURL = url;
            dlg.SaveTo = tmpPath;
            dlg.Title = fileName;
            dlg.Message = string.Format("Downloading file \"{0}\" ...", fileName);

            try {
                dlg.ShowDownload();
                // A cancelled download, a missing file or a zero-length file all return null.
                if (dlg.Canceled || !File.Exists(tmpPath) || new FileInfo(tmpPath).Length <= 0)
                {
                    tmpPath = null;
                    return tmpPath;
                }
            }
            catch (Exception ex)
            {
                // An exception is shown to the user as an error, and null is returned.
                Belnotro.UIComponents.View.CustomControls.Announcer.AnnounceError(ex.Message, "Error");
                return null;
            }

            Cursor.Current = Cursors.Default;

            // When a numbered copy was needed but FileUtil.FilesEqual reports it equal to the
            // unnumbered file, the copy is deleted and the existing file is returned.
            if (!tmpPath.Equals(saveTo, StringComparison.InvariantCultureIgnoreCase))
            {
                if (FileUtil.FilesEqual(tmpPath, saveTo))
                {
                    File.Delete(tmpPath);
                    tmpPath = saveTo;
                }
            }
            return tmpPath;
        }

        /// <summary>
        /// Wraps value in CDATA start and end markers.
        /// </summary>
        private static string CData(string value)
        {
            return "<![CDATA[" + value + "]]>";
        }

        /// <summary>
        /// Finds the latest end time of effect-driven audio and video components in page XML,
        /// reading media lengths from resourcesDir. Returns 0 when no component qualifies.
        /// </summary>
        public static double GetTotalMediaTime(string pageXml, string resourcesDir)
        {
            double totalTime = 0.0;
            XmlDocument document = new XmlDocument();
            document.LoadXml(pageXml);

            Guid baseId = DomainConstants.DefaultAudioComponentId;
            // Guid.ToString gives the lower-case hyphenated form, and baseID attributes are
            // compared against it exactly.
            string audioBaseId = baseId.ToString();

            baseId = DomainConstants.DefaultVideoComponentId;
            string videoBaseId = baseId.ToString();

            string sourcePath;
            int loop;
            bool infinite;
            double timeIn;
            double timeOut;
            double duration;

            foreach (XmlNode node in document.GetElementsByTagName("Component"))
            {
                string nodeId = node.Attributes["baseID"].Value;
                if (nodeId.Equals(audioBaseId) || nodeId.Equals(videoBaseId))
                {
                    if ("true".Equals(node.Attributes["effectDriven"].Value, StringComparison.CurrentCultureIgnoreCase))
                    {
                        sourcePath = null;
                        loop = 0;
                        infinite = false;
                        foreach (XmlNode property in node["PropertyGroup"].ChildNodes)
                        {
                            if ("source".Equals(property.Attributes["name"].Value))
                            {
                                // A property's value is read from the text node of its first child
                                // element.
                                sourcePath = property.FirstChild.FirstChild.Value;
                            }
                            else if ("loop".Equals(property.Attributes["name"].Value))
                            {
                                loop = int.Parse(property.FirstChild.FirstChild.Value);
                            }
                            else if ("infiniteLoop".Equals(property.Attributes["name"].Value))
                            {
                                infinite = "true".Equals(property.FirstChild.FirstChild.Value, StringComparison.InvariantCultureIgnoreCase);
                            }
                        }

                        if (!String.IsNullOrEmpty(sourcePath))
                        {
                            timeIn = 0;
                            timeOut = 0;
                            duration = 0;
                            timeIn = Double.Parse(node.Attributes["timeIn"].Value, DecimalFormatInfo);
                            timeOut = Double.Parse(node.Attributes["timeOut"].Value, DecimalFormatInfo);

                            // A positive timeOut gives the span directly. Otherwise, the media
                            // file's own length is used unless the component loops forever, in
                            // which case it adds nothing.
                            if (timeOut > 0)
                            {
                                duration = timeOut - timeIn;
                            }
                            else if (!infinite) // get duration
                            {
                                duration = AVTools.GetDuration(Path.Combine(resourcesDir, sourcePath));
                            }

                            if (duration > 0)
                            {
                                // End time is timeIn plus one pass per loop plus the first. For
                                // example, timeIn 2, a 10-second file and loop 1 give 22; timeIn
                                // 1, timeOut 5 and loop 2 give 1 + 4 × 3 = 13.
                                totalTime = Math.Max((timeIn + duration * (loop + 1)), totalTime);
                            }
                        }
                    }
                }
            }

            return totalTime;
        }

        /// <summary>
        /// Works out the page's running time from the live effect-driven components. Unlike
        /// GetTotalMediaTime, it also counts sound effects and non-media components.
        /// </summary>
        public double GetTotalPageTime()
        {
            double totalTime = 0.0;
            Guid baseId = DomainConstants.DefaultAudioComponentId;
            Guid soundFxBaseId = DomainConstants.DefaultSoundEffectComponentId;
            Guid videoBaseId = DomainConstants.DefaultVideoComponentId;

            string sourcePath;
            int loop;
            bool infinite;
            double timeIn;
            double timeOut;
            double duration;
            
            foreach (FPComponent component in _components)
            {
                if ("true".Equals(component["effectDriven"].Value, StringComparison.InvariantCultureIgnoreCase))
                {
                    timeIn = Double.Parse(component["timeIn"].Value, DecimalFormatInfo);
                    timeOut = Double.Parse(component["timeOut"].Value, DecimalFormatInfo);

                    // A fixed timeOut is taken as the component's end as it stands, without
                    // multiplying by loops.
                    if (timeOut > 0)
                    {
                        totalTime = Math.Max(timeOut, totalTime);
                        continue;
                    }

                    if (component.Base.ID.Equals(baseId) || component.Base.ID.Equals(soundFxBaseId) || component.Base.ID.Equals(videoBaseId))
                    {
                        sourcePath = component.GetProperty("source").Value;
                        loop = 0;
                        infinite = false;
                        Property property = component.GetProperty("loop");
                        if(property != null)
                        {
                            loop =  Int32.Parse(property.Value);
                        }

                        property = component.GetProperty("infiniteLoop");
                        if (property != null)
                        {
                            infinite = "true".Equals(property.Value, StringComparison.InvariantCultureIgnoreCase);
                        }

                        if (!String.IsNullOrEmpty(sourcePath) && !infinite)
                        {
                            // The stored resource is locked to a file only long enough to read its
                            // duration.
                            BinaryReference reference =
                                MemoryStorage.Current[Path.Combine("resources", sourcePath)];
                            string tempFile = reference.LockFile();
                            duration = AVTools.GetDuration(tempFile);
                            reference.UnlockFile();

                            if (duration > 0)
                            {
                                // For example, timeIn 3, a 4-second clip and loop 2 give 3 + 4 × 3
                                // = 15.
                                totalTime = Math.Max((timeIn + duration * (loop + 1)), totalTime);
                                continue;
                            }
                        }
                    }
                    
                    // Components with no usable duration still extend the page to at least their
                    // timeIn.
                    totalTime = Math.Max(timeIn, totalTime);
                }
            }

            return totalTime;
        }

        /// <summary>
        /// A label change re-sorts the content and then raises the content-changed notification.
        /// </summary>
        internal void ComponentLabelChanged(FPComponent component)
        {
            SortContent();
            OnContentChanged();
        }

        #endregion

        #region IRecord

        /// <summary>
        /// Opens the recording dialog modally, passing a null file path; the using block disposes
        /// the dialog when it closes.
        /// </summary>
        public void RecordAudio()
        {
            string tempFile = null;
            using(AudioRecordingAndTimerControl audioRecordAndTimerDialog = new AudioRecordingAndTimerControl(tempFile))
            audioRecordAndTimerDialog.ShowDialog();
        }

        #endregion

        #region IUndoRedo

        /// <summary>
        /// Records an attribute change for undo. Callers in this file assign the new value
        /// themselves right after calling this.
        /// </summary>
        internal void ChangeAttributeCommand(Guid componentId, string name, string originalValue, string newValue)
        {
            if (!Busy && !InUndoRedo && !UndoRedoPaused)
            {
                ChangeAttributeCommand command = new ChangeAttributeCommand("Update Component", NodeId, componentId, name,
                                                                            originalValue, newValue);
                UndoController.Do(command);
            }
        }

        internal void ChangePropertyCommand(Guid componentId, Guid parentGroupId,  string name, string[] originalValues, string[] newValues)
        {
            if (!Busy && !InUndoRedo && !UndoRedoPaused)
            {
                ChangePropertyCommand command = new ChangePropertyCommand("Update Component", NodeId, componentId, parentGroupId, name,
                                                                          originalValues, newValues);
                UndoController.Do(command);
            }
        }

        internal void ChangeEffectPropertyCommand(FPEffect effect, string name, string originalValue, string newValue)
        {
            if (!Busy && !InUndoRedo && !UndoRedoPaused)
            {
                ChangeEffectPropertyCommand command = new ChangeEffectPropertyCommand("Update Component", NodeId, effect,
                                                                                      name, originalValue, newValue);
                UndoController.Do(command);
            }
        }
          
        /// <summary>
        /// BeginCompoundDo and EndCompoundDo test the same three flags separately, so those flags
        /// must keep their values between a paired call; otherwise a compound is opened without
        /// being closed, or closed without being opened.
        /// </summary>
        internal void BeginCompoundDo(string actionText)
        {
            if (!Busy && !InUndoRedo && !UndoRedoPaused)
            {
                UndoController.BeginCompoundDo(new PageEditorCompoundUndo(actionText, NodeId));
            }
        }

        internal void EndCompoundDo()
        {
            if (!Busy && !InUndoRedo && !UndoRedoPaused)
            {
                UndoController.EndCompoundDo();
            }
        }
        #endregion

        #region Helper

        /// <summary>
        /// Shrinks a size larger than 800×600 to fit 752×564 while keeping its aspect ratio. For
        /// example, 1600×900 (wider than 4:3) becomes 752×423, 900×1200 becomes 423×564, and
        /// 810×600 becomes 752×557.
        /// </summary>
        private Size GetBestFitToPage(Size size)
        {
            if (size.Width > 800 ||
                size.Height > 600)
            {
                Size max = new Size(752,
                                    564);
                int width, height;
                double aspect = (double) size.Width/size.Height;
                if (aspect < (double) max.Width/max.Height)
                {
                    height = max.Height;
                    width  = Convert.ToInt32(height*aspect);
                }
                else
                {
                    width   = max.Width;
                    height  = Convert.ToInt32(width/aspect);
                }

                return new Size(width, height);
            }

            return size;
        }

        /// <summary>
        /// Depth-first search that collects editable, visible text boxes. The search does not
        /// descend into a text box's own children.
        /// </summary>
        private void FindTextControls(FPControl control, List<TextBoxControl> list)
        {
            TextBoxControl textControl = control as TextBoxControl;
            if(textControl != null)
            {
                if(!textControl.ReadOnly && !textControl.Hidden)
                {
                    list.Add(textControl);
                }
                return;
            }

            foreach (FPControl child in control.Children)
            {
                FindTextControls(child, list);
            }
        }

        /// <summary>
        /// Gets a read-only collection of text fields.
        /// </summary>
        public ReadOnlyCollection<TextField> GetTextFields()
        {
            List<TextField> fields = new List<TextField>();
            List<TextBoxControl> textControls = new List<TextBoxControl>();
            foreach(FPComponent component in _components)
            {
                foreach (FPControl control in component.ContentControl.ContentFBControls)
                {
                    // textControls gathers only this component's text boxes, so each field is
                    // paired with the component that holds it.
                    FindTextControls(control, textControls);
                }

                foreach (TextBoxControl control in textControls)
                {
                    fields.Add(new TextField(
                        NodeId,
                        component.ID, 
                        control.ID, 
                        control.Text, 
                        component.ContentControl.Locked, 
                        control.TextBox));
                }

                // Cleared after each component so no text box is listed twice.
                textControls.Clear();
            }

            return fields.AsReadOnly();
        }

        /// <summary>
        /// Selects text in page editor content.
        /// </summary>
        public void SelectText(TextField textField)
        {
            // Switches to the Content tab, makes the field's component the only selection, and
            // highlights the field's character range. It does nothing if the component or the text
            // box is no longer found.
            FPComponent component = GetComponent(textField.ComponentId, _components);
            if(component != null)
            {
                TextBoxControl control =
                    ControlBuilder.GetControlByID(textField.ControlId, component.ContentControl.ContentFBControls) as
                    TextBoxControl;
                if(control != null)
                {
                    ApplicationManager.SendCommand(SendCommand.SelectTab, new object[] {"Content"});
                    ReplaceSelection(component);
                    control.Focus();
                    control.SelectText(textField.StartIndex, textField.Length);
                }
            }
        }

        /// <summary>
        /// Updates the text field and returns an updated field.
        /// </summary>
        public TextField UpdateTextField(TextField textField)
        {
            // Builds a fresh field from the control's current text and keeps the IsLocked flag
            // from the input. Returns null when the component or text box is gone.
            TextField field = null;
            FPComponent component = GetComponent(textField.ComponentId, _components);
            if(component != null)
            {
                TextBoxControl control =
                    ControlBuilder.GetControlByID(textField.ControlId, component.ContentControl.ContentFBControls) as
                    TextBoxControl;

                if(control != null)
                {
                    field = new TextField(
                        NodeId, 
                        textField.ComponentId, 
                        textField.ControlId, 
                        control.Text, 
                        textField.IsLocked,
                        control.TextBox);
                }
            }
            return field;
        }

        /// <summary>
        /// Switches to the Content tab, marks the component's control selected, and writes NewValue
        /// into the text box.
        /// </summary>
        public void ReplaceText(TextField textField)
        {
            FPComponent component = GetComponent(textField.ComponentId, _components);
            if (component != null)
            {
                TextBoxControl control =
                    ControlBuilder.GetControlByID(textField.ControlId, component.ContentControl.ContentFBControls) as
                    TextBoxControl;
                if (control != null)
                {
                    ApplicationManager.SendCommand(SendCommand.SelectTab, new object[] { "Content" });
                    component.ContentControl.Selected = true;
                    control.Focus();
                    control.Text = textField.NewValue;
                }
            }
        }

        /// <summary>
        /// Gets a read-only collection of page text field values.
        /// </summary>
        public ReadOnlyCollection<string> GetPageTextFields(string pageXml)
        {
            // Lists the distinct, non-empty text values held by editable, visible TextBox
            // properties in the given page XML, in order of first appearance. A null or empty
            // pageXml gives an empty list.
            List<string> fields = new List<string>();
            if (!string.IsNullOrEmpty(pageXml))
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(pageXml);

                FPComponentBase polyComponent;
                FPComponentControl control;
                string path;
                foreach (XmlElement component in document.GetElementsByTagName("Component"))
                {
                    // new Guid throws on a malformed baseID. A base that GetBaseComponent cannot
                    // find is skipped.
                    polyComponent =
                        GetBaseComponent(new Guid(component.Attributes["baseID"].Value));

                    if (polyComponent != null)
                    {
                        foreach (XmlNode node in component.GetElementsByTagName("Property"))
                        {
                            control = polyComponent.GetControlByPath(FPComponentBase.GetPath(node));
                            // Only visible TextBox controls whose ReadOnly value is not "true" (in
                            // any letter case) count.
                            if (control != null && !control.Hidden &&
                                "TextBox".Equals(control.Name) &&
                                !"true".Equals(control["ReadOnly"], StringComparison.CurrentCultureIgnoreCase))
                            {
                                // The variable named path holds the text value of the property's
                                // first child element; duplicates are added only once.
                                path = node.FirstChild.FirstChild.Value;
                                if (!string.IsNullOrEmpty(path))
                                {
                                    if (!fields.Contains(path))
                                        fields.Add(path);
                                }
                            }
                        }
                    }
                }
            }

            return fields.AsReadOnly();
        }
        #endregion
    }
}
