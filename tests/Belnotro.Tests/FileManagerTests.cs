using System;
using System.IO;
using Xunit;

namespace Belnotro.Tests
{
    public class FileManagerTests
    {
        [Fact]
        public void CurrentIsHeldByTheApplicationContextAndItsTemporaryFolderGoesWithIt()
        {
            FileManager fileManager = FileManager.Current;
            // A second read returns the same object, so Current is one instance per application
            // context.
            Assert.Same(fileManager, FileManager.Current);

            string path = fileManager.CreateTempFile(new byte[] { 1, 2, 3 });
            // The file goes directly into TemporaryDirectory, not into a subfolder of it.
            Assert.Equal(fileManager.TemporaryDirectory, Path.GetDirectoryName(path));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));

            // Disposing the context disposes what it holds, which removes the temporary folder.
            ((IDisposable)ApplicationContext.Current).Dispose();
            Assert.False(File.Exists(path));
        }
    }
}
