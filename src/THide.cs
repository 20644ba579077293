/*
 * Hides its game object once more than m_fDelay seconds pass since Start or the latest SetHide
 * call.
 */
using UnityEngine;

public class THide : MonoBehaviour
{
	private float startTime;

	public float m_fDelay;

	public void SetHide(float delay = 0f)
	{
		startTime = Time.time;
		m_fDelay = delay;
	}

	private void Start()
	{
		startTime = Time.time;
	}

	private void Update()
	{
		// Zero means never hide, so SetHide() with no argument cancels a pending hide.
		if (m_fDelay == 0f)
		{
			return;
		}
		float time = Time.time;
		if (time - startTime > m_fDelay)
		{
			base.gameObject.SetActive(false);
		}
	}
}
