using System.Collections.Generic;

namespace ClipExtractor.Business.Multimedia
{
    /// <summary>
    /// A picture size; "Original" (0 x 0) keeps the source's size.
    /// </summary>
    public class Resolution
    {
        public Resolution(string name, int width, int height)
        {
            Name = name;
            Width = width;
            Height = height;
        }

        public string Name { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The resolution lists that the Start screen offers for each kind of format.
    /// </summary>
    public class ResolutionCollection : List<Resolution>
    {
        private static readonly Resolution Original = new Resolution("Original", 0, 0);

        public static ResolutionCollection Instance
        {
            get { return new ResolutionCollection { Original }; }
        }

        public static ResolutionCollection InstanceHD
        {
            get { return new ResolutionCollection { Original, Make(640, 360), Make(854, 480), Make(1280, 720), Make(1920, 1080) }; }
        }

        public static ResolutionCollection InstanceWP7
        {
            get { return new ResolutionCollection { Make(320, 240), Make(480, 320), Make(800, 480) }; }
        }

        public static ResolutionCollection Instance3gp
        {
            get { return new ResolutionCollection { Make(176, 144), Make(352, 288) }; }
        }

        private static Resolution Make(int width, int height)
        {
            return new Resolution(width + " x " + height, width, height);
        }
    }
}
