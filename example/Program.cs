// The start. It plays the Unity engine's part: builds the objects that the game's scene holds,
// runs frames, and delivers the collisions, triggers and button presses; the scripts do the rest.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public static class Program {

    /// <summary>
    /// Builds a fresh scene and returns the three scripts the callers drive. Each MonoBehaviour's
    /// Awake runs inside its GameObject constructor, so GameController.Instance is set as soon as
    /// that object is built. The references assigned below are set before any Start, which waits
    /// for the first Engine.Frame.
    /// </summary>
    public static (GameController game, DestroyArea destroy, CauldronScript cauldron) BuildScene() {
        // Clears the engine's static list of behaviours and its clock; without it each call would
        // keep updating the scripts of every earlier scene.
        Engine.Reset();
        var game = new GameObject("GameController", typeof(GameController)).GetComponent<GameController>();
        var racket = new GameObject("racket", typeof(Racket), typeof(Light2D), typeof(SpriteRenderer), typeof(Collider2D));
        racket.transform.position = new Vector3(0, -100, 0);
        // The paddle's collider is 20 wide and centred on the paddle, at (0, -100) here.
        racket.GetComponent<Collider2D>().bounds = new Bounds(racket.transform.position, new Vector3(20, 4, 0));
        var ball = new GameObject("ball", typeof(Ball), typeof(Light2D), typeof(SpriteRenderer), typeof(AudioSource), typeof(Rigidbody2D), typeof(Collider2D));
        ball.GetComponent<Ball>().racket = racket;
        var item = new GameObject("item", typeof(Item), typeof(Light2D), typeof(Rigidbody2D), typeof(AudioSource), typeof(Collider2D));
        var destroy = new GameObject("destroy", typeof(DestroyArea), typeof(Collider2D));
        var cauldron = new GameObject("cauldron", typeof(CauldronScript));
        // Seventeen hidden children, in order; Shown reads them back by index 0 to 16, so the
        // count and order must match.
        for (int i = 0; i < 17; i++) {
            var marker = new GameObject("marker " + i);
            marker.SetActive(false);
            marker.transform.SetParent(cauldron.transform);
        }
        game.racket = racket.GetComponent<Racket>();
        game.ball = ball.GetComponent<Ball>();
        game.item = item.GetComponent<Item>();
        return (game, destroy.GetComponent<DestroyArea>(), cauldron.GetComponent<CauldronScript>());
    }

    /// <summary>
    /// Calls OnTriggerEnter2D on every component of the receiving object that has it, passing the
    /// other object's Collider2D, which is null when that object has none.
    /// </summary>
    public static void Trigger(Component to, Component other) =>
        to.gameObject.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());

    // Each of two meeting colliders gets OnTriggerEnter2D with the other, as the physics would.
    static void Touch(Component a, Component b) {
        Trigger(a, b);
        Trigger(b, a);
    }

    /// <summary>
    /// Indices of the markers now active: with markers 1 and 4 shown it gives [1, 4].
    /// </summary>
    public static int[] Shown(CauldronScript c) =>
        Enumerable.Range(0, 17).Where(i => c.transform.GetChild(i).gameObject.activeSelf).ToArray();

    static void Print(string step, CauldronScript c) {
        // CookedMagic may be null; it prints as empty then.
        Console.WriteLine($"{step}: orbs {string.Join(",", c.Orb)}, CounterRecipe {c.CounterRecipe}, " +
            $"CookedMagic {string.Join(",", c.CookedMagic ?? new int[0])}, markers shown [{string.Join(",", Shown(c))}]");
    }

    public static void Main() {
        var (game, destroy, cauldron) = BuildScene();
        var ball = game.ball;
        var body = ball.GetComponent<Rigidbody2D>();
        var item = game.item;
        // Three frames with the paddle at x = 0, 10 and 20; the first also runs each Start.
        for (int x = 0; x <= 20; x += 10) {
            game.racket.transform.position = new Vector3(x, -100, 0);
            Engine.Frame(0.02f);
            Console.WriteLine($"racket at {game.racket.transform.position}: ball at {ball.transform.position}, colour {ball.spriteRenderer.color}, BuildMode {game.BuildMode}");
        }
        game.activeBall(true);
        Console.WriteLine($"launch: velocity {body.velocity}");

        game.itemReset();
        Touch(item, game.racket);
        Console.WriteLine($"item caught: item {item.GetComponent<Light2D>().color}, racket {game.racket.light2d.color}, {game.racket.spriteRenderer.color}");

        // The loop left the paddle at x = 20, so a ball at x = 25 meets it 5 right of centre, half
        // of its half-width of 10.
        body.velocity = new Vector2(30, -90);
        ball.transform.position = new Vector3(25, -96, 0);
        ball.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = game.racket.GetComponent<Collider2D>() });
        Console.WriteLine($"hit 5 right of the paddle's centre (width 20): velocity {body.velocity}, colour {ball.spriteRenderer.color}");

        Touch(ball, destroy);
        // A frame after the trigger, so the scripts' Update runs before the result is printed.
        Engine.Frame(0.02f);
        Console.WriteLine($"ball lost: velocity {body.velocity}, at {ball.transform.position}, colour {ball.spriteRenderer.color}");

        Touch(item, destroy);
        Console.WriteLine($"item lost: at {item.transform.position}, velocity {item.GetComponent<Rigidbody2D>().velocity}, colour {item.GetComponent<Light2D>().color}");

        cauldron.TakeOrbFire();
        cauldron.TakeOrbWater();
        cauldron.TakeOrbNature();
        cauldron.TakeOrbZot();
        cauldron.CookRecipe();
        // Each frame moves the engine clock one second, firing whatever InvokeRepeating calls have
        // fallen due.
        while (!cauldron.CauldronHasAMagic) {
            Engine.Frame(1);
            Print("cooking", cauldron);
        }
        cauldron.ClearCauldron();
        Engine.Frame(1);
        Print("cleared", cauldron);
        while (cauldron.cauldronIsCooking) {
            Engine.Frame(1);
        }
        // An extra frame after the timer stops, so per-frame updates catch up before printing.
        Engine.Frame(1);
        Print("timer ran out", cauldron);
        cauldron.TakeOrbFire();
        cauldron.TakeOrbWater();
        cauldron.CookRecipe();
        Engine.Frame(1);
        Print("two orbs cooking", cauldron);
        while (cauldron.cauldronIsCooking) {
            Engine.Frame(1);
        }
        Engine.Frame(1);
        Print("left to explode", cauldron);
    }
}
