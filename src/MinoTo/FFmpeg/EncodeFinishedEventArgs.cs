/*
 * Carries one EncodedVideo for an encode-finished event through a plain get/set over a field, with
 * no checks, so the value may be null.
 */
namespace MinoTo.FFmpeg
{
    using System;

    public class EncodeFinishedEventArgs : EventArgs
    {
        
        private EncodedVideo encodedVideo;

        public EncodedVideo EncodedVideoInfo
        {
            get
            {
                return this.encodedVideo;
            }
            set
            {
                this.encodedVideo = value;
            }
        }
    }
}
