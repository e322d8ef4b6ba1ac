/*
 * A ball that rides on the racket until it is activated, then flies upward and bounces. Each
 * racket hit picks a new direction from where the ball struck and recolours the ball to the racket
 * light's colour. Active and InActive change the velocity only when the state actually changes.
 * While the ball is inactive, Update keeps it parked above the racket and keeps GameController's
 * BuildMode on.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class Ball : MonoBehaviour {




    public bool active;
    public GameObject block;
    public GameObject racket;

    public AudioSource audioSource;
    public AudioClip boingClip;

    public Light2D light2d;
    public SpriteRenderer spriteRenderer;

    public float speed = 100f;

    /// <summary>
    /// Gives the ball's horizontal offset from the racket as a fraction of the racket width; e.g.
    /// ball x 5, racket x 0 and width 20 give 0.25.
    /// </summary>
    float hitFactor(Vector2 ballPos, Vector2 racketPos,
                  float racketWidth) {
        return (ballPos.x - racketPos.x) /
                      racketWidth;
    }

    void Start() {
        light2d = GetComponent<Light2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        audioSource = GetComponent<AudioSource>();
        //instance the color of the ball
        setColor(GameController.Instance.colors[UnityEngine.Random.Range(0, GameController.Instance.colors.Length)]);
        
    }

    public void Active() {

        if (!active) {
            GetComponent<Rigidbody2D>().velocity = Vector2.up * speed;
        }
        active = true;

    }
    public void InActive() {

        if (active) {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        active = false;
    }

    public void Update() {
        if (!active) {
            GameController.Instance.BuildMode = true;
            transform.position = new Vector3(racket.transform.position.x, racket.transform.position.y +8, 0);
        }
        
    }

    public void setColor(Color color) {
        light2d = GetComponent<Light2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        light2d.color = color;
        spriteRenderer.color = color;
    }

    void OnCollisionEnter2D(Collision2D col) {
        audioSource.PlayOneShot(boingClip);
        if (col.gameObject.name == "racket") {
            float x = hitFactor(transform.position,
                               col.transform.position,
                               col.collider.bounds.size.x);

            Vector2 dir = new Vector2(x, 1).normalized;
            Debug.Log("velocity ball:" + GetComponent<Rigidbody2D>().velocity.normalized);
            // If the ball is moving exactly straight up, x is nudged by 0.1 so the ball leaves at
            // a slight angle.
            if (GetComponent<Rigidbody2D>().velocity.normalized == Vector2.up) {
                dir = new Vector2(x + 0.1f, 1).normalized;
            }

            GetComponent<Rigidbody2D>().velocity = dir * speed;
            GameController.Instance.BuildMode = true;
            light2d.color = GameController.Instance.racket.light2d.color;
            spriteRenderer.color = GameController.Instance.racket.light2d.color;
        }
    }
}
