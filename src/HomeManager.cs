/*
 * On the first scene start in a run, waits 2 seconds, then fades the background to transparent and
 * hides the home container; later starts hide it at once.
 */
using UnityEngine;
using System.Collections;

public class HomeManager : MonoBehaviour
{
    public GameObject homeContainer;
    public tk2dSprite background;

    static bool hasLoaded = false;

	void Start () 
    {
        if(!hasLoaded)
        {
            Invoke("StartFading", 2.0f);
            hasLoaded = true;
        }
        else
        {
            homeContainer.SetActive(false);
        }
	}
	
	private void StartFading () 
    {

        StartCoroutine(FadeTo(0.0f, 2.0f));
	}


    private IEnumerator FadeTo(float aValue, float aTime)
    {

        
        float alpha = background.color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
            background.color = newColor;

            // Hides the container when the fade passes 90 percent, before it fully ends.
            if (t > 0.9f)
                homeContainer.SetActive(false);

            yield return null;
        }
    }
}
