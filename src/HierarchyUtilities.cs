using UnityEngine;

namespace Stuff
{
    public class HierarchyUtilities
    {
        /// <summary>
        /// The nearest T on the object or, going up, on one of its parents; null when none has one.
        /// </summary>
        public static Component Get_From_Parents<T>(GameObject gameObject) where T : Component
        {
            for (Transform t = gameObject.transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The first T on one of the object's brothers (the other children of its parent).
        /// </summary>
        public static Component Get_From_Brotherhood<T>(GameObject gameObject) where T : Component
        {
            Transform parent = gameObject.transform.parent;
            if (parent == null)
            {
                return null;
            }
            foreach (Transform brother in parent)
            {
                T found = brother.GetComponent<T>();
                if (brother != gameObject.transform && found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
