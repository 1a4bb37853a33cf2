/*
 * Shows two immediate-mode buttons near the screen bottom: Attack switches on the Animator of the
 * first two player entries, and reset reloads the scene named testttt.
 */
using UnityEngine;

public class GUIScript : MonoBehaviour
{
    public Animator[] player;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(100, Screen.height - 150, Screen.width - 400, 50), "Attack"))
        {
            player[0].GetComponent<Animator>().enabled = true;
            player[1].GetComponent<Animator>().enabled = true;
        }
        if (GUI.Button(new Rect(100, Screen.height - 200, Screen.width - 400, 50), "reset"))
        {
            Application.LoadLevel("testttt");
        }
    }
}
