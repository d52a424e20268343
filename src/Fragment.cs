/*
 * Returns this object to ObjectBuffer three seconds after each enable.
 */
using UnityEngine;

public class Fragment : MonoBehaviour
{
	void OnEnable()
	{
		Invoke("DestroyThis",3);
	}

	private void DestroyThis()
	{
		ObjectBuffer.DestroyBufferObject(gameObject);
	}
}
