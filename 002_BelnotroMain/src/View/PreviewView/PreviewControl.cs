/*
 * Exports the current story's nodes to a temporary folder that is kept for the life of the
 * process, then shows the result. The result is shown either as a Flash movie in a reusable
 * preview form or as a web page opened by the shell. The list overload saves pending edits, asks
 * the session service for permission, fills in a default node list and root, copies resources,
 * persists the export and hands the folder to the format overload. Both static fields live across
 * calls, so every preview after the first reuses the same folder and replaces the single preview
 * form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using Belnotro.FlashPreview;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Model.Domain;
using Belnotro.Main.Model.Domain.DTO;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Main.View.PreviewView
{
    public class PreviewControl {

        /// <summary>
        /// Single shared preview form that the format overload disposes and recreates before each
        /// Flash playback.
        /// </summary>
        static PreviewForm FlashForm = new PreviewForm();
        /// <summary>
        /// Stays null until the first preview, then holds the folder path reused by every later
        /// preview.
        /// </summary>
        static string tempPath = null;

        internal static void Preview(List<INode> nodeEdgeSets, INode rootNodeEdgeSet) {
            EditManagerBase.Current.Save();
            // A refused user operation ends the preview before anything is exported or the folder
            // is touched.
            if (!SessionTracking.SessionOperationService.Instance.PerformUserOp("PreviewStory", StoryFileManager.CurrentStory)) return;
            if(nodeEdgeSets == null) nodeEdgeSets = new List<INode>(NodeEdgeSetManager.GetNodesInLayoutOrder());
            if(rootNodeEdgeSet == null) rootNodeEdgeSet = NodeEdgeSetManager.GetPathStart(0);

            if(tempPath == null) {
                tempPath = FileManager.Current.RootTemporaryDirectory;
                // Puts the data sub-directory name first and the random name, without its
                // extension, second; for example "Data" and "k3j2h1g0.xyz" give
                // "Data_Preview_k3j2h1g0".
                var name = string.Format("{1}_Preview_{0}", Path.GetFileNameWithoutExtension(Path.GetRandomFileName()), FileManager.Current.UserDataSubDirectoryName);
                tempPath = Path.Combine(tempPath, name);
            } else {
                //try to clean up this folder
                try {
                    // Clearing the previous export lets the new one start from an empty folder; a
                    // failed delete, such as a locked file, is ignored and the export proceeds
                    // over whatever remains.
                    Directory.Delete(tempPath, true);
                } catch { }
            }
            var export = new ExportDTO();
            export.SetNodes(nodeEdgeSets);
            export.RootNodeEdgeSet = rootNodeEdgeSet;
            export.Path = tempPath;

            const int maxTries = 3;
            var gotExport = false;
            int exportTries = 0;
            Cursor.Current = Cursors.WaitCursor;
            // Only a false result from CopyResources leads to another attempt; an exception leaves
            // the method after the finally block counts the try. With maxTries at 3, three false
            // results make the fourth pass report the error and return.
            while(!gotExport) {
                if(exportTries >= maxTries) {
                    Cursor.Current = Cursors.Default;
                    Announcer.AnnounceError("Sorry, we encountered an error processing your request. Please try again.", "Belnotro - Error");
                    return;
                }

                try {
                    var rm = (ResourceManager)ApplicationManagerBase.Current.ResourceManager;
                    gotExport = rm.CopyResources(export.Path, nodeEdgeSets);
                    if(gotExport) {
                        Service.Application.Persistence.PersistXML.Save(export, true);
                        // Stays empty for every other format, so full-screen playback receives
                        // Size.Empty.
                        var webBrowserSize = Size.Empty;
                        if(UserPreferencesManager.DefaultPreviewFormat == PreviewFormat.WebBrowser) {
                            webBrowserSize = UserPreferencesManager.WebBrowserSize;
                            // For an 800 by 600 setting this writes "var screenWidth = 800;" and
                            // "var screenHeight = 600;" on two lines into javascript\screenSize.js
                            // under the export folder.
                            var screenSizeOutput = string.Format("var screenWidth = {0};\r\nvar screenHeight = {1};", webBrowserSize.Width, webBrowserSize.Height);
                            var screenSizePath = Path.Combine(export.Path, @"javascript\screenSize.js");
                            File.WriteAllText(screenSizePath, screenSizeOutput);
                        }

                        Cursor.Current = Cursors.Default;
                        // gotExport is already true here, so the loop ends once this call returns.
                        Preview(UserPreferencesManager.DefaultPreviewFormat, export.Path, webBrowserSize);
                    }
                } finally {
                    exportTries++;
                }
            }
            Cursor.Current = Cursors.Default;
        }

        internal static void Preview(PreviewFormat format, string url, Size size) {
            switch(format) {
                case PreviewFormat.FullScreen:
                    var swfPath = Path.Combine(url, @"Main.swf");

                    // A missing Main.swf is reported with its full path, and nothing is played.
                    if(File.Exists(swfPath)) {
                        try {
                            if (FlashForm != null)
                            {
                                FlashForm.Dispose();
                                FlashForm = new PreviewForm();
                            }
                            FlashForm.PlaySWF(swfPath, size);
                        } catch(Exception e) {
                            System.Console.WriteLine("Error:\n" + e.Message + "\n" + e.StackTrace);
                            Announcer.AnnounceError("Sorry, we encountered an error during preview. Please try again.", "Preview Error");
                        }
                    } else {
                        Announcer.AnnounceError("File not exists: \"" + swfPath + "\"", "Preview Error");
                        return;
                    }
                    break;
                default:
                    // Every format other than FullScreen takes this branch and opens index.html
                    // from the export folder.
                    var htmlPath = Path.Combine(url, @"index.html");
                    if(File.Exists(htmlPath)) {
                        // Opens index.html with the shell, which shows it in the default web
                        // browser; with no browser to open it (Mono without one) the shell
                        // refuses and the user is told, as for the Flash preview.
                        try {
                            Process.Start(htmlPath);
                        } catch(Exception e) {
                            System.Console.WriteLine("Error:\n" + e.Message + "\n" + e.StackTrace);
                            Announcer.AnnounceError("Sorry, we encountered an error during preview. Please try again.", "Preview Error");
                        }
                    } else {
                        Announcer.AnnounceError("File not exists: \"" + htmlPath + "\"", "Preview Error");
                    }
                    break;
            }
        }
    }
}
