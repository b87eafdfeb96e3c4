/*
 * Declares a PropertyAttribute with no members, used as a marker on serialized fields; compiler
 * warning 414 is suppressed around it.
 */
#pragma warning disable 414
using UnityEngine;

public class ElementNameAttribute : PropertyAttribute
{
}
#pragma warning restore 414
