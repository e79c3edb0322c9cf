namespace Belnotro
{
    /// <summary>
    /// Stores and looks up the <see cref="FileManager"/> in the context under the short name of its
    /// type.
    /// </summary>
    public static class FileManagerExtensions
    {
        /// <summary>
        /// Gets the FileManager held by the context. The first call creates it and stores it in the
        /// context, so every later call returns the same instance until the context is disposed.
        /// </summary>
        /// <param name="context">The context that holds the FileManager</param>
        /// <returns>The FileManager of the context</returns>
        public static FileManager GetFileManager(this IContextProvider context)
        {
            FileManager fileManager = context.GetContextData<FileManager>(typeof(FileManager).Name);
            if (fileManager == null)
            {
                fileManager = new FileManager();
                context.SetFileManager(fileManager);
            }

            return fileManager;
        }

        /// <summary>
        /// Sets the FileManager instance of the context.
        /// </summary>
        /// <param name="context">The context to put the FileManager into</param>
        /// <param name="fileManager">The FileManager instance to set</param>
        public static void SetFileManager(this IContextProvider context, FileManager fileManager)
        {
            context.AddContextData(typeof(FileManager).Name, fileManager);
        }
    }
}
