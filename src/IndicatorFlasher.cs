/*
 * Blinks a set of indicator lights by toggling their renderers. The lights start hidden and
 * nothing happens until FlashIndicators is called. From then on, Update flips them each time the
 * accumulated frame time passes a random half-period.
 */
using UnityEngine;

public class IndicatorFlasher : MonoBehaviour 
{
    private const float FLASH_DURATION_MIN = .2f;
    private const float FLASH_DURATION_MAX = .4f;

	public GameObject[] indicatorLights;
    private float timer;
    private float duration;
    private bool flashIndicators;
    private bool on;

	// Use this for initialization
	void Start () 
	{
        flashIndicators = false;
        on = false;
        ShowLights(indicatorLights, on);
        // This gives a random starting phase of 0 to 0.4 s. If it already exceeds duration, for
        // example 0.35 against 0.25, the first flashing frame toggles at once.
        timer = Random.Range(0, FLASH_DURATION_MAX);
        duration = Random.Range(FLASH_DURATION_MIN, FLASH_DURATION_MAX);
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (!flashIndicators)
            return;

        timer += Time.deltaTime;

        if (timer > duration)
        {
            timer = 0.0f;
            on = !on;
            ShowLights(indicatorLights, on);
        }
	}

	private void ShowLights(GameObject[] lights, bool on)
	{
        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].GetComponent<Renderer>().enabled = on;
        }
	}

    public void FlashIndicators()
    {
        flashIndicators = true;
    }
}
