/*
 * Maps OnButtonClick codes to the SongPanelCtrl tagged SongPanel: 0 return, 1 previous page, 2
 * next page, 3 close; other codes are ignored.
 */
using UnityEngine;

public class OnSongPanelBtn : MonoBehaviour {
	private SongPanelCtrl songPanelCtrl;
	// Use this for initialization
	void Start () {
		songPanelCtrl = GameObject.FindWithTag("SongPanel").GetComponent<SongPanelCtrl>();
	}
	
	void OnButtonClick (int data) {	
		switch (data) {
		case 0:
			songPanelCtrl.OnReturnClick();
			break;
		case 1:
			songPanelCtrl.OnPrevPage();
			break;
		case 2:
			songPanelCtrl.OnNextPage();
			break;
		case 3:
			songPanelCtrl.OnCloseClick();
			break;
		}
	}
}
