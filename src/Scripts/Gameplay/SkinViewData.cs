/*
 * Serializable record tying a skin id to a display name and preview object.
 */
using System;
using UnityEngine;

[Serializable]
public class SkinViewData
{
    public int id;
    public string name;
    public GameObject preview;
}
