/*
 * Fills a scroll list with one InstallAppItem per install offer in VGLib.vgLib.InstallApp,
 * skipping offers whose installed key is already set in PlayerPrefs and offers worth zero or fewer
 * coins. The list is built on the first enable, and isLoaded stops later enables from adding
 * duplicates.
 */
using UnityEngine;

public class InstallAppController : MonoBehaviour {

	public GameObject ItemPrefab;
	public Transform ListParent;
	
	private GameObject ItemTmp;
	private InstallAppItem ScriptTmp;
	
	private bool isLoaded = false;
	
	void OnEnable () {
		if(!isLoaded)
			AppItemToList();
	}
	
	

	void AppItemToList(){		
		for(int i = 0; i < VGLib.vgLib.InstallApp.Count; i++){
			if(PlayerPrefs.GetInt(CoinManager.KEY_INSTALL + VGLib.vgLib.InstallApp[i].installUrl, 0) == 0 && VGLib.vgLib.InstallApp[i].coin >0){
				ItemTmp = Instantiate(ItemPrefab);
				ItemTmp.transform.SetParent(ListParent.transform, false);
				ScriptTmp = ItemTmp.GetComponent<InstallAppItem>();
				ScriptTmp.iteminfo = VGLib.vgLib.InstallApp[i];
				ScriptTmp.SetInfo();
			}
			
			// Set inside the loop, so an empty offer list leaves it false and the build runs again
			// on the next enable.
			isLoaded = true;
		}
		
		
		RectTransform content = ListParent.GetComponent<RectTransform>();
		// Only the y of the list content is changed; x keeps its current value.
		content.anchoredPosition = new Vector2(content.anchoredPosition.x, -500);
		
	}
	
}
