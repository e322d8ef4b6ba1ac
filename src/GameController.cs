using UnityEngine;

public class GameController : MonoBehaviour {

    public static GameController Instance;

    public Color[] colors = { new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 1, 0), new Color(1, 1, 0) };
    public bool BuildMode;

    public Ball ball;
    public Racket racket;
    public Item item;

    void Awake() {
        Instance = this;
    }

    public void activeBall(bool active) {
        if (active) {
            ball.Active();
        } else {
            ball.InActive();
        }
    }

    // The lost ball comes back as a fresh one, with a new colour as Ball.Start gives it.
    public void destroyBall() {
        ball.setColor(colors[Random.Range(0, colors.Length)]);
    }

    public void itemReset() {
        item.Reset();
    }
}
