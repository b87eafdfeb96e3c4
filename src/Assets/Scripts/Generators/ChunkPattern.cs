/*
 * Placement rule for a set of pattern groups; ReturnSelectedElements yields each ChunkType value
 * whose bit 1 << value is set, so 5 gives 0 and 2.
 */
using CreativeSpore.SuperTilemapEditor;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class ChunkPattern
{
    [EnumFlags] public ChunkType chunkTypes;
    [Range(0, 1)] public float propability = 1;
    public int expand;
    public TilemapGroup[] patterns;

    public IEnumerable<int> ReturnSelectedElements()
    {
        return Enum.GetValues(typeof(ChunkType)).Cast<int>().Where(i => ((int)chunkTypes & 1 << i) != 0);
    }
}
