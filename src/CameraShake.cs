using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on a camera. Shake moves the camera about its place for a short moment, then puts it back.
/// </summary>
public class CameraShake : MonoBehaviour
{
	public float shakeDuration = 0.5f;
	public float shakeAmount = 0.4f;
	
	private bool shaking = false;
	
	public void Shake()
	{
		// A shake already running keeps its place, so the camera returns to where it started.
		if (shaking)
			return;
		
		Debug.Log("Camera shake");
		StartCoroutine(DoShake());
	}
	
	IEnumerator DoShake()
	{
		shaking = true;
		Vector3 startPosition = transform.localPosition;
		float timer = 0.0f;
		
		while (timer < shakeDuration)
		{
			// The offset fades out over the shake.
			float amount = shakeAmount * (1.0f - timer / shakeDuration);
			transform.localPosition = startPosition + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), Random.Range(-amount, amount));
			timer += Time.deltaTime;
			yield return null;
		}
		
		transform.localPosition = startPosition;
		shaking = false;
	}
}
