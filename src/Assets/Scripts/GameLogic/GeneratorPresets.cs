/*
 * Copies the chunk count and chunk size of the preset at a complexity index onto a Generator.
 */
using System;

[Serializable]
public class GeneratorPresets
{
    [Serializable]
    public class Preset
    {
        public int chunkCount;
        public int chunkWidth;
        public int chunkHeight;
    }

    public Generator generator;
    public Preset[] presets;

    public void Init(int complexity)
    {
        // An index out of range, such as 3 with three presets, leaves the generator's sizes as
        // they were.
        if (complexity < 0 || complexity >= presets.Length)
        {
            return;
        }

        Preset preset = presets[complexity];
        generator.chunkCount = preset.chunkCount;
        generator.chunkWidth = preset.chunkWidth;
        generator.chunkHeight = preset.chunkHeight;
    }
}
