// Stand-in for the Spine runtime (namespace Spine): a skeleton whose bones the host adds and places.
using System.Collections.Generic;

namespace Spine;

public class Bone
{
    public string Name;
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
