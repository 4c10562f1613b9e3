using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class FadeGUI : MonoBehaviour {

    void OnGUI()
    {
        GUI.color = new Color(0, 0, 0, Fade.alpha);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
    }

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
