/*
 * Quits the application when Escape is pressed, checked every frame.
 */
using UnityEngine;

	public class exit_app : MonoBehaviour {

    void Update () {
        if (Input.GetKeyDown (KeyCode.Escape)) {
            Application.Quit();
        }
    }
}
