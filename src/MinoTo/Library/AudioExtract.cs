/*
 * Declares an internal class whose only member is an empty constructor.
 */
namespace MinoTo.Library
{
    class AudioExtract
    {
        public AudioExtract()
        {

        }
    }
}
