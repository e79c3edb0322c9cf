/*
 * Lists the page components stored under a category, optionally including every subcategory below
 * it, and imports component files into a category. LoadComponents filters out the special
 * category, times the lookup and never hands back null; getComponentsByCategoryId does the actual
 * walk through the category tree in the database. getComponents shows a multi-select file dialog
 * and remembers the chosen folder. ImportComponents wraps each path in an ImportComponent, passes
 * them all to ComponentManager in one call, refreshes the design view on success and reports the
 * outcome in a message box.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using Belnotro.Domain.Management;
using Belnotro.DesignCenter.View;
using Belnotro.Main.Management.Domain;
using Belnotro.ModelComponentDB;
using Belnotro.ModelComponentDB.Data;
using Belnotro.Main.View;
using Belnotro.Main.View.ProjectView;

namespace Belnotro.Main.Service.Domain
{
    /// <summary>
    /// This is the Application service layer class that provides 
    /// the bridge bwtween UI and Domain Layer
    /// </summary>
    static class ComponentService
    {
        #region Exposed Operations

        /// <summary>
        /// This loads the components from the gdb store
        /// 
        /// </summary>
        /// <returns>List of components</returns>
        internal static List<ComponentDTO> LoadComponents(Guid categoryId, bool recursive)
        {
            // Returning an empty list rather than null lets callers iterate the result without
            // checking it.
            if (categoryId == DomainConstants.SpecialCategoryId) //Bookmark or Search not valid here.
            {
                return new List<ComponentDTO>();
            }
            // TickCount is in milliseconds; the elapsed time only goes to the console and does not
            // affect the result.
            int t = Environment.TickCount;
            List<ComponentDTO> list = getComponentsByCategoryId(categoryId, recursive);
            Console.WriteLine("Loaded Page component in " + (Environment.TickCount - t));

            // The non-recursive path returns the data layer's list unchanged, so this guard keeps
            // the promise that callers always get a list.
            if (list == null)
            {
                return new List<ComponentDTO>();
            }
            return list;
        }

        private static List<ComponentDTO> getComponentsByCategoryId(Guid categoryId, bool recursive)
        {
            List<ComponentDTO> result = new List<ComponentDTO>();

            if (categoryId == DomainConstants.SpecialCategoryId) //Bookmard or Search not valid here.
            {
                return result;
            }
            // Guid.Empty is passed to the data layer as a null category id; any other id is passed
            // as it is.
            Guid? catId = null;
            if (categoryId != Guid.Empty)
            {
                catId = categoryId;
            }
            // Depth-first walk: this category's own components come first, then each child
            // category's whole subtree, in the order GetByParentId returns them.
            if (recursive)
            {
                List<ComponentDTO> data = Belnotro.ModelComponentDB.Data.ComponentDTO.GetListByCategoryId(catId);
                ReadOnlyCollection<ComponentCategoryDTO> categories = ComponentCategoryDTO.GetByParentId(catId);
                if (data.Count > 0)
                    result.AddRange(data);
                List<ComponentDTO> list = new List<ComponentDTO>();
                foreach (ComponentCategoryDTO category in categories)
                {
                    // The recursion stops at categories with no children; a child with the special
                    // id contributes nothing because of the check above.
                    list = getComponentsByCategoryId(category.Id, recursive);
                    if (list.Count > 0)
                    {
                        result.AddRange(list);
                    }
                }
                return result;
            }
            // This result may be whatever the data layer returns, including null, which
            // LoadComponents turns into an empty list.
            return ComponentDTO.GetListByCategoryId(catId);
        }

        /// <summary>
        /// Selected paths are appended to the caller's list through the ref parameter; the return
        /// value is false when the dialog is cancelled or the list ends up empty.
        /// </summary>
        private static bool getComponents(ref List<string> fileNames)
        {
            bool status = true;
            OpenFileDialog openFileDialog = new OpenFileDialog();
            try
            {
                openFileDialog.InitialDirectory = UserPreferencesManager.DefaultComponentLocation;

                openFileDialog.RestoreDirectory = true;

                //Set the filter
                openFileDialog.Filter = FileFilters.Values(FileFilter.Component);

                openFileDialog.Title = "Import Page Component(s)";
                openFileDialog.Multiselect = true;

                openFileDialog.CheckFileExists = true;
                openFileDialog.CheckPathExists = true;
                openFileDialog.ValidateNames = true;

                DialogResult result = openFileDialog.ShowDialog(PathManagerApplication.PathManager);

                fileNames.AddRange(openFileDialog.FileNames);

                // Count covers the whole list, so entries the caller put in beforehand also count
                // here.
                if (result == DialogResult.Cancel || fileNames.Count == 0)
                {
                    status = false;
                }
                else
                {
                    // The folder of the first selected file becomes the dialog's starting folder
                    // the next time.
                    UserPreferencesManager.DefaultComponentLocation = Path.GetDirectoryName(fileNames[0]);
                }

            }
            finally
            {
                // Runs even if ShowDialog throws, so the dialog is always released.
                if (openFileDialog != null)
                    openFileDialog.Dispose();
            }

            return status;
        }

        internal static void ImportComponents(List<string> fileNames)
        {
            // Imports into the category whose id is Guid.Empty.
            ImportComponents(fileNames, Guid.Empty);
        }

        internal static void ImportComponents(List<string> componentFiles, Guid categoryId)
        {
            // A null or empty list returns silently, with no message shown.
            if (componentFiles == null || componentFiles.Count == 0) return;
            //Bookmark or Search is invalid target category.
            if (categoryId == DomainConstants.SpecialCategoryId) //Bookmark or Search not valid here.
            {
                return;
            }
            // Every file gets its own ImportComponent with the same target category, and the list
            // is sized to the file count.
            List<ImportComponent> importComps = new List<ImportComponent>(componentFiles.Count);
            foreach (string file in componentFiles)
            {
                importComps.Add(new ImportComponent(file, categoryId));
            }

            // All files go through in one call with a single success flag, so the message cannot
            // say which files failed.
            bool success = ComponentManager.ImportComponents(new Collection<ImportComponent>(importComps));
            if (success)
            {
                // The design view is refreshed only after a successful import.
                DesignControl.Manager.RefreshContent();
                MessageBox.Show("Component(s) imported successfully");
            }
            else
            {
                MessageBox.Show("Component(s) not imported");
            }
        }

        #endregion

    }

}
