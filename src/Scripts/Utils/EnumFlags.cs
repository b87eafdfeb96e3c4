/*
 * Declares a PropertyAttribute with no members, used to mark enum fields; compiler warning 414 is
 * suppressed around it.
 */
#pragma warning disable 414
using UnityEngine;

public class EnumFlagsAttribute : PropertyAttribute
{
}
#pragma warning restore 414
