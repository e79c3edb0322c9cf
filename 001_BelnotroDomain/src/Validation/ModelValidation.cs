using System;
using System.Collections.Generic;
using System.IO;

namespace Belnotro.Domain.Validation
{
    public static class ModelValidation
    {
        /// <summary>
        /// Means of doing cross model validation.  Currently only does File-System name checks
        /// </summary>
        /// <param name="modelName">Name of the model.</param>
        /// <returns></returns>
        public static bool IsModelNameValid(string modelName)
        {
            // Null, empty and whitespace-only names are rejected.
            if ((modelName == null) || (modelName.Trim().Length == 0))
            {
                return false;
            }

            List<char> forbiddenChars = new List<char>();
            // The forbidden set comes from the running platform, so the same name can pass on one
            // OS and fail on another.
            forbiddenChars.AddRange(Path.GetInvalidFileNameChars());

            foreach (var Wrongchar in modelName)
            {
                if (forbiddenChars.Contains(Wrongchar))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
