/*
 * A falling pickup that recolours the racket when caught. Reset drops it at a random x from -85 to
 * 84 at height 150, with zero velocity and a random colour from GameController. Touching the
 * racket passes that colour on and plays the item's sound, and touching the destroy area asks
 * GameController to reset it.
 */
using System;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using Random = UnityEngine.Random;

public class Item : MonoBehaviour
{


    Light2D light2d;
    Rigidbody2D body;

    // Start is called before the first frame update
    void Start()
    {
        light2d = GetComponent<Light2D>();
        body = GetComponent<Rigidbody2D>();
    }

    public void Reset() {
        transform.position = new Vector3(Random.Range(-85, 85), 150, 0);
        
        // Reset can run before Start, so the components are fetched here if they are still
        // missing.
        if (body == null) {
            body = GetComponent<Rigidbody2D>();

        }
        if (light2d == null) {

            light2d = GetComponent<Light2D>();
        }

        body.velocity = Vector2.zero;
        // instance the color of the item
        light2d.color = GameController.Instance.colors[UnityEngine.Random.Range(0, GameController.Instance.colors.Length)];
    }

    void OnTriggerEnter2D(Collider2D col) {
        
         if (col.name == "racket") {
           
            GameController.Instance.racket.setColor(light2d.color);
            // suona 
            Debug.Log("change color racket");

            GetComponent<AudioSource>().Play();
                }

        if (col.name == "destroy") {
            GameController.Instance.itemReset();
        }
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
