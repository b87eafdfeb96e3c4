/*
 * A coin that bobs up and down around its start position and, when touched, sends OnCoinCollected,
 * plays the coin effect and destroys itself.
 */
using UnityEngine;

[RequireComponent(typeof (Renderer))]
public class Coin : MonoBehaviour
{
    [SerializeField]
    private float speed = 1;

    [SerializeField]
    private float amplitude = .3f;

    private Vector2 start;

    private float random;

    private Renderer renderer;

    void Start()
    {
        random = Random.value;
        renderer = GetComponent<Renderer>();
        renderer.sharedMaterial.SetFloat("_Random", random);

        start = transform.position;
    }

    void Update()
    {
        // Adding start.x and start.y to the phase keeps coins at different spots out of step; with
        // amplitude 0.3 the y stays within start.y ± 0.3.
        var delta = Mathf.Sin(Time.time * speed + start.y + start.x) * amplitude;
        var pos = transform.position;
        pos.y = start.y + delta;
        transform.position = pos;

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        Messenger.Invoke(Events.OnCoinCollected);
        SceneSingleton<SceneEffects>.sceneInstance.PlayCoin(transform.position);
        Destroy(gameObject);
    }
}
