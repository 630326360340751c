namespace MinoTo.FFmpeg
{
    /// <summary>
    /// A file to encode and what Encoder.GetVideoInfo learns of it. Duration stays 0 until then.
    /// </summary>
    public class VideoFile
    {
        private string path;

        // Length in seconds
        private float duration;

        public VideoFile(string path)
        {
            this.path = path;
        }

        public string Path
        {
            get
            {
                return this.path;
            }
        }

        public float Duration
        {
            get
            {
                return this.duration;
            }
            set
            {
                this.duration = value;
            }
        }
    }
}
