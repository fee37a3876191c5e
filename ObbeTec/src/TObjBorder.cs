/*
 * Records another object as an integer, together with the highest intensity value stored for that
 * border.
 */
namespace ObbeTec
{
    public class TObjBorder
    {
        public int otherObj;
        public int maxIntensity;
    }
}
