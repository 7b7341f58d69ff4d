/*
 * Turns the post-processing and volumetric light components on this object on or off to match
 * GameSettings, at Awake and on each settings update.
 */
using UnityEngine;

public class PostProcesser : MonoBehaviour 
{
	private UnityEngine.PostProcessing.PostProcessingBehaviour postProcess;
	private VolumetricLightRenderer volume;
	
	private void Awake () 
	{
		postProcess = this.GetComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>();
		volume = this.GetComponent<VolumetricLightRenderer>();
		GameSettings.Instance.updateSettings.AddListener(this.UpdateSettings);
		this.UpdateSettings();
	}

	private void UpdateSettings()
	{
		// Either component may be absent; a null reference is skipped.
		if (postProcess != null)
		{
			postProcess.enabled = GameSettings.Instance.postProcessing;
		}

		
		if (volume != null)
		{
			volume.enabled = GameSettings.Instance.volumetricLight;
		}
	}
}
