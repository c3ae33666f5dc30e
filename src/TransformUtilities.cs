using UnityEngine;

namespace Stuff
{
    public class TransformUtilities
    {
        /// <summary>
        /// Puts child under parent at the parent's origin with no rotation; the scale is reset to one
        /// only when resetScale is set.
        /// </summary>
        public static void SetParentAndResetTransform(GameObject child, GameObject parent, bool resetScale)
        {
            child.transform.parent = parent.transform;
            child.transform.localPosition = Vector3.zero;
            child.transform.localRotation = Quaternion.identity;
            if (resetScale)
            {
                child.transform.localScale = Vector3.one;
            }
        }
    }
}
