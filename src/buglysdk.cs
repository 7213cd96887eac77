/*
 * Starts Bugly crash reporting with debug mode off and exception capture enabled.
 */
using UnityEngine;
using Facebook.Unity;

public class buglysdk : MonoBehaviour
{
	private void Start()
	{
		BuglyAgent.ConfigDebugMode(false);
		BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
		BuglyAgent.EnableExceptionHandler();
	}

	private void Update()
	{
	}
}
