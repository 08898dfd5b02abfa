/*
 * Prints every subfolder of the folder given on the command line, then every .avi, .mkv or .mp4
 * file beneath it, with an optional minimum size in MiB and further arguments as excluded folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MovieViewerLib;

namespace ListMovies
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: ListMovies <folder> [minSizeMiB] [excluded folder ...]");
                return 1;
            }
            var folder = args[0];
            // A non-numeric size makes int.Parse throw; without one the minimum is zero.
            var minSize = args.Length > 1 ? int.Parse(args[1]) : 0;
            var exclusions = args.Skip(2).ToList();
            var extensions = new List<string> { ".avi", ".mkv", ".mp4" };

            Console.WriteLine("Folders:");
            foreach (var dir in SafeFileEnumerator.EnumerateDirectories(folder, "*", SearchOption.AllDirectories, exclusions))
            {
                Console.WriteLine(dir);
            }
            Console.WriteLine("Movies:");
            // The file listing gets lower-cased copies of the exclusions, while the folder listing
            // above got them as typed.
            var lowered = exclusions.Select(x => x.ToLowerInvariant()).ToList();
            foreach (var file in SafeFileEnumerator.EnumerateFiles(folder, SearchOption.AllDirectories, extensions, lowered, minSize))
            {
                Console.WriteLine(file);
            }
            return 0;
        }
    }
}
