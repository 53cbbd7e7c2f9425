/*
 * File helpers for the API layer: listing a directory, checking a file or loading it into memory,
 * saving an uploaded form file, and deleting, copying or writing a text file that holds another
 * file's path. The methods that change files return an error message, or an empty string on
 * success. The methods that read files return a list, a flag or null. In every method, exceptions
 * caught inside the try blocks are logged through Logger and turned into these results. CheckFile
 * and GetFileMemoryStream follow a symbolic link to its final target before testing whether the
 * file exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Valdelio;
using Microsoft.Extensions.Options;
using Valdelio.Dbsch;
using Valdelio.Profiles;

namespace Valdelio.Helpers
{
    public static class FileManagement
	{
        /// <summary>
        /// Name holds the file name without its directory, and Size holds the length in bytes.
        /// </summary>
        public class FileDescription
        {
            public string Name {
                get;
                set;
			}
            public long Size {
                get;
                set;
            }
        }
        /// <summary>
        /// filter is a Directory.GetFiles search pattern such as "*.csv". The result is sorted by
        /// Name with the default string comparison, in descending order when bDesc is set.
        /// </summary>
        public static async Task<List<FileDescription>> GetFileList(string directory, string filter, bool bDesc = false)
        {
            List<FileDescription> fileNames = new List<FileDescription>();
            try
            {
                // The blocking directory scan runs on a worker thread so the caller's thread is
                // not held.
                var files = await Task.Run(() => Directory.GetFiles(directory, filter));
                foreach (var file in files)
                {
                    FileInfo fi = new FileInfo(file);
                    FileDescription desc = new FileDescription()
                    {
                        Name = Path.GetFileName(file),
                        Size = fi.Length
                    };
                    fileNames.Add(desc);
                }
                if (bDesc)
                {
                    fileNames = fileNames.OrderByDescending(f => f.Name).ToList();
                }
                else
                {
                    fileNames = fileNames.OrderBy(f => f.Name).ToList();
                }
            }
            catch (System.IO.IOException exc)
            {
                // After an error the method returns whatever was gathered before the failure,
                // unsorted. This is an empty list if the scan itself failed.
                Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "IOException getting files from " + directory + ", " + exc.Message);
            }
            catch (Exception exc)
            {
                Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "Exception getting files from " + directory + ", " + exc.Message);
            }
            return fileNames;
        }

        /// <summary>
        /// Returns true only when a non-empty path leads to an existing file after any link has
        /// been followed. Any exception yields false.
        /// </summary>
        public static bool CheckFile(string filePath)
        {
            try
            {
                FileInfo fi = new FileInfo(filePath);
                if ((fi.Attributes & FileAttributes.ReparsePoint) != 0)
                {
                    // It's a symlink
                    FileSystemInfo fsi = fi.ResolveLinkTarget(true);
                    filePath = fsi.FullName;
                }
                if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                {
                    return true;
                }
            }
            catch (System.IO.IOException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Loads the whole file into memory and returns a stream the caller owns and must dispose.
        /// Returns null when the file is missing or reading fails.
        /// </summary>
        public static async Task<MemoryStream?> GetFileMemoryStream(string filePath)
        {
            try
            {
                FileInfo fi = new FileInfo(filePath);
                if ((fi.Attributes & FileAttributes.ReparsePoint) != 0)
                {
                    // It's a symlink
                    FileSystemInfo fsi = fi.ResolveLinkTarget(true);
                    filePath = fsi.FullName;
                }
                if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                {
                    var memory = new MemoryStream();
                    await using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        await stream.CopyToAsync(memory);
                    }
                    // The position is rewound after the copy so the caller reads from the first
                    // byte instead of from the end.
                    memory.Position = 0;
                    return memory;
                }
            }
            catch (System.IO.IOException exc)
            {
                Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "IOException reading file " + filePath + ", " + exc.Message);
            }
            catch (Exception exc)
            {
                Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "Exception reading file " + filePath + ", " + exc.Message);
            }
            return null;
        }

        /// <summary>
        /// Saves only the first file in the form under directory/fileName. The uploaded file's own
        /// name is used just for the log and the empty check.
        /// </summary>
        public static async Task<string> SaveFile(IFormCollection? fileCollection, string directory, string fileName)
        {
            if (string.IsNullOrEmpty(directory) || string.IsNullOrEmpty(fileName))
                return "Invalid file name";

            var filePath = Path.Combine(directory, fileName);

            // Validation happens before the try block, so these early returns are neither logged
            // nor wrapped as exceptions.
            if (fileCollection == null || fileCollection.Files.Count == 0)
                return "Invalid data";

            IFormFile? file = fileCollection.Files.FirstOrDefault();

            if (file == null || file.Length == 0 || string.IsNullOrEmpty(file.FileName))
                return "File is empty";

            Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, $"Saving file {file.FileName} [size:{file.Length}] as {filePath}");
            try
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                // Checking the directory again catches a create call that returned without the
                // directory actually appearing.
                if (!Directory.Exists(directory))
                {
                    Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "Can't create directory: " + directory);
                    return "File creation error";
                }
                // FileMode.Create replaces an existing file with the same name and truncates it.
                using (var fileStream = new FileStream(filePath, FileMode.Create))
                {
                    await file.CopyToAsync(fileStream);
                }
            }
            catch (IOException exc)
            {
                Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "IOException saving file, " + exc.Message);
                return "Exception: " + exc.Message;
            }
            catch (Exception exc)
            {
                Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "Exception saving file, " + exc.Message);
                return "Exception: " + exc.Message;
            }
            return "";
        }

        /// <summary>
        /// A file that is already missing counts as success, so deleting twice returns an empty
        /// string both times.
        /// </summary>
        public static async Task<string> DeleteFile(string filePath)
        {
            if (!File.Exists(filePath))
                return "";

            try
            {
                await Task.Run(() => File.Delete(filePath));
            }
            catch (IOException exc)
            {
                Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "IOException deleting file " + filePath + ", " + exc.Message);
                return "File delete error";
            }
            catch (Exception exc)
            {
                Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "Exception deleting file " + filePath + ", " + exc.Message);
                return "File delete error";
            }
            return "";
        }

        /// <summary>
        /// Copies sourceDirectory/sourceFileName to directory/fileName. The destination directory
        /// is created when missing, and an existing destination file is overwritten.
        /// </summary>
        public static async Task<string> CopyFile(string sourceDirectory, string sourceFileName, string directory, string fileName)
        {
            if (string.IsNullOrEmpty(sourceDirectory) || string.IsNullOrEmpty(sourceFileName) ||
                string.IsNullOrEmpty(directory) || string.IsNullOrEmpty(fileName))
                return "Invalid file name";

            var sourceFilePath = Path.Combine(sourceDirectory, sourceFileName);
            var filePath = Path.Combine(directory, fileName);

            try
            {
                if (!File.Exists(sourceFilePath))
                {
                    Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "File to copy doesn't exist: " + sourceFilePath);
                    return "File doesn't exist, " + sourceFileName;
                }
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                if (!Directory.Exists(directory))
                {
                    Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "Can't create directory: " + directory);
                    return "File creation error";
                }
                FileInfo fi = new FileInfo(sourceFilePath);
                var fileLen = fi.Length;
                Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, $"Copying file {sourceFilePath} [size:{fileLen}] to {filePath}");

                await Task.Run(() => File.Copy(sourceFilePath, filePath, true));

            }
            catch (IOException exc)
            {
                Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "IOException copying file, " + exc.Message);
                return "Exception: " + exc.Message;
            }
            catch (Exception exc)
            {
                Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "Exception copying file, " + exc.Message);
                return "Exception: " + exc.Message;
            }
            // The destination is checked after the copy so that a copy which silently produced
            // nothing is still reported.
            if (!File.Exists(filePath))
            {
                Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "File not copied, " + filePath);
                return "File not copied, " + sourceFileName;
            }
            return "";
        }

        /// <summary>
        /// Writes no filesystem link. It creates a plain text file whose whole content is the
        /// combined source path. For example, "/data" and "a.bin" produce a file containing
        /// "/data/a.bin".
        /// </summary>
        public static async Task<string> CreateLinkContent(string sourceDirectory, string sourceFileName, string directory, string fileName)
        {
            if (string.IsNullOrEmpty(sourceDirectory) || string.IsNullOrEmpty(sourceFileName) ||
                string.IsNullOrEmpty(directory) || string.IsNullOrEmpty(fileName))
                return "Invalid file name";

            var sourceFilePath = Path.Combine(sourceDirectory, sourceFileName);
            var filePath = Path.Combine(directory, fileName);

            try
            {
                if (!File.Exists(sourceFilePath))
                {
                    Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "File to link doesn't exist: " + sourceFilePath);
                    return "File doesn't exist, " + sourceFileName;
                }
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                if (!Directory.Exists(directory))
                {
                    Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "Can't create directory: " + directory);
                    return "File creation error";
                }
                // WriteAllText overwrites an existing file at filePath.
                await Task.Run(() => File.WriteAllText(filePath, sourceFilePath));
            }
            catch (IOException exc)
            {
                Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "IOException creating file, " + exc.Message);
                return "Exception: " + exc.Message;
            }
            catch (Exception exc)
            {
                Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "Exception creating file, " + exc.Message);
                return "Exception: " + exc.Message;
            }
            if (!File.Exists(filePath))
            {
                Logger.Log((uint)Tracing.TRACE.API, Logger.Level.Info, "File not created, " + filePath);
                return "File link not created, " + sourceFileName;
            }
            return "";
        }
    }
}
