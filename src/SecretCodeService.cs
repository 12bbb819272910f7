/*
 * Passes each submitted code to listeners of the static onCodeEnter event without checking it.
 */
using UnityEngine;
using System;

public class SecretCodeService : SingletonBehaviour<SecretCodeService>
{
    public static event Action<string> onCodeEnter;

	void Start () {

	}

    public void SubmitCode(string code)
    {
        if (onCodeEnter != null) onCodeEnter(code);
    }
}
