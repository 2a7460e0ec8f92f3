/*
 * Parses a text success flag into an AN_PlusShareResult and passes it to the one callback
 * registered through AttachBuilderCallback.
 */
using UnityEngine;
using UnityEngine.UI;

public class AN_PlusShareListener : MonoBehaviour {

	public delegate void PlusShareCallback(AN_PlusShareResult result);

	
	//--------------------------------------
	//  Public Methods
	//--------------------------------------

	public void AttachBuilderCallback(PlusShareCallback callback) {
		// Replaces any earlier callback, since only one is kept at a time.
		builderCallback = callback;
	}

	
	//--------------------------------------
	//  Private Methods
	//--------------------------------------


	private void OnPlusShareCallback(string res) {

		// bool.Parse accepts only "true" or "false", ignoring case, and throws on other text.
		bool isSuccess = bool.Parse(res);
		AN_PlusShareResult shareResult =  new AN_PlusShareResult(isSuccess);
		// Until a callback is attached, the default empty delegate absorbs the result.
		builderCallback(shareResult);


	}

	
	//--------------------------------------
	//  Get / Set
	//--------------------------------------


	private PlusShareCallback builderCallback =  delegate(AN_PlusShareResult result) {};

}
