/*
 * Shows one install offer's name, description, coin reward and icon. SetInfo must be called after
 * iteminfo is assigned. It takes the icon from VGLib's cache by id, or downloads it with LoadImage
 * and stores the result in that cache. InstallNow opens the install URL, marks the offer as
 * installed, and then grants its coins.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class InstallAppItem : MonoBehaviour {

	public InstallItem iteminfo;
	public Image icon;
	public Text description;
	public Text coin;	
	public Text appname;
	public GameObject Loading;

	public Button GetButton;
	
	private bool isLoaded = false;
	
	WWW www;
		
	void OnEnable () {
		// Unity stops coroutines when the object is disabled, so a download cut off that way is
		// restarted while the cache slot is still empty.
		if(isLoaded && VGLib.vgLib.IconInstallAppList[iteminfo.id] == null){
			StopCoroutine("LoadImage");
			StartCoroutine(LoadImage());
		}
	}
		
	public void SetInfo(){
		appname.text = iteminfo.name;
		description.text = iteminfo.description;
		coin.text = iteminfo.coin.ToString();
		
		if(VGLib.vgLib.IconInstallAppList[iteminfo.id] == null){
			StopCoroutine("LoadImage");
			StartCoroutine(LoadImage());
			isLoaded = true;
		}else {
			icon.sprite = VGLib.vgLib.IconInstallAppList[iteminfo.id];
			Destroy(Loading);
		}
		
		GetButton.interactable = false;
		if(PlayerPrefs.GetInt(CoinManager.KEY_INSTALL + iteminfo.installUrl, 0) == 0){
			GetButton.interactable = true;
		}
	}
	
	
	IEnumerator LoadImage() {				
		string URL = iteminfo.iconUrl;
		
		// Skips URLs with no dot, or whose last dot comes before index 3; for example, "a.png" has
		// its last dot at 1.
		if(URL.LastIndexOf('.') < 3){
			yield break;
		}		
		
		www = new WWW(URL);
		
		yield return www;
		
		if (www.error == null) {
			Texture2D text2d = new Texture2D (1, 1, TextureFormat.ARGB32, false);
			text2d.LoadImage(www.bytes);
			
			yield return new WaitForSeconds(0.5f);
			
			icon.sprite = Sprite.Create(text2d, new Rect(0, 0, text2d.width, text2d.height), new Vector2(.5f,.5f));
			
			VGLib.vgLib.IconInstallAppList[iteminfo.id] = icon.sprite;
			Destroy(Loading);
		}
		www.Dispose();
					
	}
	
	public void InstallNow(){
		Application.OpenURL(iteminfo.installUrl);
		// This is the same key that InstallAppController checks, so the offer is left out the next
		// time the list is built.
		PlayerPrefs.SetInt(CoinManager.KEY_INSTALL + iteminfo.installUrl, 1);
		GetButton.interactable = false;
		
		VGLib.vgLib.AddCoin(iteminfo.coin);
		VGLib.vgLib.SendEvent(CoinManager.MOREAPP_CATEGORY + " Click", CoinManager.MOREAPP_CATEGORY, CoinManager.DOWNLOAD_ACTION);
		
	}
}
