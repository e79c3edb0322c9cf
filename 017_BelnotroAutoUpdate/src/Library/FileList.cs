/*
 * Ordered, index-addressable list of FileItem entries with no added behaviour.
 */
using System.Collections.ObjectModel;

namespace Belnotro.AutoUpdate.Library
{
	public sealed class FileList : Collection<FileItem>
	{
		public FileList()
		{
		}
	}
}
