/*
 * Loads a start-up banner. It downloads a text list of entries, picks one at random, downloads
 * that entry's image, and shows the banner only if a usable texture arrives. The entry's second
 * line becomes the link that a banner click opens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Text;

public class StartBanner : MonoBehaviour 
{
	private const string bannersURL = "http://banners.example/baners/Banners.txt";

    [SerializeField]
	private GameObject banner;
	[SerializeField]
	private RawImage bannerImage;

	public string siteURL = string.Empty;

	private void Start () 
	{
		StartCoroutine(this.ILoadBanner());	
	}

	private IEnumerator ILoadBanner()
	{
		// The Banner flag is set when loading starts, whether or not a banner is shown.
		PlayerPrefs.SetInt("Banner", 1);

		WWW w = new WWW(bannersURL);
		yield return w;
		// A failed or empty download leaves the banner hidden.
		if (w.bytes.Length < 3)
			yield break;
		
		// The first three bytes of the download, the UTF-8 byte order mark, are skipped before
		// decoding.
		string bannersText = Encoding.UTF8.GetString(w.bytes, 3, w.bytes.Length - 3);

		// Entries are separated by "---". Each trimmed entry has an image URL on its first line
		// and a site URL on its second.
		string[] banners = bannersText.Split(new string[] { "---" }, System.StringSplitOptions.RemoveEmptyEntries);

		for (int i = 0; i < banners.Length; i++)
		{
			banners[i] = banners[i].Trim();
		}
        
		int bannerID = Random.Range(0, banners.Length);
		string bannerURL = banners[bannerID].Split(new char[] { '\n' })[0];
		siteURL = banners[bannerID].Split(new char[] { '\n' })[1];

		// System.Uri parses the line and throws on a malformed address.
		WWW loadImage = new WWW(new System.Uri(bannerURL).ToString());
		yield return loadImage;

		// A failed image download still yields a tiny texture, so a width above 10 pixels is the
		// success test.
		if (loadImage.texture != null && loadImage.texture.width > 10)
		{
			bannerImage.texture = loadImage.texture;
			banner.SetActive(true);
		}
	}

	public void CloseBanner()
	{
		this.banner.SetActive(false);
	}
	
	public void ClickBanner()
	{
		// siteURL stays empty until a banner entry is read.
		Application.OpenURL(this.siteURL);
	}
}
