using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the main camera after a wall hit or an empty health bar, then opens the game over screen.
/// </summary>
public class CameraShake : MonoBehaviour {

	public float shakeDuration = 0.5f;
	public float shakeAmount = 0.1f;

	public void startShaking()
	{
		StartCoroutine (shake ());
	}

	IEnumerator shake()
	{
		Vector3 originalPosition = Camera.main.transform.position;
		float timeElapsed = 0f;
		while (timeElapsed < shakeDuration) {
			timeElapsed += Time.deltaTime;
			Camera.main.transform.position = originalPosition + new Vector3 (Random.Range (-shakeAmount, shakeAmount), Random.Range (-shakeAmount, shakeAmount), 0);
			yield return null;
		}
		Camera.main.transform.position = originalPosition;
		GameManager.instance.gameOver ();
	}
}
