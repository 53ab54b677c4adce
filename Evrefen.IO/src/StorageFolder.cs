/*
 * Represents a directory by its path and offers creation, existence checks, deletion and
 * enumeration of its files and subfolders. GetFolderFromPathAsync creates the directory as a side
 * effect, and so does CreateFolder by default. The constructor and CreateFileAsync touch no disk
 * state. Results come back as completed tasks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Evrefen.IO
{
    public sealed class StorageFolder
    {
	    public string Path { get; }

	    public string Name
	    {
		    get
		    {
			    // Splits on backslash only: C:\Pics\Trips\ gives Trips. A path with only forward
			    // slashes, or one made solely of backslashes, is returned whole.
			    var pathToken = Path?.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
			    return (pathToken != null && pathToken.Length != 0) ? pathToken[pathToken.Length - 1] : Path;
		    }
	    }

	    public StorageFolder(string path)
	    {
		    Path = path ?? throw new ArgumentNullException(nameof(path));
	    }

        public static Task<StorageFolder> GetFolderFromPathAsync(string path)
        {
			if (path == null)
			{
				throw new ArgumentNullException(nameof(path));
			}

			// A missing directory is created, and the returned folder holds the full path, so a
			// relative path is resolved against the current directory.
			var directoryInfo = new DirectoryInfo(path);
			if (!directoryInfo.Exists)
			{
				directoryInfo.Create();
			}

			return Task.FromResult(new StorageFolder(directoryInfo.FullName));
        }

        public Task<StorageFolder> CreateFolderAsync(string directoryName, bool createIfNotExists = true)
        {
            return Task.FromResult(CreateFolder(directoryName, createIfNotExists));
        }

		public StorageFolder CreateFolder(string directoryName, bool createIfNotExists = true)
	    {
		    if (directoryName == null)
		    {
			    throw new ArgumentNullException(nameof(directoryName));
		    }

		    var directoryInfo = new DirectoryInfo(System.IO.Path.Combine(Path, directoryName));
		    // With createIfNotExists false, the returned folder may point at a directory that does
		    // not exist.
		    if (createIfNotExists && !directoryInfo.Exists)
		    {
			    directoryInfo.Create();
		    }

		    return new StorageFolder(directoryInfo.FullName);
	    }

	    public Task CreateAsync()
        {
            var directoryInfo = new DirectoryInfo(Path);
            if (!directoryInfo.Exists)
            {
                directoryInfo.Create();
            }

            return Task.CompletedTask;
        }

        public Task<bool> ExistsAsync()
        {
            return Task.FromResult(Directory.Exists(Path));
        }

        public Task DeleteAsync(bool recursive = true)
        {
	        var directoryInfo = new DirectoryInfo(Path);
	        if (directoryInfo.Exists)
	        {
		        // With the default recursive true, all contents are removed; with false, a
		        // non-empty directory makes Delete throw.
		        directoryInfo.Delete(recursive);
	        }

	        return Task.CompletedTask;
        }

		public async Task<StorageFile> CreateFileAsync(string fileName)
		{
			// Only builds a StorageFile for Path and fileName; nothing is created on disk.
			return await StorageFile.GetFileFromPathAsync(Path, fileName).ConfigureAwait(false);
		}

        public async Task<IReadOnlyList<StorageFile>> GetFilesAsync(string searchPattern = null, SearchOption searchOption = SearchOption.TopDirectoryOnly)
		{
			var outputFiles = new List<StorageFile>();
			// A null pattern means every file. When Path is absolute, each enumerated path is
			// already rooted, and Combine returns it unchanged.
			var filePaths = Directory.EnumerateFiles(Path, searchPattern ?? "*", searchOption);
			foreach (var filePath in filePaths)
			{
				outputFiles.Add(await StorageFile.GetFileFromPathAsync(System.IO.Path.Combine(Path, filePath)).ConfigureAwait(false));
			}

			return outputFiles;
		}

        public Task<int> GetFileCountAsync(string searchPattern = "*", SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            // Unlike GetFilesAsync, this does not replace a null pattern and passes it to
            // EnumerateFiles as is.
            return Task.FromResult(Directory.EnumerateFiles(Path, searchPattern, searchOption).Count());
        }

		public async Task<IEnumerable<StorageFolder>> GetFoldersAsync()
        {
            IList<StorageFolder> outputFolders = new List<StorageFolder>();
            var folderPaths = Directory.EnumerateDirectories(Path);
            foreach (var folderPath in folderPaths)
            {
                // Each top-level subfolder goes through GetFolderFromPathAsync, which stores its
                // full path and recreates it if it vanished during enumeration.
                outputFolders.Add(await GetFolderFromPathAsync(folderPath).ConfigureAwait(false));
            }

            return outputFolders;
        }
    }
}
