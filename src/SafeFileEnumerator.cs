using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MovieViewerLib
{
    public static class SafeFileEnumerator
    {
        /// <summary>
        /// Recursion through SelectMany is deferred, so subfolders are only visited as the result
        /// is enumerated. Exclusions must match the path exactly.
        /// </summary>
        public static IEnumerable<string> EnumerateDirectories(string parentDirectory, string searchPattern, SearchOption searchOpt, List<string> exclusions)
        {
            try
            {
                var dirs = Enumerable.Empty<string>();
                if (exclusions.Contains(parentDirectory)) return dirs;
                if (searchOpt == SearchOption.AllDirectories)
                {
                    dirs = Directory.EnumerateDirectories(parentDirectory).SelectMany(x => EnumerateDirectories(x, searchPattern, searchOpt, exclusions));
                }
                // Nested results come before this folder's own matches.
                return dirs.Concat(Directory.EnumerateDirectories(parentDirectory, searchPattern));
            }
            catch (UnauthorizedAccessException)
            {
                return Enumerable.Empty<string>();
            }
        }

        public static IEnumerable<string> EnumerateFiles(string path, SearchOption searchOpt, List<string> extList, List<string> exc, int minSize)
        {
            try
            {
                var dirs = Enumerable.Empty<string>();
                var folderName = Path.GetFileName(path);
                // Exclusions must be lowercase to match. A folder is skipped when it, or any
                // folder above it, is excluded. A drive root has an empty name and is never
                // skipped by the "$" check.
                if ((exc.Contains(path.ToLowerInvariant()) || exc.Any(x => path.ToLowerInvariant().StartsWith(x + Path.DirectorySeparatorChar))) || (!String.IsNullOrWhiteSpace(folderName) && folderName.StartsWith("$"))) return dirs;

                if (searchOpt == SearchOption.AllDirectories)
                {
                    dirs = Directory.EnumerateDirectories(path).SelectMany(x => EnumerateFiles(x, searchOpt, extList, exc, minSize));
                }
                // Size counts whole MiB and must exceed minSize: with minSize 100, a 100.9 MiB
                // file gives 100 and is dropped. A file gone before its size is read is left out.
                return dirs.Concat(Directory.EnumerateFiles(path, "*.*").Where(file =>
                                                 extList.Any(x => file.EndsWith(x, StringComparison.OrdinalIgnoreCase)) && new FileInfo(file) is var info && info.Exists && ((info.Length / 1048576) > minSize)));
            }
            catch (UnauthorizedAccessException)
            {
                return Enumerable.Empty<string>();
            }
            catch (PathTooLongException)
            {
                // No handling
                return Enumerable.Empty<string>();
            }
        }
    }
}
