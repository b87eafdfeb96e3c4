// Stand-in for DOTween's DG.Tweening.Plugins.Options: the options type of a Vector3 tweener.

namespace DG.Tweening.Plugins.Options;

public struct VectorOptions
{
}
