/*
 * Adds one to the score every frame while the `endlessRunnerControl` found at start still exists,
 * and shows the score in `scoreText`.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndlessRunnerScore : MonoBehaviour
{
    public float score;
    private endlessRunnerControl player;
    public Text scoreText;
    void Start()
    {
        score = 0;
        player = FindObjectOfType<endlessRunnerControl>();
    }

    // Update is called once per frame
    void Update()
    {
        // After the runner is destroyed this check fails and the score freezes. Because it counts
        // frames, the score grows faster at higher frame rates.
        if (player)
        {
            score++;
        }
        
        scoreText.text = "Score: " + score;
    }
}
