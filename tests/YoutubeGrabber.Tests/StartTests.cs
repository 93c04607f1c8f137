using System.IO;
using System.Windows.Forms;
using Xunit;

namespace YoutubeGrabber.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsWithTheAddressOfItsFirstArgumentAndTheBuildNumber()
        {
            Ui.Open("http://www.youtube.com/watch?v=abc", true);
            Start start = Ui.WaitForScreen<Start>();
            Assert.Equal("http://www.youtube.com/watch?v=abc", Ui.Text(start, "url"));
            Assert.Equal("Build: 1.0.0.0", Ui.Text(start, "labelBuildNo"));
        }
    }
}
