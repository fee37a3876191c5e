/*
 * Pairs a TMaxInfo with its list of borders to other objects, along with integer next, previous
 * and mergeMinimum fields.
 */
using System.Collections.Generic;

namespace ObbeTec
{
    public class TMergeObj
    {
        public List<TObjBorder> objs;
        public TMaxInfo thisObj;
        public int next;
        public int previous;
        public int mergeMinimum;
    }
}
