/*
 * Orders TMaxInfo objects by their maxAmplitude field.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Emgu.CV;
using Emgu.CV.Structure;

namespace ObbeTec
{
    public class ReverseComparer : System.Collections.Generic.IComparer<TMaxInfo>
    {
        public int Compare(TMaxInfo obj1, TMaxInfo obj2)
        {
            // Gives a negative result when obj1 has the lower maxAmplitude, so a sort puts lower
            // amplitudes first; for example, 5 and 9 give -4.
            return obj1.maxAmplitude - obj2.maxAmplitude;
        }
    }
}
