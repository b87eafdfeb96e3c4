// Stand-in for the Spine runtime (Spine, Spine.Unity): a skeleton whose bones the host adds and places,
// the SkeletonRenderer that holds it, and the SpineBone inspector attribute.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Bone
    {
        public Bone(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public float WorldX, WorldY;
    }

    public class Skeleton
    {
        public readonly List<Bone> Bones = new List<Bone>();

        public Bone FindBone(string boneName)
        {
            return Bones.Find(b => b.Name == boneName);
        }
    }
}

namespace Spine.Unity
{
    public delegate void SkeletonRendererDelegate(SkeletonRenderer skeletonRenderer);

    public class SkeletonRenderer : MonoBehaviour
    {
        public Skeleton skeleton;
        public bool valid;
        public event SkeletonRendererDelegate OnRebuild;
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SpineBone : System.Attribute
    {
        public SpineBone(string startsWith = "", string dataField = "")
        {
        }
    }
}
