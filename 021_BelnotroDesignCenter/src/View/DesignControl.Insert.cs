/*
 * Creates the design components a user can add to a page: text, graphics, MP3 audio, sound
 * effects, videos and SWF movies. The parameterless and Point overloads show a file dialog that
 * reopens until the user cancels or picks a file whose extension matches the filter, then pass the
 * path to a file-based overload. Each file-based overload checks LoadingModel and the session's
 * AddComponent permission, builds an FPComponent from the matching base component and writes its
 * source, position, size and timeIn. It then adds the component to _tempComponents and records an
 * InsertComponentCommand unless InUndoRedo or UndoRedoPaused is set. The media overloads copy the
 * file in through AddResource inside a compound undo, which is rolled back when no component was
 * committed. ReorderControls and CompareComponent handle depth sorting of the content controls,
 * using a lock and a skip counter.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Xml;
using System.Windows.Forms;

using Belnotro.SessionTracking;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.DesignCenter.Management;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.PageEditor;
using Belnotro.Domain.Management;
using Belnotro.Media;
using Belnotro.UndoRedo;
using Belnotro.Utils;
using Belnotro.Utils.Audio;

using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.DesignCenter.View
{
    /// <summary>
    /// This is the design area of Design Elements in the new Design Center.  It used to 
    /// be the main user control in the Design Center, but has since been moved inside
    /// another User Control that contains it and other mini-views, like History.
    /// </summary>
    public partial class DesignControl : UserControl
    {
        #region Create Components
        /// <summary>
        /// Wraps the insert image calls into one control for bringing up the dialog
        /// </summary>
        public void InsertMedia()
        {
            // Returns at once while LoadingModel is set, so no dialog opens and nothing is
            // inserted until loading has finished.
            if (LoadingModel)
            {
                return;
            }
            // The dialog is created before the try so that the finally can dispose it on every way
            // out, including the return taken on Cancel inside the loop.
            OpenFileDialog openDialog = new OpenFileDialog();
            try
            {
                // The filter offers every supported insert type at once, and the extension of the
                // chosen file then decides which specific insert method runs.
                openDialog.Filter = FileFilters.Values(FileFilter.SupportedInsertTypes);
                // The loop reopens the same dialog after an unrecognized file so the user can pick
                // again. Only a recognized type or Cancel ends it.
                bool keepLoop = true;
                while (keepLoop)
                {
                    if (openDialog.ShowDialog(this.ParentForm) != DialogResult.Cancel)
                    {
                        keepLoop = false; //ok, we have something, kill the loop
                        // The extension is lower-cased before the lookups below, e.g. "Photo.PNG"
                        // yields ".png". A name with no extension gives an empty string and goes
                        // to the warning in the else branch.
                        string ext = Path.GetExtension(openDialog.FileName).ToLower();
                        if (!String.IsNullOrEmpty(ext))
                        {
                            // Types are tested in the order image, sound effect, video, SWF, and
                            // the first match wins. Each test is a substring search for the
                            // extension inside that type's filter string.
                            if (FileFilters.Values(FileFilter.Image).Contains(ext))
                            {
                                InsertGraphic(openDialog.FileName);
                            }
                            else if (FileFilters.Values(FileFilter.SoundEffect).Contains(ext))
                            {
                                // Sound-effect files are passed to InsertAudio, not
                                // InsertSoundEffect, so this route creates an audio component, and
                                // that overload accepts only an .mp3 extension.
                                InsertAudio(openDialog.FileName);
                            }
                            else if (FileFilters.Values(FileFilter.Video).Contains(ext))
                            {
                                InsertVideo(openDialog.FileName);
                            }
                            else if (FileFilters.Values(FileFilter.Flash).Contains(ext))
                            {
                                InsertFlash(openDialog.FileName);
                            }
                            else
                            {
                                // An extension that is in none of the filters shows a warning and
                                // sets keepLoop back to true, so the dialog opens again.
                                Announcer.AnnounceExclamation(String.Format("\"{0}\" is not a valid file type.", Path.GetFileName(openDialog.FileName)), "Unknown file type");
                                keepLoop = true; //sorry doesn't look like it was a valid file type, try again
                            }
                        }
                        else
                        {
                            Announcer.AnnounceExclamation(String.Format("\"{0}\" is not a valid file type.", Path.GetFileName(openDialog.FileName)), "Unknown file type");
                            keepLoop = true; //sorry doesn't look like it was a valid file type, try again
                        }
                    }
                    else
                    {
                        //user bailed, kill the damn thing
                        return;
                    }
                }
            }
            finally
            {
                openDialog.Dispose();
            }
        }

        /// <summary>
        /// Inserts text into the Design Area
        /// </summary>
        public void InsertText()
        {
            // _emptyPoint means no location was given, so the x and y properties are left as the
            // new component sets them.
            InsertText(_emptyPoint);
        }

        /// <summary>
        /// handles inserting text at a specified location, might be an undo/redo
        /// </summary>
        /// <param name="location"></param>
        public void InsertText(Point location)
        {
            // Returns without inserting while LoadingModel is set.
            if (LoadingModel)
            {
                return;
            }
            // Asks the session service whether AddComponent is allowed for the default text
            // component id. If it is refused, nothing is created and no undo entry is recorded.
            if (!SessionOperationService.Instance.PerformUserOp("AddComponent", DomainConstants.DefaultTextComponentId.ToString()))
            {
                return;
            }
            // Looks up the base component for text. If none is found, the method does nothing
            // else.
            FPComponentBase b = GetBaseComponent(DomainConstants.DefaultTextComponentId);

            if (b != null)
            {
                Busy = true;
                // The new component is built from the base component, and resource statuses are
                // set up before any property is written.
                FPComponent component = new FPComponent(b);

                //set up the ResourceStatuses of this component first
                AddUsedResources(component);

                // Only a real location overrides the position. Coordinates are stored as strings,
                // e.g. Point(120, 45) writes x = "120" and y = "45".
                if (!location.Equals(_emptyPoint))
                {
                    component["x"].Value = location.X.ToString();
                    component["y"].Value = location.Y.ToString();
                }

                // timeIn takes the current time reported by the page editor, so the component
                // starts at the time the editor is showing.
                component["timeIn"].Value = this._pageEditor.AS_GetCurrentTime();

                // The colour from FontControl is applied only when the component defines an
                // FBFontColor property. Otherwise this step is skipped.
                Property textColor = component.GetProperty("FBFontColor");
                if (textColor != null)
                {
                        textColor.Value = FontControl.FontColor;
                }
                UpdateLabel(component);
                // The component goes into _tempComponents. Unlike the media inserts, no
                // AS_CreateComponent call follows for text; the font loading below comes next
                // instead.
                _tempComponents.Add(component);

                //added to get undos/redos right with memory management
                Property[] fonts = component.GetAllProperties(DataType.Font);
                // _fontLoadCounter is set to the number of font properties before any LoadFont
                // call, e.g. a component with two font properties sets it to 2 and then calls
                // LoadFont twice.
                _fontLoadCounter = fonts.Length;
                foreach (Property fontProp in fonts)
                {
                    LoadFont(fontProp.Value);
                }

                ApplicationManager.SendCommand(SendCommand.Command, "Format");
                // The undo command is recorded only for a fresh user action. If an insert replayed
                // by undo/redo, or run while undo is paused, also recorded one, a second insert
                // entry would be pushed.
                if (!InUndoRedo && !UndoRedoPaused)
                {
                    // The command receives the component's Xml after every property above has been
                    // set, together with this page's NodeId.
                    InsertComponentCommand undo = new InsertComponentCommand("Insert Text", this.NodeId, component.Xml);
                    UndoController.Do(undo);
                }
            }
        }

        /// <summary>
        /// inserts a text block, this form is called during paste operations
        /// </summary>
        /// <param name="text"></param>
        /// <param name="location"></param>
        /// <returns></returns>
        private FPComponent InsertText(string text, Point location)
        {
            //wrap this in a domain check
            if (!SessionOperationService.Instance.PerformUserOp("AddComponent", DomainConstants.DefaultTextComponentId.ToString()))
            {
                // Returns null instead of throwing when the operation is refused, so a paste
                // caller can tell that nothing was inserted.
                return null;
            }

            // Unlike the public overload, this one does not check LoadingModel. It starts from the
            // permission check above.
            FPComponent component = null;
            FPComponentBase b = GetBaseComponent(DomainConstants.DefaultTextComponentId);
            // Null or empty text, or a missing base component, returns null and builds nothing.
            if (!String.IsNullOrEmpty(text) && (b != null))
            {
                Busy = true;
                // Apart from writing the text into FBText through the component's Group, the steps
                // match InsertText(Point): resources, position, timeIn, colour, label, fonts,
                // Format command and undo.
                component = new FPComponent(b);

                //set up the ResourceStatuses of this component first
                AddUsedResources(component);

                if (!location.Equals(_emptyPoint))
                {
                    component["x"].Value = location.X.ToString();
                    component["y"].Value = location.Y.ToString();
                }

                //set the text
                component.Group.GetProperty("FBText").Value = text;

                component["timeIn"].Value = this._pageEditor.AS_GetCurrentTime();

                Property textColor = component.GetProperty("FBFontColor");
                if (textColor != null)
                {
                    textColor.Value = FontControl.FontColor;
                }
                UpdateLabel(component);
                _tempComponents.Add(component);

                //added to get undos/redos right with memory management
                Property[] fonts = component.GetAllProperties(DataType.Font);
                _fontLoadCounter = fonts.Length;
                foreach (Property fontProp in fonts)
                {
                    LoadFont(fontProp.Value);
                }

                ApplicationManager.SendCommand(SendCommand.Command, "Format");
                
                if (!InUndoRedo && !UndoRedoPaused)
                {
                    InsertComponentCommand undo = new InsertComponentCommand("Insert Text", this.NodeId, component.Xml);
                    UndoController.Do(undo);
                }
            }
            // Returns the new component, or null when the text was empty or no base component was
            // found.
            return component;
        }

        /// <summary>
        /// Inserts a graphic into the Design Area
        /// </summary>
        public void InsertGraphic()
        {
            // Passes _emptyPoint, so a graphic picked through the dialog keeps the position its
            // component gives it.
            InsertGraphic(_emptyPoint);
        }

        /// <summary>
        /// Inserts a graphic into the Design Area at a specified location
        /// </summary>
        /// <param name="location"></param>
        public void InsertGraphic(Point location)
        {
            if (LoadingModel)
            {
                return;
            }
            // The dialog shows only image types and opens in CurrentGraphicDir, which is updated
            // each time a file is accepted.
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = FileFilters.Values(FileFilter.Image);
            openDialog.InitialDirectory = CurrentGraphicDir;
            bool keepLoop = true;
            while (keepLoop)
            {
                if (openDialog.ShowDialog(this.ParentForm) != DialogResult.Cancel)
                {
                    // The lower-cased extension is accepted if it occurs anywhere in the filter
                    // string, e.g. ".jpg" is found inside a filter text that lists it.
                    if (openDialog.Filter.Contains(Path.GetExtension(openDialog.FileName).ToLower()))
                    {
                        keepLoop = false;
                        // The chosen folder is remembered so that the next graphic dialog opens
                        // there.
                        CurrentGraphicDir = Path.GetDirectoryName(openDialog.FileName);
                        // Calls the overload that resizes the image to fit, and does not use the
                        // component it returns.
                        InsertGraphic(openDialog.FileName, location);
                    }
                    else
                    {
                        Announcer.AnnounceExclamation(String.Format("\"{0}\" is not a valid file type.", Path.GetFileName(openDialog.FileName)), "Unknown file type");
                        keepLoop = true;
                    }
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Overload chain: no location becomes _emptyPoint, and the next overload turns
        /// resize-to-fit on.
        /// </summary>
        private FPComponent InsertGraphic(string filePath)
        {
            return InsertGraphic(filePath, _emptyPoint);
        }

        private FPComponent InsertGraphic(string filePath, Point location)
        {
            return InsertGraphic(filePath, location, true);
        }

        /// <summary>
        /// Inserts an image file as a graphic component. Returns null while loading, when refused,
        /// for an empty path or missing base, for an unreadable image, or when AddResource gives no
        /// name.
        /// </summary>
        private FPComponent InsertGraphic(string filePath, Point location, bool resizeToFit)
        {
            if (LoadingModel)
            {
                return null;
            }
            if (!SessionOperationService.Instance.PerformUserOp("AddComponent", DomainConstants.DefaultGraphicComponentId.ToString()))
            {
                return null;
            }
            FPComponent component = null;
            FPComponentBase b = GetBaseComponent(DomainConstants.DefaultGraphicComponentId);
            if (!String.IsNullOrEmpty(filePath) && (b != null))
            {
                Bitmap image = null;
                bool committed = false;
                try
                {
                    // The image is opened only to read its size and is disposed straight away, so
                    // GDI+ does not keep the file locked while it is copied into the resources. An
                    // unreadable file makes this constructor throw ArgumentException, which is
                    // handled below.
                    image = new Bitmap(filePath);
                    // With resizeToFit the size comes from GetBestFitToPage. Otherwise the image's
                    // own pixel size is kept, e.g. a 640x480 image stays 640x480.
                    Size size = resizeToFit ? GetBestFitToPage(image.Size) : image.Size;
                    image.Dispose();
                    // Setting image to null stops the finally block from disposing it a second
                    // time.
                    image = null;

                    // The compound undo is opened before AddResource, so the resource addition and
                    // the insert command are grouped and can be rolled back together.
                    if (!InUndoRedo && !UndoRedoPaused)
                    {
                        UndoController.BeginCompoundDo(new PageEditorCompoundUndo("Insert Graphic", NodeId));
                    }

                    // Files ending in .bmp, in any letter case, are converted by
                    // ConvertBitmapToJpg and added under the same base name with .jpg, e.g.
                    // "logo.BMP" is added as "logo.jpg". All other images are added as they are.
                    string fileToUse;
                    // this is a specific issue that doesn't quite work right.  Details:
                    // http://forums.adobe.com/thread/680523?tstart=0
                    if (filePath.EndsWith(".bmp", StringComparison.CurrentCultureIgnoreCase))
                    {
                        //convert the bitmap to a jpg
                        var ms = ConvertBitmapToJpg(filePath);
                        // AddResource gets the new name and the converted data. The name it
                        // returns is what the source property stores.
                        fileToUse = AddResource(Path.GetFileNameWithoutExtension(filePath) + ".jpg", ms);
                    }
                    else
                    {
                        //add the file directly
                        fileToUse = AddResource(filePath);
                    }

                    // An empty name from AddResource means no component is built. committed stays
                    // false, and the finally block rolls back the compound undo.
                    if (!String.IsNullOrEmpty(fileToUse))
                    {
                        Busy = true;
                        component = new FPComponent(b);

                        //set up the ResourceStatuses of this component first
                        AddUsedResources(component);

                        // source holds the name AddResource returned, not the original path.
                        component.Group.GetProperty("source").Value = fileToUse;

                        if (!location.Equals(_emptyPoint))
                        {
                            component["x"].Value = location.X.ToString();
                            component["y"].Value = location.Y.ToString();
                        }
                        // Graphics always get width and height, taken from the size computed
                        // before the file was added.
                        component["width"].Value = size.Width.ToString();
                        component["height"].Value = size.Height.ToString();
                        component["timeIn"].Value = this._pageEditor.AS_GetCurrentTime();
                        UpdateLabel(component);

                        _tempComponents.Add(component);
                        // The page editor is asked to create the component from its ID, the base
                        // component's SWF name and its class path.
                        _pageEditor.AS_CreateComponent(component.ID, component.Base.Component.ComponentSWF.Name,
                                                       component.Base.Component.ClassPath);

                        if (!InUndoRedo && !UndoRedoPaused)
                        {
                            InsertComponentCommand undo = new InsertComponentCommand("Insert Graphic", this.NodeId,
                                                                                    component.Xml);
                            UndoController.Do(undo);
                        }
                        ApplicationManager.SendCommand(SendCommand.Command, "Format");
                        // committed is set only after every step above has succeeded. The finally
                        // block reads it to decide whether to roll back.
                        committed = true;
                    }

                    // Focus goes back to the page editor even when AddResource gave no name, but
                    // not when an exception was thrown.
                    this.PageEditor.Focus();
                }
                catch (ArgumentException)
                {
                    // Any ArgumentException raised in the try, including the one for an invalid
                    // image, clears the result and shows a warning. Other exceptions propagate
                    // once the finally has run.
                    component = null;
                    Announcer.AnnounceExclamation(
                        String.Format("\"{0}\" is not a valid image file.", Path.GetFileName(filePath)),
                        "Import Picture");
                }
                finally
                {
                    // image is non-null here only if an exception was thrown after the Bitmap was
                    // created and before the dispose above.
                    if (image != null)
                    {
                        image.Dispose();
                    }

                    // The compound undo is closed on every exit path, but only under the same flag
                    // test that opened it.
                    if (!InUndoRedo && !UndoRedoPaused)
                    {
                        // wellDone is used only when nothing was committed, and RollbackUndo then
                        // runs only if wellDone is true.
                        bool wellDone = UndoController.EndCompoundDo();

                        //only do an undo if we rolled back a scheduled UndoableCommand
                        if (!committed)
                        {
                            if (wellDone)
                            {
                                UndoController.RollbackUndo();
                            }
                        }
                    }
                }
            }
            // Returns the committed component, or null from the ArgumentException path or when no
            // component was built.
            return component;
        }


        /// <summary>
        /// inserts an audio file into the Design Area
        /// </summary>
        public void InsertAudio()
        {
            // Returns without a dialog while LoadingModel is set.
            if (LoadingModel)
            {
                return;
            }
            OpenFileDialog openDialog = new OpenFileDialog();
            // Uses the sound-effect filter and CurrentAudioDir, the same as InsertSoundEffect, so
            // both dialogs open in the same folder.
            openDialog.Filter = FileFilters.Values(FileFilter.SoundEffect);
            openDialog.InitialDirectory = CurrentAudioDir;

            bool keepLoop = true;
            while (keepLoop)
            {
                if (openDialog.ShowDialog(this.ParentForm) != DialogResult.Cancel)
                {
                    // Accepts the file when its lower-cased extension appears anywhere in the
                    // filter string. Otherwise a warning is shown and the dialog reopens.
                    if (openDialog.Filter.Contains(Path.GetExtension(openDialog.FileName).ToLower()))
                    {
                        keepLoop = false;
                        CurrentAudioDir = Path.GetDirectoryName(openDialog.FileName);
                        // Calls the audio overload for the chosen file and does not use the
                        // component it returns.
                        InsertAudio(openDialog.FileName);
                    }
                    else
                    {
                        Announcer.AnnounceExclamation(String.Format("\"{0}\" is not a valid file type.", Path.GetFileName(openDialog.FileName)), "Unknown file type");
                        keepLoop = true;
                    }
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// inserts an audio file of mp3 type into the Design Area
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public FPComponent InsertAudio(String file)
        {
            if (LoadingModel)
            {
                return null;
            }
            //wrap this in a domain check
            if (!SessionOperationService.Instance.PerformUserOp("AddComponent", DomainConstants.DefaultAudioComponentId.ToString()))
            {
                return null;
            }

            FPComponent component = null;
            FPComponentBase b = GetBaseComponent(DomainConstants.DefaultAudioComponentId);
            // Only an .mp3 extension, in any letter case, is accepted. Any other extension, an
            // empty path or a missing base component returns null with no warning.
            if (!String.IsNullOrEmpty(file) && (b != null) && Path.GetExtension(file).Equals(".mp3", StringComparison.CurrentCultureIgnoreCase))
            {
                //check to ensure the MP3 is valid
                MP3Header header = new MP3Header();
                // The file's MP3 header is read before anything is added. A false result shows the
                // invalid-MP3 warning and leaves component null.
                bool test = header.ReadMP3Information(file);
                if (test)
                {
                    bool committed = false;
                    // There is no catch here, so an exception from AddResource or later reaches
                    // the caller after the finally has closed the compound undo.
                    try
                    {
                        if (!InUndoRedo && !UndoRedoPaused)
                        {
                            UndoController.BeginCompoundDo(new PageEditorCompoundUndo("Insert Audio", NodeId));
                        }
                        // The compound undo is already open at this point, so the resource
                        // addition belongs to the same undo group as the insert command.
                        string fileToUse = AddResource(file);

                        if (!String.IsNullOrEmpty(fileToUse))
                        {
                            Busy = true;
                            component = new FPComponent(b);

                            //set up the ResourceStatuses of this component first
                            AddUsedResources(component);

                            // Audio components get only source and timeIn. No position or size is
                            // written.
                            component.GetProperty("source").Value = fileToUse;
                            component["timeIn"].Value = _pageEditor.AS_GetCurrentTime();
                            UpdateLabel(component);

                            _tempComponents.Add(component);
                            _pageEditor.AS_CreateComponent(component.ID, 
                                component.Base.Component.ComponentSWF.Name,
                                component.Base.Component.ClassPath);

                            if (!InUndoRedo && !UndoRedoPaused)
                            {
                                InsertComponentCommand undo = new InsertComponentCommand("Insert Audio", NodeId, component.Xml);
                                UndoController.Do(undo);
                            }

                            ApplicationManager.SendCommand(SendCommand.Command, "Format");
                            committed = true;
                        }
                    }
                    finally
                    {
                        if (!InUndoRedo && !UndoRedoPaused)
                        {
                            bool wellDone = UndoController.EndCompoundDo();

                            //only do an undo if we rolled back a scheduled UndoableCommand
                            if (!committed)
                            {
                                // component is cleared when nothing was committed, so callers see
                                // null rather than a half-built component.
                                component = null;
                                if (wellDone)
                                {
                                    UndoController.RollbackUndo();
                                }
                            }
                        }
                    }
                }
                else
                {
                    Announcer.AnnounceExclamation(String.Format("\"{0}\" is not a valid MP3 Audio File.", Path.GetFileName(file)), "Import Audio");
                }

            }
            // Focus returns to the page editor on every normal return after the permission check,
            // including the silent rejection of a non-MP3 path.
            this.PageEditor.Focus();
            return component;
        }

        /// <summary>
        /// handles the insert of an audio effect for undos
        /// </summary>
        public void InsertSoundEffect()
        {
            // Returns without a dialog while LoadingModel is set.
            if (LoadingModel)
            {
                return;
            }
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = FileFilters.Values(FileFilter.SoundEffect);
            openDialog.InitialDirectory = CurrentAudioDir;
            bool keepLoop = true;
            while (keepLoop)
            {
                if (openDialog.ShowDialog(this.ParentForm) != DialogResult.Cancel)
                {
                    // Uses the same substring test of the extension against the filter string as
                    // the other dialogs.
                    if (openDialog.Filter.Contains(Path.GetExtension(openDialog.FileName).ToLower()))
                    {
                        keepLoop = false;
                        CurrentAudioDir = Path.GetDirectoryName(openDialog.FileName);
                        // Calls the sound-effect overload, unlike InsertAudio(), which creates an
                        // audio component from the same kind of file.
                        InsertSoundEffect(openDialog.FileName);
                    }
                    else
                    {
                        Announcer.AnnounceExclamation(String.Format("\"{0}\" is not a valid file type.", Path.GetFileName(openDialog.FileName)), "Unknown file type");
                        keepLoop = true;
                    }
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// inserts a sound effect, which is a bit of audio played without syncing, which can overlap
        /// playing audio. This is called when during paste and undo/redo calls
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public FPComponent InsertSoundEffect(String file)
        {
            if (LoadingModel)
            {
                return null;
            }
            // The permission check and base component use the sound-effect component id, which is
            // the only thing that sets this component type apart from audio.
            if (!SessionOperationService.Instance.PerformUserOp("AddComponent", DomainConstants.DefaultSoundEffectComponentId.ToString()))
            {
                return null;
            }
            FPComponent component = null;
            FPComponentBase b = GetBaseComponent(DomainConstants.DefaultSoundEffectComponentId);
            // Accepts only .mp3 in any letter case. Other extensions, an empty path or a missing
            // base component return null without a warning.
            if (!String.IsNullOrEmpty(file) && (b != null) && Path.GetExtension(file).Equals(".mp3", StringComparison.CurrentCultureIgnoreCase))
            {
                //check to ensure the MP3 is valid
                MP3Header header = new MP3Header();
                // A file whose MP3 header cannot be read gets the invalid-MP3 warning under the
                // Import Sound Effect caption.
                bool test = header.ReadMP3Information(file);
                if (test)
                {
                    bool committed = false;
                    try
                    {
                        if (!InUndoRedo && !UndoRedoPaused)
                        {
                            UndoController.BeginCompoundDo(new PageEditorCompoundUndo("Insert Sound Effect", NodeId));
                        }
                        // The resource is added inside the compound undo, so a later failure can
                        // roll back the addition together with the rest.
                        string fileToUse = AddResource(file);

                        if (!String.IsNullOrEmpty(fileToUse))
                        {
                            Busy = true;
                            component = new FPComponent(b);

                            //set up the ResourceStatuses of this component first
                            AddUsedResources(component);

                            // As for audio, only source and timeIn are set. The component gets no
                            // position or size.
                            component.GetProperty("source").Value = fileToUse;
                            component["timeIn"].Value = this._pageEditor.AS_GetCurrentTime();
                            UpdateLabel(component);

                            _tempComponents.Add(component);
                            _pageEditor.AS_CreateComponent(component.ID, component.Base.Component.ComponentSWF.Name,
                                                           component.Base.Component.ClassPath);
                            if (!InUndoRedo && !UndoRedoPaused)
                            {
                                InsertComponentCommand command = new InsertComponentCommand("Insert Sound Effect",
                                                                                            NodeId, component.Xml);
                                UndoController.Do(command);
                            }
                            ApplicationManager.SendCommand(SendCommand.Command, "Format");
                            committed = true;
                        }
                    }
                    catch
                    {
                        // The catch clears component and rethrows, so the exception still reaches
                        // the caller. The finally then runs with component already null and rolls
                        // back when wellDone is true.
                        component = null;
                        throw;
                    }
                    finally
                    {
                        if (!InUndoRedo && !UndoRedoPaused)
                        {
                            bool wellDone = UndoController.EndCompoundDo();

                            //only do an undo if we rolled back a scheduled UndoableCommand
                            if (!committed)
                            {
                                // Clears component when nothing was committed, so callers receive
                                // null.
                                component = null;
                                if (wellDone)
                                {
                                    UndoController.RollbackUndo();
                                }
                            }
                        }
                    }
                }
                else
                {
                    Announcer.AnnounceExclamation(String.Format("\"{0}\" is not a valid MP3 Audio File.", Path.GetFileName(file)), "Import Sound Effect");
                }

            }
            // Focus returns to the page editor on every normal return after the permission check.
            this.PageEditor.Focus();
            return component;
        }
        /// <summary>
        /// handles the insert of a video file at the default location
        /// </summary>
        public void InsertVideo()
        {
            // Passes _emptyPoint, so the video keeps the position its component gives it.
            InsertVideo(_emptyPoint);
        }
        /// <summary>
        /// handles the insert of a video file at a selected location on the canvas
        /// </summary>
        /// <param name="location"></param>
        public void InsertVideo(Point location)
        {
            if (LoadingModel)
            {
                return;
            }
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = FileFilters.Values(FileFilter.Video);
            // The dialog shows only video types and opens in CurrentVideoDir, which is updated
            // when a file is accepted.
            openDialog.InitialDirectory = CurrentVideoDir;
            bool keepLoop = true;
            while (keepLoop)
            {
                if (openDialog.ShowDialog(this.ParentForm) != DialogResult.Cancel)
                {
                    if (openDialog.Filter.Contains(Path.GetExtension(openDialog.FileName).ToLower()))
                    {
                        keepLoop = false;
                        CurrentVideoDir = Path.GetDirectoryName(openDialog.FileName);
                        // Inserts at the location given to this overload and does not use the
                        // returned component.
                        InsertVideo(openDialog.FileName, location);
                    }
                    else
                    {
                        Announcer.AnnounceExclamation(String.Format("\"{0}\" is not a valid file type.", Path.GetFileName(openDialog.FileName)), "Unknown file type");
                        keepLoop = true;
                    }
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// handles inserting a video file and setting its position at specified location
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public FPComponent InsertVideo(string file)
        {
            // No location means _emptyPoint, so x and y are not written.
            return InsertVideo(file, _emptyPoint);
        }
        /// <summary>
        /// calls the insert video control at a specified location
        /// </summary>
        /// <param name="file"></param>
        /// <param name="location"></param>
        /// <returns></returns>
        public FPComponent InsertVideo(string file, Point location)
        {
            if (LoadingModel)
            {
                return null;
            }
            if (!SessionOperationService.Instance.PerformUserOp("AddComponent", DomainConstants.DefaultVideoComponentId.ToString()))
            {
                return null;
            }
            FPComponent component = null;
            FPComponentBase b = GetBaseComponent(DomainConstants.DefaultVideoComponentId);
            // A null or empty path, or a missing base component, returns null without a warning.
            if (!String.IsNullOrEmpty(file) && (b != null))
            {
                string fileToUse = file;
                //convert to flv first if it is not one
                if (!file.EndsWith(".flv", StringComparison.CurrentCultureIgnoreCase))
                {
                    // A non-FLV file is converted into the temporary directory under its base name
                    // with .flv, e.g. "clip.mp4" becomes "clip.flv" there. A failed conversion
                    // returns null before any undo group is opened.
                    fileToUse = Path.Combine(FileManager.Current.TemporaryDirectory, Path.GetFileNameWithoutExtension(file) + ".flv");
                    if (!AVTools.ConvertToFLV(file, fileToUse)) return null;
                }
                // The size is read from the FLV file, converted or original, and fitted to the
                // page before the compound undo begins.
                Size size = GetBestFitToPage(AVTools.GetVideoSize(fileToUse));
                bool committed = false;
                try
                {
                    if (!InUndoRedo && !UndoRedoPaused)
                    {
                        UndoController.BeginCompoundDo(new PageEditorCompoundUndo("Insert Video", NodeId));
                    }
                    // fileToUse is replaced by the name AddResource returns, so source names the
                    // added resource and not the temporary file.
                    fileToUse = AddResource(fileToUse);
                    if (!String.IsNullOrEmpty(fileToUse))
                    {
                        Busy = true;
                        component = new FPComponent(b);

                        //set up the ResourceStatuses of this component first
                        AddUsedResources(component);

                        component.GetProperty("source").Value = fileToUse;
                        if (!location.Equals(_emptyPoint))
                        {
                            component["x"].Value = location.X.ToString();
                            component["y"].Value = location.Y.ToString();
                        }
                        // width and height are written only when the fitted size is not empty. A
                        // 0x0 result leaves the size as the component has it.
                        if (!size.IsEmpty)
                        {
                            component["width"].Value = size.Width.ToString();
                            component["height"].Value = size.Height.ToString();
                        }
                        component["timeIn"].Value = _pageEditor.AS_GetCurrentTime();
                        UpdateLabel(component);

                        _tempComponents.Add(component);
                        _pageEditor.AS_CreateComponent(component.ID, component.Base.Component.ComponentSWF.Name,
                                                       component.Base.Component.ClassPath);
                        if (!InUndoRedo && !UndoRedoPaused)
                        {
                            InsertComponentCommand undo = new InsertComponentCommand("Insert Video", this.NodeId, component.Xml);
                            UndoController.Do(undo);
                        }
                        ApplicationManager.SendCommand(SendCommand.Command, "Format");
                        committed = true;
                    }
                }
                finally
                {
                    // Same close-and-roll-back rule as the other media inserts: nothing committed
                    // and wellDone true means RollbackUndo.
                    if (!InUndoRedo && !UndoRedoPaused)
                    {
                        bool wellDone = UndoController.EndCompoundDo();

                        //only do an undo if we rolled back a scheduled UndoableCommand
                        if (!committed)
                        {
                            component = null;
                            if (wellDone)
                            {
                                UndoController.RollbackUndo();
                            }
                        }
                    }
                }
            }
            // Focus returns to the page editor after a normal insert or an empty result.
            this.PageEditor.Focus();
            return component;
        }

        /// <summary>
        /// handles the insert of a flash movie at the default location
        /// </summary>
        public void InsertFlash()
        {
            // Passes _emptyPoint, so the movie keeps the position its component gives it.
            InsertFlash(_emptyPoint);
        }
        /// <summary>
        /// handles the insert of a flash movie at a desired location
        /// </summary>
        /// <param name="location"></param>
        public void InsertFlash(Point location)
        {
            if (LoadingModel)
            {
                return;
            }
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = FileFilters.Values(FileFilter.Flash);
            // The dialog shows only SWF types and opens in CurrentFlashDir, which is updated when
            // a file is accepted.
            openDialog.InitialDirectory = CurrentFlashDir;
            bool keepLoop = true;
            while (keepLoop)
            {
                if (openDialog.ShowDialog(this.ParentForm) != DialogResult.Cancel)
                {
                    if (openDialog.Filter.Contains(Path.GetExtension(openDialog.FileName).ToLower()))
                    {
                        keepLoop = false;
                        CurrentFlashDir = Path.GetDirectoryName(openDialog.FileName);
                        // Inserts at the given location and does not use the returned component.
                        InsertFlash(openDialog.FileName, location);
                    }
                    else
                    {
                        Announcer.AnnounceExclamation(String.Format("\"{0}\" is not a valid file type.", Path.GetFileName(openDialog.FileName)), "Unknown file type");
                        keepLoop = true;
                    }
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// inserts a flash movie with specified file path
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public FPComponent InsertFlash(string filePath)
        {
            // No location means _emptyPoint, so x and y are not written.
            return InsertFlash(filePath, _emptyPoint);
        }

        /// <summary>
        /// inserts a flash movie with specified file path at a specified location
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="location"></param>
        /// <returns></returns>
        public FPComponent InsertFlash(string filePath, Point location)
        {
            if (LoadingModel)
            {
                return null;
            }
            if (!SessionOperationService.Instance.PerformUserOp("AddComponent", DomainConstants.DefaultFlashComponentId.ToString()))
            {
                return null;
            }

            // The notice is shown only while the ShowFlashWarning preference is true. It comes
            // before the extension check, so it also appears for a file that is then rejected.
            if ((bool) ApplicationManager.GetValue("UserPreferences.ShowFlashWarning"))
            {
                InputForm input = new InputForm();
                input.Text = "Adobe® Flash® Files";
                input.Message =
                    "Adobe® Flash® files (.swf) may have animations or features that Belnotro cannot control.\n\nYou may see unexpected results in the Page Editor or while previewing or sharing your Story. If these problems persist, ask the Flash creator to follow Belnotro best practices, available here: \nhttp://docs.product.example/swf_best_practices.pdf.";
                input.Buttons = new string[] {"Close"};
                input.CheckBoxText = "Do not show this message again.";
                input.InputVisible = false;
                input.CheckBoxVisible = true;
                input.CheckBoxChecked = false;
                // The form offers a single Close button and a checkbox, with its text input
                // hidden. Only the checkbox state is read after it closes.
                input.ShowInputForm();

                // The preference is stored as the inverse of the checkbox, so ticking "Do not show
                // this message again" writes false and stops later notices.
                ApplicationManager.SetValue("UserPreferences.ShowFlashWarning", !input.CheckBoxChecked);
            }

            // Only a .swf extension, in any letter case, is processed. Any other extension falls
            // through to the invalid-file warning at the end.
            if (Path.GetExtension(filePath).Equals(".swf", StringComparison.CurrentCultureIgnoreCase))
            {
                FPComponent component = null;
                FPComponentBase b = GetBaseComponent(DomainConstants.DefaultFlashComponentId);
                // The outer try catches only COMException and turns it into the same invalid-file
                // warning with a null result. Other exceptions propagate.
                try
                {
                    // A missing base component skips creation and returns null without showing a
                    // warning.
                    if (!String.IsNullOrEmpty(filePath) && (b != null))
                    {
                        bool committed = false;
                        try
                        {
                            if (!InUndoRedo && !UndoRedoPaused)
                            {
                                UndoController.BeginCompoundDo(new PageEditorCompoundUndo("Insert Flash", NodeId));
                            }
                            // The resource is added inside the compound undo, so it is rolled back
                            // along with the rest if the insert does not commit.
                            string fileToUse = AddResource(filePath);

                            if (!string.IsNullOrEmpty(fileToUse))
                            {
                                Busy = true;
                                component = new FPComponent(b);

                                //set up the ResourceStatuses of this component first
                                AddUsedResources(component);

                                component.Group.GetProperty("source").Value = fileToUse;
                                if (!location.Equals(_emptyPoint))
                                {
                                    component["x"].Value = location.X.ToString();
                                    component["y"].Value = location.Y.ToString();
                                }

                                // A separate SWFControl loads the original file only to read its
                                // width and height, which are fitted to the page. A COMException
                                // from loading goes through the finally, which rolls back the undo
                                // group, and then to the warning.
                                PageEditor.SWFControl sample = new PageEditor.SWFControl();
                                sample.LoadMovie(filePath);
                                Size size = GetBestFitToPage(new Size(sample.GetSWFWidth(), sample.GetSWFHeight()));
                                component["width"].Value = size.Width.ToString();
                                component["height"].Value = size.Height.ToString();
                                // The sample control is disposed once its size has been read,
                                // before the component is created in the page editor.
                                sample.Dispose();

                                component["timeIn"].Value = this._pageEditor.AS_GetCurrentTime();
                                UpdateLabel(component);

                                _tempComponents.Add(component);
                                _pageEditor.AS_CreateComponent(component.ID, component.Base.Component.ComponentSWF.Name,
                                                               component.Base.Component.ClassPath);

                                if (!InUndoRedo && !UndoRedoPaused)
                                {
                                    InsertComponentCommand undo = new InsertComponentCommand("Insert Flash", this.NodeId,
                                                                                            component.Xml);
                                    UndoController.Do(undo);
                                }
                                ApplicationManager.SendCommand(SendCommand.Command, "Format");
                                committed = true;
                            }
                        }
                        finally
                        {
                            // Closes the compound undo under the same flag test that opened it,
                            // and rolls back when nothing was committed and wellDone is true.
                            if (!InUndoRedo && !UndoRedoPaused)
                            {
                                bool wellDone = UndoController.EndCompoundDo();

                                //only do an undo if we rolled back a scheduled UndoableCommand
                                if (!committed)
                                {
                                    component = null;
                                    if (wellDone)
                                    {
                                        UndoController.RollbackUndo();
                                    }
                                }
                            }
                        }
                        // Focus returns to the page editor only on the normal path through this
                        // block.
                        this.PageEditor.Focus();
                    }
                    // Returns the committed component, or null when the base component was missing
                    // or AddResource gave no name.
                    return component;
                }
                catch (COMException)
                {
                    //fall through to the invalid file message
                }
            }

            // Reached for a non-.swf extension or after a COMException. The file name alone is
            // shown in the message.
            Announcer.AnnounceExclamation(String.Format("\"{0}\" is not a valid Flash File.", Path.GetFileName(filePath)), "Import Flash");
            return null;
        }

        /// <summary>
        /// Walks a property group and every nested group recursively, replacing each property whose
        /// value equals value exactly with newValue, e.g. with "a.jpg" and "b.jpg" every property
        /// holding "a.jpg", at any depth, becomes "b.jpg".
        /// </summary>
        private void UpdateComponentProperties(PropertyGroup group, string value, string newValue)
        {
            foreach (Property property in group.Properties)
            {
                if (property.Value.Equals(value))
                {
                    property.Value = newValue;
                }
            }
            foreach (PropertyGroup subgroup in group.Groups)
            {
                UpdateComponentProperties(subgroup, value, newValue);
            }
        }
            
        #endregion
        /// <summary>
        /// Copies each component's ContentControl into an array in the same order as the list. An
        /// empty list gives an empty array.
        /// </summary>
        private ContentControl[] GetContentControls(List<FPComponent> components)
        {
            ContentControl[] array = new ContentControl[components.Count];
            for (int i = 0; i < components.Count; i++)
            {
                array[i] = components[i].ContentControl;
            }
            return array;
        }
        #region ReorderControls and friends
        /// <summary>
        /// called to properly sort the z-index of the Design Controls in the Design Area
        /// </summary>
        internal void ReorderControls()
        {
            //I had problems getting the z-index stable when called from random. ALl this
            //resolves by queuing it up only when row changes are received
            lock (_reorderLock)
            {
                // _reorderCounter holds skips that have been scheduled. Each call that finds it
                // positive uses up one skip and does not sort, and only a call that finds it at
                // zero sorts.
                if (_reorderCounter > 0)
                {
                    _reorderCounter--;
                }
                else //sort it
                {
                    // Sorting happens only when the active comparison is the depth comparison.
                    // With any other comparison the call does nothing.
                    if (_comparison.Equals(_compareByDepth))
                    {
                        // _isReordering is true only while DeactivateControl(null) and SortContent
                        // run, all inside _reorderLock, so concurrent calls cannot interleave
                        // their sorts.
                        _isReordering = true;
                        DeactivateControl(null);
                        SortContent();
                        _isReordering = false;
                    }
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// handles comparing when reordering
        /// </summary>
        /// <param name="c1"></param>
        /// <param name="c2"></param>
        /// <returns></returns>
        private int CompareComponent(FPComponent c1, FPComponent c2)
        {
            // The components' own CompareTo decides first, and only a tie goes on to the label
            // check.
            int result = c1.CompareTo(c2);
            //we know that one of them does not have an appearance by now, if they have the same depth
            //so we need to fudge the compare code to consider the label of the components.
            if (result == 0)
            {
                // A tie is broken by label only when c1 has no appearance and both components have
                // content controls. In any other tie the result stays 0.
                if (!c1.Base.HasAppearance && c1.ContentControl != null && c2.ContentControl != null)
                {
                    // The arguments are swapped, so labels sort in reverse: whichever label
                    // compares greater comes first.
                    result = c2.ContentControl.Label.CompareTo(c1.ContentControl.Label);
                }
            }
            return result;
        }
        #endregion
    }
}
