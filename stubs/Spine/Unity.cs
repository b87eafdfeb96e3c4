// Stand-in for Spine.Unity: the SkeletonRenderer that holds a skeleton, and the SpineBone inspector attribute.
using UnityEngine;

namespace Spine.Unity;

public delegate void SkeletonRendererDelegate(SkeletonRenderer skeletonRenderer);

public class SkeletonRenderer : MonoBehaviour
{
    public Skeleton skeleton;
    public bool valid;
    public event SkeletonRendererDelegate OnRebuild;
}

public class SpineBone : System.Attribute
{
    public SpineBone(string startsWith, string dataField) { }
}
