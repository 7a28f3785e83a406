using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    private void Start()
    {
        // A run that ended or paused left timeScale at 0, and it persists across scene loads.
        Time.timeScale = 1;
        // Started by name string; renaming Loadingtomain silently breaks this.
        StartCoroutine("Loadingtomain");
    }
    void Update()
    {
           
    }

    IEnumerator Loadingtomain()
    {
        // Scaled time, so Start sets timeScale back to 1 first.
        yield return new WaitForSeconds(4f);
        SceneManager.LoadScene("MainMenu");
    }
}
