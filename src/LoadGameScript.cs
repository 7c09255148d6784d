/*
 * Asynchronously loads sceneToLoad, or Menu when it is unset, then destroys itself once loading is
 * done.
 */
using UnityEngine;
using System.Collections;

public class LoadGameScript : MonoBehaviour
{
    public static string sceneToLoad;
    
    void Start()
    {
        if (sceneToLoad == null)
        {
            sceneToLoad = "Menu";
        }
        StartCoroutine(LoadLevelWithProgress());     
    }

    IEnumerator LoadLevelWithProgress()
    {
        AsyncOperation async = Application.LoadLevelAsync(sceneToLoad);

        while(!async.isDone)
        {
            yield return null;
        }
        Destroy(gameObject);
    }

    void Awake()
    {
        // Keeps this object alive through the scene change, so the coroutine can finish.
        DontDestroyOnLoad(this);
    }
    
}
