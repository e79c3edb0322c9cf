/*
 * Imports page effect files: a private helper lets the user pick one or more effect files in an
 * open dialog and remembers their folder, while the import methods wrap each path in an
 * ImportEffect, pass the whole batch to EffectManager in one call, then refresh the design view
 * and report the outcome in a message box.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using Belnotro.Domain.Management;
using Belnotro.DesignCenter.View;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.View;
using Belnotro.ModelComponentDB;

#endregion

namespace Belnotro.Main.Service.Domain
{
    internal static class EffectService
    {
        #region Form Methods

        private static bool getEffects(ref List<string> fileNames)
        {
            bool result = true;
            using (var dlg = new OpenFileDialog())
            {
                dlg.InitialDirectory = UserPreferencesManager.DefaultEffectLocation;
                dlg.RestoreDirectory = true;
                dlg.Filter = FileFilters.Values(FileFilter.Effect);
                dlg.Title = "Import Page Effect(s)";
                dlg.Multiselect = true;
                dlg.CheckFileExists = true;
                dlg.CheckPathExists = true;
                dlg.ValidateNames = true;

                DialogResult dr = dlg.ShowDialog(PathManagerApplication.PathManager);

                // Names are appended to the caller's list, so entries it already held also count
                // in the emptiness check below.
                fileNames.AddRange(dlg.FileNames);

                if (dr == DialogResult.Cancel || fileNames.Count == 0)
                {
                    result = false;
                }
                else
                {
                    // The folder of the first chosen file becomes the next dialog's start folder,
                    // e.g. C:\fx\a.fx gives C:\fx.
                    UserPreferencesManager.DefaultEffectLocation = Path.GetDirectoryName(fileNames[0]);
                }
            }
            return result;
        }

        #endregion

        #region XML Methods

        internal static void ImportEffects(List<String> fileNames)
        {
            // Guid.Empty is passed on unchanged as the category id for every file.
            ImportEffects(fileNames, Guid.Empty);
        }

        internal static void ImportEffects(List<String> effectFiles, Guid categoryId)
        {
            // Null or empty input returns silently, with no message.
            if (effectFiles == null || effectFiles.Count == 0)
            {
                return;
            }
            // Files aimed at the special category are not imported and no message is shown.
            if (categoryId == DomainConstants.SpecialCategoryId)
            {
                return;
            }

            var importEffects = new List<ImportEffect>(effectFiles.Count);
            foreach (string iefnm in effectFiles)
            {
                importEffects.Add(new ImportEffect(iefnm, categoryId, 0));
            }
            bool addEffects = EffectManager.ImportEffects(new Collection<ImportEffect>(importEffects));
            // The view is refreshed only when the manager reports success.
            if (addEffects)
            {
                DesignControl.Manager.RefreshContent();
                MessageBox.Show("Effect(s) imported successfully");
            }
            else
            {
                MessageBox.Show("Effect(s) not imported");
            }
        }

        #endregion
    }
}
