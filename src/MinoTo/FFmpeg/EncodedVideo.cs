/*
 * A mutable holder for four values (encoded video path, thumbnail path, log text and a success
 * flag), each property reading and writing its own backing field with no validation.
 */
namespace MinoTo.FFmpeg {
    public class EncodedVideo {
        private string encodedVideoPath;
        private string thumbnailPath;
        private string encodingLog;
        private bool success;
        public string EncodedVideoPath {
            get => this.encodedVideoPath;
            set => this.encodedVideoPath = value;
        }
        public string ThumbnailPath {
            get => this.thumbnailPath;
            set => this.thumbnailPath = value;
        }
        public string EncodingLog {
            get => this.encodingLog;
            set => this.encodingLog = value;
        }
        /// <summary>
        /// Success stays false and the three strings stay null until a caller sets them.
        /// </summary>
        public bool Success {
            get => this.success;
            set => this.success = value;
        }
    }
}
