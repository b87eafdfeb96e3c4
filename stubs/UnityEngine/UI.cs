// Stand-in for UnityEngine.UI: a Text keeps its text.

namespace UnityEngine.UI;

public class Text : Behaviour
{
    public string text;
}
