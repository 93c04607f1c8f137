using System.Collections.Generic;

namespace ClipExtractor.Business.Multimedia
{
    /// <summary>
    /// An output format: its name, its file extension (with the dot) and the ffmpeg arguments
    /// that make it.
    /// </summary>
    public class Format
    {
        public Format(int id, string name, string extension, string arguments)
        {
            Id = id;
            Name = name;
            Extension = extension;
            Arguments = arguments;
        }

        public int Id { get; private set; }

        public string Name { get; private set; }

        public string Extension { get; private set; }

        public string Arguments { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The formats offered, each at the place of its id.
    /// </summary>
    public class FormatCollection : List<Format>
    {
        private const string H264 = "-c:v libx264 -preset veryfast -pix_fmt yuv420p -c:a aac";
        private static FormatCollection instance = new FormatCollection
        {
            new Format(0, "AVI", ".avi", "-c:v mpeg4 -c:a libmp3lame"),
            new Format(1, "MP4", ".mp4", H264),
            new Format(2, "WMV", ".wmv", "-c:v wmv2 -c:a wmav2"),
            new Format(3, "iPhone", ".mp4", H264 + " -profile:v baseline"),
            new Format(4, "FLV", ".flv", "-c:v flv -c:a libmp3lame -ar 44100"),
            new Format(5, "Windows Phone 7", ".mp4", H264 + " -profile:v baseline"),
            new Format(6, "Android phone", ".mp4", H264 + " -profile:v baseline"),
            new Format(7, "3GP", ".3gp", "-c:v h263 -c:a aac -ac 1 -ar 22050"),
            new Format(8, "MP3", ".mp3", "-vn -c:a libmp3lame"),
            new Format(9, "WAV", ".wav", "-vn -c:a pcm_s16le")
        };

        public static FormatCollection Instance
        {
            get { return instance; }
        }

        public Format GetById(int id)
        {
            return Find(format => format.Id == id);
        }
    }
}
