namespace MovieFinder
{
    /// <summary>
    /// A clip found on a site: its name, its description and the address of its stream.
    /// </summary>
    public class Movie
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string MovieUrl { get; set; }
    }
}
