#pragma warning disable 414
using UnityEngine;

public class ReorderableAttribute : PropertyAttribute
{
    public string ElementHeader { get; protected set; }

    public bool HeaderZeroIndex { get; protected set; }

    public bool ElementSingleLine { get; protected set; }

    /// <summary>
    /// Default constructor, the list header is set to the serialized propety's name,
    /// and the index is one based.
    /// </summary>
    public ReorderableAttribute()
    {
        // One-based indices, multi-line elements and an empty header.
        ElementHeader = string.Empty;
        HeaderZeroIndex = false;
        ElementSingleLine = false;
    }

    /// <summary>
    /// Optional constructor for displaying a custom list header
    /// </summary>
    /// <param name="headerString">Header that will be displayed for the list</param>
    /// <param name="isZeroIndex">Should indices be zero based?  (i.e. first element is 0)</param>
    /// <param name="isSingleLine">Single Line List will contract the height or elements into a single line of elements.</param>
    public ReorderableAttribute(string headerString = "", bool isZeroIndex = true, bool isSingleLine = false)
    {
        ElementHeader = headerString;
        HeaderZeroIndex = isZeroIndex;
        ElementSingleLine = isSingleLine;
    }
}
