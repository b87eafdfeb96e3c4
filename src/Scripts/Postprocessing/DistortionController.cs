/*
 * Keeps the Distortion effect's enabled flag in step with the distortion game setting. It applies
 * the setting once in Awake and again on each OnSettingsUpdated message.
 */
using UnityEngine;

[RequireComponent(typeof (Distortion))]
public class DistortionController : MonoBehaviour
{
	private Distortion distortion;
	
	void Awake()
	{
	    Messenger.RegisterAll(this);
		distortion = GetComponent<Distortion>();
        OnSettingsUpdated();
	}

    [Messenger.Handler(Events.OnSettingsUpdated)]
    private void OnSettingsUpdated()
    {
        distortion.enabled = GameManager.Data.settings.distortion;
    }
}
