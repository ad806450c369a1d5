using UnityEngine;

/// <summary>
/// The song panel: one page of song entries at a time; a tap on an entry chooses and plays its song.
/// </summary>
public class SongPanelCtrl : MonoBehaviour {
	/// <summary>
	/// The chosen song; -1 while none is chosen.
	/// </summary>
	public static int musicIdx = -1;

	public GameObject book;
	public GameObject[] pages;
	public GameObject[] songs; //the song entries, in song order

	private int pageIdx = 0;
	private OnMusicControl musicCtrl;

	// Use this for initialization
	void Start () {
		musicCtrl = GameObject.FindWithTag("MusicContrl").GetComponent<OnMusicControl>();
	}

	void OnEnable () {
		ShowPage(0);
	}

	// Update is called once per frame
	void Update () {
		if (com_public.IsPause()) {
			return;
		}
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			for (int i = 0; i < songs.Length; i++) {
				// Entries on hidden pages are not active, so their colliders miss.
				if (songs[i].collider.Raycast(ray, out hit, 1000f)) {
					musicIdx = i;
					musicCtrl.PlayMusic(i);
				}
			}
		}
	}

	void ShowPage (int idx) {
		pageIdx = idx;
		for (int i = 0; i < pages.Length; i++) {
			pages[i].SetActive(i == idx);
		}
	}

	public void OnPrevPage () {
		if (pageIdx > 0) {
			ShowPage(pageIdx - 1);
		}
	}

	public void OnNextPage () {
		if (pageIdx < pages.Length - 1) {
			ShowPage(pageIdx + 1);
		}
	}

	public void OnReturnClick () {
		OnCloseClick();
	}

	public void OnCloseClick () {
		gameObject.SetActive(false);
		book.SetActive(true);
	}
}
