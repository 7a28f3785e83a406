using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    private void Start()
    {
        // Started by name string; renaming Loadingtomain silently breaks this.
        StartCoroutine("Loadingtomain");
    }
    void Update()
    {
           
    }

    IEnumerator Loadingtomain()
    {
        // Scaled time: a timeScale of zero stalls loading.
        yield return new WaitForSeconds(4f);
        SceneManager.LoadScene("MainMenu");
    }
}
