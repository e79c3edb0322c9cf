using System;
using Microsoft.Win32;

namespace Belnotro
{
    /// <summary>
    /// Reads and writes the id that identifies this installation to the cloud service. It is kept
    /// in the registry under the same key as the user preferences (HKCU\Software\Belnotro).
    /// </summary>
    public static class MachineIdHelper
    {
        private const string RegistrySubKey = @"Software\Belnotro";
        private const string MachineIdValueName = "MachineId";

        /// <summary>
        /// Returns the stored machine id, or Guid.Empty when none is stored or the stored value is
        /// not a Guid.
        /// </summary>
        public static Guid Get()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistrySubKey))
            {
                if (key == null)
                {
                    return Guid.Empty;
                }

                Guid machineId;
                if (Guid.TryParse(key.GetValue(MachineIdValueName, string.Empty) as string, out machineId))
                {
                    return machineId;
                }

                return Guid.Empty;
            }
        }

        /// <summary>
        /// Stores the machine id, replacing any id stored before.
        /// </summary>
        public static void Set(Guid machineId)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistrySubKey))
            {
                key.SetValue(MachineIdValueName, machineId.ToString());
            }
        }
    }
}
