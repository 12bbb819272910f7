/*
 * Unlocks the secret when SecretCodeService reports an entered code found in codes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class EnterCodeSecret : ShipSecret {
	public List<string> codes;

	public override void Register ()
	{
		SecretCodeService.onCodeEnter += SecretCodeService_onCodeEnter;
	}

	public override void Deregister ()
	{
		SecretCodeService.onCodeEnter -= SecretCodeService_onCodeEnter;
	}

	void SecretCodeService_onCodeEnter (string enteredCode)
	{
		// List.Contains uses default string equality, so matching is exact and case-sensitive.
		if(codes.Contains(enteredCode))
		{
			Complete();
		}
	}

	private void Start()
	{

	}
}
