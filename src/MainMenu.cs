/*
 * Escape shows the pause canvas and cursor and freezes time. `Resume` reverses this, `GoToMenu`
 * loads a scene by build index, and `Quit` closes the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public Transform canvas;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)) {
            Pause();
        }
    }
    private void Pause() {
        canvas.gameObject.SetActive(true);
        Cursor.visible = true;
        // With a time scale of 0, `Time.deltaTime` becomes zero, so every script that scales
        // movement by it stops moving.
        Time.timeScale = 0;
    }
    public void Resume() {
        canvas.gameObject.SetActive(false);
        Time.timeScale = 1;
        Cursor.visible = false;
    }

    public void GoToMenu(int sceneIndex) {
        canvas.gameObject.SetActive(false);
        SceneManager.LoadScene(sceneIndex);
        // The time scale persists across scene loads, so without this reset a scene loaded from
        // the pause menu would start frozen.
        Time.timeScale = 1;
    }

    public void Quit() {
        Application.Quit();
    }
}
