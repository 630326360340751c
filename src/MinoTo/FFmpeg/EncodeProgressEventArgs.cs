/*
 * Holds one progress report for an encode: the raw output line, frame rate, percentage, frame
 * counts and an index. Each is an unchecked get/set over its own field, so whoever raises the
 * event fills in and keeps the values consistent.
 */
namespace MinoTo.FFmpeg
{
    using System;

    public class EncodeProgressEventArgs : EventArgs
    {
        
        private string rawOutputLine;

        
        /// <summary>
        /// As a short, this field tops out at 32767, so a larger rate must be limited before it is
        /// assigned.
        /// </summary>
        private short fps;
        // Frames per/second converted

        
        private short percentage;
        // Percentage done

        
        private long currentFrame;

        
        /// <summary>
        /// Stays 0 until set, so a caller dividing CurrentFrame by TotalFrames must check for zero
        /// first.
        /// </summary>
        private long totalFrames;

        
        /// <summary>
        /// Exposed only through the lower-case index property below, not under its own name.
        /// </summary>
        private int IndexOfList;

        public string RawOutputLine
        {
            get
            {
                return this.rawOutputLine;
            }
            set
            {
                this.rawOutputLine = value;
            }
        }

        public short FPS
        {
            get
            {
                return this.fps;
            }
            set
            {
                this.fps = value;
            }
        }

        public short Percentage
        {
            get
            {
                return this.percentage;
            }
            set
            {
                this.percentage = value;
            }
        }

        public long CurrentFrame
        {
            get
            {
                return this.currentFrame;
            }
            set
            {
                this.currentFrame = value;
            }
        }

        public long TotalFrames
        {
            get
            {
                return this.totalFrames;
            }
            set
            {
                this.totalFrames = value;
            }
        }

        public int index
        {
            get
            {
                return this.IndexOfList;
            }
            set
            {
                this.IndexOfList = value;
            }
        }
    }
}
