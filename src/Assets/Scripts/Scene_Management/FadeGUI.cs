/*
 * Starts a one-second fade to opaque and loads the requested scene one second later, so the switch
 * happens once the fade is done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class FadeGUI : MonoBehaviour {

    public void StartLoading(string scene)
    {
        StartCoroutine(Fade.FadeScreen(1, 1));
        StartCoroutine(Load(scene));
    }

    IEnumerator Load(string scene)
    {
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene(scene);
    }
}
