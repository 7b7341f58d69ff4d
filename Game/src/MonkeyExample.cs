/*
 * Initializes the SDK with SdkHash on Awake, through the terms variant when ToS is set.
 */
using UnityEngine;
using norderix.sdk;

public class MonkeyExample : MonoBehaviour {

	public string SdkHash;
	public bool ToS; 

	void Awake() {
		if (ToS) {
			NordeRixTerms.initialize (SdkHash, true);
		} else {
			NordeRixSdk.initialize (SdkHash);
		}
	}	
}
