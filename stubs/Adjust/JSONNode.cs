// Stand-in for the Adjust SDK's JSON node, the base of its JSON arrays and objects: a node with no children.
using System.Collections;

namespace com.adjust.sdk
{
    public class JSONNode
    {
        public virtual IEnumerator GetEnumerator()
        {
            yield break;
        }
    }
}
