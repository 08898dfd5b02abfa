/*
 * Checks that ImageListViewResources yields two exact label strings and non-null placeholder and
 * sort images, all read from its embedded resource.
 */
using Xunit;

namespace MovieViewerLib.Tests
{
    public class ImageListViewResourcesTests
    {
        [Fact]
        public void LabelsAndImagesLoadFromTheEmbeddedResource()
        {
            Assert.Equal("File Name", ImageListViewResources.FileName);
            Assert.Equal("ISO Speed", ImageListViewResources.ISOSpeed);
            Assert.NotNull(ImageListViewResources.DefaultImage);
            Assert.NotNull(ImageListViewResources.ErrorImage);
            Assert.NotNull(ImageListViewResources.SortAscending);
            Assert.NotNull(ImageListViewResources.SortDescending);
        }
    }
}
