/*
 * Declares a PropertyAttribute with no members, used as a marker on serialized fields for Unity
 * property drawers.
 */
using UnityEngine;

public class EditScriptableAttribute : PropertyAttribute
{
}
