/*
 * Caches the paddle's Light2D and SpriteRenderer in Start, so setColor, painting both one colour,
 * works only after a frame has run.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class Racket : MonoBehaviour {

    public Light2D light2d;
    public SpriteRenderer spriteRenderer;

    void Start() {
        light2d = GetComponent<Light2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void setColor(Color color) {
        light2d.color = color;
        spriteRenderer.color = color;
    }
}
