/*
 * Connects the Tenjin SDK when the component starts.
 */
using UnityEngine;
using Facebook.Unity;

public class TenJinsdk : MonoBehaviour
{
	private void Start()
	{
		Tenjin.getInstance("YOUR_TENJIN_API_KEY").Connect();
	}

	private void Update()
	{
	}
}
