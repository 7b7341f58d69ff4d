/*
 * Captures the main camera's view into a Texture2D. The camera renders once into a temporary
 * RenderTexture, and its pixels are read back. SaveScreenshotToFile also writes that capture as a
 * PNG, and pressing Space while a ScreenShoot component is active saves Test.png.
 */
using UnityEngine;

public class ScreenShoot : MonoBehaviour {
	public static Texture2D TakeScreenShot()
	{
		return Screenshot();
	}

	private static Texture2D Screenshot()
	{
		int resWidth = Camera.main.pixelWidth;
		int resHeight = Camera.main.pixelHeight;
		Camera camera = Camera.main;

		RenderTexture rt = new RenderTexture(resWidth, resHeight, 32);
		camera.targetTexture = rt;
		Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
		camera.Render();
		RenderTexture.active = rt;
		// ReadPixels copies from RenderTexture.active, so rt must be made active before this call.
		screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
		screenShot.Apply();

		// Both targets are cleared so that the camera draws to the screen again before the
		// temporary texture is destroyed.
		camera.targetTexture = null;
		RenderTexture.active = null;
		Destroy(rt);

		return screenShot;
	}

	public static Texture2D SaveScreenshotToFile(string fileName)
	{
		Texture2D tex = Screenshot();
		byte[] bytes = tex.EncodeToPNG();

		// A relative file name resolves against the process's working directory.
		System.IO.File.WriteAllBytes(fileName, bytes);
		
		return tex;
	}
	
	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			SaveScreenshotToFile("Test.png");
		}
	}
}
