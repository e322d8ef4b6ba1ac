using UnityEngine;

public class DestroyArea : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    void OnTriggerEnter2D(Collider2D col) {
        Debug.Log("col name"+ col.name);
        // Matching is by object name, so the ball and item must keep the exact names "ball" and
        // "item".
        if (col.name == "ball") {
            GameController.Instance.activeBall(false);
            GameController.Instance.destroyBall();
        }

        if (col.name == "item") {
            GameController.Instance.itemReset();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
