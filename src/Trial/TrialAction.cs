/*
 * Holds one integer count that can be read and set without any range checks.
 */
namespace YoutubeGrabber.Trial
{
    public class TrialAction
    {
        private int count;

        public int Count
        {
            get { return count; }
            set { count = value; }
        }
    }
}
