/*
 * Tests SafeFileEnumerator against a real folder tree: each test builds files or folders under a
 * random root with Make, runs an enumeration and compares full paths, sorting both sides unless
 * order is what is checked. xUnit creates a new instance per test, so each gets its own root,
 * which Dispose deletes with everything in it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace MovieViewerLib.Tests
{
    public class SafeFileEnumeratorTests : IDisposable
    {
        private const long MiB = 1048576;
        private static readonly List<string> Movies = new List<string> { ".avi", ".mkv", ".mp4" };
        /// <summary>
        /// A new random name per instance keeps tests from sharing a tree.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Creates any missing parent folders, then a file whose length is set to exactly size
        /// bytes, and returns its full path.
        /// </summary>
        private string Make(long size, params string[] parts)
        {
            var path = Path.Combine(root, Path.Combine(parts));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var stream = File.Create(path))
            {
                stream.SetLength(size);
            }
            return path;
        }

        [Fact]
        public void EnumerateFilesKeepsMoviesAboveMinSizeAndSkipsDollarFolders()
        {
            // The upper-case extension must still match the lower-case list.
            var top = Make(2 * MiB, "a.MKV");
            var nested = Make(2 * MiB, "sub", "deeper", "b.avi");
            Make(2 * MiB, "sub", "notes.txt");
            // At 1.9 MiB this file must be left out with a minimum of 1, while the 2 MiB files
            // pass.
            Make(19 * MiB / 10, "sub", "small.mp4");
            // A folder whose name starts with $ is expected to be skipped with its contents.
            Make(2 * MiB, "$RECYCLE.BIN", "c.mp4");

            var all = SafeFileEnumerator.EnumerateFiles(root, SearchOption.AllDirectories, Movies, new List<string>(), 1);
            var topOnly = SafeFileEnumerator.EnumerateFiles(root, SearchOption.TopDirectoryOnly, Movies, new List<string>(), 1);

            Assert.Equal(new[] { nested, top }.OrderBy(x => x), all.OrderBy(x => x));
            Assert.Equal(new[] { top }, topOnly);
        }

        [Fact]
        public void EnumerateFilesSkipsAnExcludedFolderAndWhatLiesBeneathIt()
        {
            var kept = Make(MiB, "new", "a.mkv");
            Make(MiB, "old", "inner", "b.mkv");
            // Exclusions are given as lower-cased full paths; starting inside the excluded folder
            // must also yield nothing.
            var exclusions = new List<string> { Path.Combine(root, "old").ToLowerInvariant() };

            var fromRoot = SafeFileEnumerator.EnumerateFiles(root, SearchOption.AllDirectories, Movies, exclusions, 0);
            var fromInner = SafeFileEnumerator.EnumerateFiles(Path.Combine(root, "old", "inner"), SearchOption.AllDirectories, Movies, exclusions, 0);

            Assert.Equal(new[] { kept }, fromRoot);
            Assert.Empty(fromInner);
        }

        [Fact]
        public void EnumerateDirectoriesListsNestedMatchesFirstAndSkipsExcludedFolders()
        {
            foreach (var dir in new[] { Path.Combine("m1", "m2"), Path.Combine("o", "m3"), Path.Combine("x", "m4") })
            {
                Directory.CreateDirectory(Path.Combine(root, dir));
            }
            var exclusions = new List<string> { Path.Combine(root, "x") };

            var dirs = SafeFileEnumerator.EnumerateDirectories(root, "m*", SearchOption.AllDirectories, exclusions).ToList();

            // The folder o does not match m* but its child m3 does, and m4 is hidden under the
            // excluded x; m1 is expected last, after its nested match m2.
            var expected = new[] { Path.Combine(root, "m1", "m2"), Path.Combine(root, "o", "m3"), Path.Combine(root, "m1") };
            Assert.Equal(expected.OrderBy(x => x), dirs.OrderBy(x => x));
            Assert.Equal(Path.Combine(root, "m1"), dirs.Last());
        }
    }
}
