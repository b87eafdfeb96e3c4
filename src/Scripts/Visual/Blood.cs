/*
 * Holds a serialized render texture and issues one Graphics.DrawTexture call with it when the
 * component starts.
 */
using UnityEngine;

public class Blood : MonoBehaviour
{
	[SerializeField]
	private RenderTexture texture;
	
	void Start ()
	{
		Graphics.DrawTexture(new Rect(), texture);
	}
	
	void Update ()
	{
	
	}
}
