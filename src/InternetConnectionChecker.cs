/*
 * Checks connectivity by requesting a fixed web address in a coroutine and then passing the result
 * to a callback. The registered instance runs the coroutine, so Check needs an active instance.
 */
using UnityEngine;
using System.Collections;
using System;

public class InternetConnectionChecker : MonoBehaviour {

    private static InternetConnectionChecker m_instance;

    public static InternetConnectionChecker Instance
    {
        get
        {
            return m_instance;
        }
    }

    private void Awake()
    {
        if (m_instance != null)
        {
            Debug.LogError("Dublication of Singleton");
            Destroy(this.gameObject);
        }
        else
        {
            m_instance = this;
        }
    }

    public void Check(Action<bool> action)
    {
        // The callback runs on a later frame, once the request has finished, not before Check
        // returns.
        StartCoroutine(checkInternetConnection((isConnected) => {
            action(isConnected);
        }));
    }

    private IEnumerator checkInternetConnection(Action<bool> action){
		WWW www = new WWW("http://google.com");
		yield return www;
		// A non-empty error string counts as offline; a finished request with no error counts as
		// connected.
		if (www.error != null && !www.error.Equals(string.Empty)) {
			action (false);
		} else {
			action (true);
		}
	}
}
