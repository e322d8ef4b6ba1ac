/*
 * Checks the scripts through the scene that Program.BuildScene makes, a new one per test since
 * xUnit builds a new test-class instance for each. Tests act as the engine would, running Engine
 * frames and sending trigger and collision messages by hand, then assert on positions, velocities,
 * colours, orb slots and shown markers.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using Xunit;

// The stand-in's state is static, as Unity's is: one test at a time, each in a new scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PaddleTests {

    readonly GameController game;
    readonly DestroyArea destroy;
    readonly Rigidbody2D body;

    public PaddleTests() {
        (game, destroy, _) = Program.BuildScene();
        body = game.ball.GetComponent<Rigidbody2D>();
        // Runs every Start first, so fields that Start fills, such as the racket's Light2D and
        // SpriteRenderer, are set.
        Engine.Frame(0.02f);
    }

    static void AssertColour(Component target, Color colour) {
        Assert.Equal(colour, target.GetComponent<Light2D>().color);
        Assert.Equal(colour, target.GetComponent<SpriteRenderer>().color);
    }

    /// <summary>
    /// Delivers a collision to the ball as the physics would, naming the other object's collider.
    /// </summary>
    void Hit(Component other) =>
        game.ball.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = other.GetComponent<Collider2D>() });

    [Fact]
    public void BallStartsInAPaletteColourRidingThePaddle() {
        Assert.Contains(game.ball.spriteRenderer.color, game.colors);
        AssertColour(game.ball, game.ball.spriteRenderer.color);
        game.BuildMode = false;
        game.racket.transform.position = new Vector3(30, -100, 0);
        Engine.Frame(0.02f);
        // The racket stands at (30, -100), so the expected ball sits 8 units above it.
        Assert.Equal(new Vector3(30, -92, 0), game.ball.transform.position);
        Assert.True(game.BuildMode);
    }

    [Fact]
    public void LaunchGoesUpAndASecondLaunchKeepsTheFlight() {
        game.activeBall(true);
        Assert.Equal(Vector2.up * 100, body.velocity);
        body.velocity = new Vector2(3, 4);
        game.activeBall(true);
        Assert.Equal(new Vector2(3, 4), body.velocity);
    }

    [Fact]
    public void PaddleHitTiltsByTheHitFactorAndTakesTheRacketColour() {
        game.racket.setColor(new Color(0, 1, 1));
        game.activeBall(true);
        // The racket is still at (0, -100), so the ball meets it 5 right of centre; 5 over the
        // width of 20 gives the expected 0.25, about (24.25, 97.01) at speed 100.
        game.ball.transform.position = new Vector3(5, -96, 0);
        body.velocity = new Vector2(3, -4);
        Hit(game.racket);
        Assert.Equal(new Vector2(0.25f, 1).normalized * 100, body.velocity);
        AssertColour(game.ball, new Color(0, 1, 1));

        // The ball is not moved and now arrives straight up, yet the expected factor is 0.35.
        body.velocity = Vector2.up * 100;
        Hit(game.racket);
        var nudged = new Vector2(0.35f, 1).normalized * 100;
        Assert.Equal(nudged, body.velocity);
        // Touching the destroy area's collider must leave the velocity as it was.
        Hit(destroy);
        Assert.Equal(nudged, body.velocity);
    }

    [Fact]
    public void LostBallStopsRidesThePaddleAndTakesANewColour() {
        game.activeBall(true);
        // With a one-colour palette Random.Range(0, 1) can only pick index 0, so the new colour is
        // known.
        game.colors = new[] { new Color(0, 0, 1) };
        Program.Trigger(destroy, game.ball);
        Engine.Frame(0.02f);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(new Vector3(0, -92, 0), game.ball.transform.position);
        AssertColour(game.ball, new Color(0, 0, 1));
    }

    [Fact]
    public void CaughtItemColoursTheRacket() {
        game.item.GetComponent<Light2D>().color = new Color(1, 0, 1);
        Program.Trigger(game.item, game.racket);
        AssertColour(game.racket, new Color(1, 0, 1));
    }

    [Fact]
    public void LostItemIsDroppedAgainFromTheTop() {
        var item = game.item;
        // Sends the trigger both ways, to the destroy area and to the item, expecting the same
        // reset each time.
        foreach (var (area, other) in new (Component, Component)[] { (destroy, item), (item, destroy) }) {
            item.transform.position = new Vector3(0, -130, 0);
            item.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -50);
            Program.Trigger(area, other);
            Assert.Equal(150, item.transform.position.y);
            Assert.InRange(item.transform.position.x, -85, 84);
            Assert.Equal(Vector2.zero, item.GetComponent<Rigidbody2D>().velocity);
            Assert.Contains(item.GetComponent<Light2D>().color, game.colors);
        }
    }
}

public class CauldronTests {

    /// <summary>
    /// A field initialiser runs per test instance, so each test gets its own scene.
    /// </summary>
    readonly CauldronScript cauldron = Program.BuildScene().cauldron;

    int[] Shown() => Program.Shown(cauldron);

    void Seconds(int count) {
        for (int i = 0; i < count; i++) Engine.Frame(1);
    }

    [Fact]
    public void EachOrbFillsTheFirstEmptySlotAndAFifthIsDropped() {
        cauldron.TakeOrbWater();
        cauldron.TakeOrbFire();
        cauldron.TakeOrbZot();
        cauldron.TakeOrbNature();
        cauldron.TakeOrbFire();
        Seconds(1);
        // These give the codes water 2, fire 1, zot 4 and nature 3, in call order; the fifth orb
        // leaves no trace.
        Assert.Equal(new[] { 2, 1, 4, 3 }, cauldron.Orb);
        Assert.Equal(new[] { 1, 4, 11, 14 }, Shown());
    }

    [Fact]
    public void CookingNeedsAnOrbCountsSecondsAndAnOrbSetsItBack() {
        cauldron.CookRecipe();
        Seconds(3);
        Assert.Equal(0, cauldron.CounterRecipe);
        cauldron.TakeOrbFire();
        cauldron.CookRecipe();
        Seconds(5);
        Assert.Equal(5, cauldron.CounterRecipe);
        Seconds(1);
        cauldron.TakeOrbWater();
        // After six seconds of cooking, taking an orb is expected to set the counter to 3.
        Assert.Equal(3, cauldron.CounterRecipe);
    }

    [Fact]
    public void FourOrbsCookIntoAMagicThatClearCauldronTakesOut() {
        cauldron.TakeOrbNature();
        cauldron.TakeOrbZot();
        cauldron.TakeOrbFire();
        cauldron.TakeOrbWater();
        cauldron.CookRecipe();
        Seconds(10);
        Engine.Frame(0); // the markers follow the emptied slots a frame later
        // Same codes as the orbs taken, in taking order: nature 3, zot 4, fire 1, water 2.
        Assert.Equal(new[] { 3, 4, 1, 2 }, cauldron.CookedMagic);
        Assert.Equal(new int[4], cauldron.Orb);
        Assert.True(cauldron.CauldronHasAMagic);
        Assert.Equal(new[] { 16 }, Shown());
        cauldron.ClearCauldron();
        Assert.Empty(Shown());
        Assert.True(cauldron.CauldronIsFree);
        Assert.False(cauldron.CauldronHasAMagic);
    }

    [Fact]
    public void RecipeExplodesAtTheEndOfItsTimer() {
        // Two and then four fire orbs, in the same cauldron, so the second round also checks that
        // cooking starts again after an explosion.
        foreach (var orbs in new[] { 2, 4 }) {
            for (int i = 0; i < orbs; i++) cauldron.TakeOrbFire();
            cauldron.CookRecipe();
            Seconds(20);
            Assert.Equal(0, cauldron.CounterRecipe);
            Assert.Equal(new int[4], cauldron.Orb);
            Assert.Equal(new int[4], cauldron.CookedMagic);
            Seconds(1);
            Assert.Empty(Shown());
            Assert.Equal(0, cauldron.CounterRecipe);
        }
    }
}
