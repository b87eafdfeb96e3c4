/*
 * Turns its own GameObject on at Detection and off at Miss.
 */
using UnityEngine;

public class Signal : MonoBehaviour
{
    public void Detection()
    {
        gameObject.SetActive(true);
    }

    public void Miss()
    {
        gameObject.SetActive(false);
    }
}
