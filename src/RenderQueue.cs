/*
 * At start sets this sprite material's render queue to the configured value.
 */
using UnityEngine;

public class RenderQueue : MonoBehaviour
{
    public int renderQueue = 0;

    void Start()
    {
        GetComponent<SpriteRenderer>().material.renderQueue = renderQueue;
    }
    void Update()
    {
    }
}
