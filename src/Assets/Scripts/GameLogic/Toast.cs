/*
 * Shows a message in the scene's Toast text and hides it duration seconds later; a new message
 * cancels the pending hide, so it gets its full time.
 */
using UnityEngine;
using UnityEngine.UI;

public class Toast : SceneSingleton<Toast>
{
    [SerializeField] private Text text;
    [SerializeField] private float duration = 2;

    public static void Show(string message)
    {
        Toast toast = sceneInstance;
        toast.text.text = message;
        toast.text.enabled = true;
        toast.CancelInvoke("Hide");
        toast.Invoke("Hide", toast.duration);
    }

    private void Hide()
    {
        text.enabled = false;
    }
}
