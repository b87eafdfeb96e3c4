/*
 * Base for dialogs: showing and hiding switch the whole game object on and off.
 */
using UnityEngine;

public class Dialog : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
