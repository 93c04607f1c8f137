using System;

namespace MovieFinder
{
    /// <summary>
    /// Finds a clip by its page's address; Result holds it once MovieFound is raised.
    /// </summary>
    public class Finder
    {
        public event EventHandler MovieFound;

        public Movie Result { get; protected set; }

        protected void OnMovieFound(Movie movie)
        {
            Result = movie;
            if (MovieFound != null)
                MovieFound(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The clip was found through a solution that this copy may not use.
    /// </summary>
    public class LimitException : Exception
    {
        public LimitException(string solutionName)
            : base(solutionName + " is not available in this version.")
        {
            Data["solutionName"] = solutionName;
        }
    }

    public class SiteIsNotSupportedException : Exception
    {
        public SiteIsNotSupportedException(string url)
            : base("No solution supports " + url)
        {
        }
    }
}
