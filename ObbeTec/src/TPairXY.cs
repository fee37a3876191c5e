/*
 * Holds integer X and Y coordinates together with an integer value.
 */
namespace ObbeTec
{
    public class TPairXY
    {
        public int X = 0, Y = 0;
        /// <summary>
        /// Starts at -1, while X and Y start at 0.
        /// </summary>
        public int value = -1;
    }
}
