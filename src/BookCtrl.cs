/*
 * Turns a tapped, animated sprite object into the song panel. Holding a press on its collider
 * pauses the sprite animation, and sliding off resumes it. Releasing over it hides this object,
 * shows songPanel and plays sound.
 */
using UnityEngine;

public class BookCtrl : MonoBehaviour {
	public GameObject songPanel;
	public AudioSource sound;
	
	private bool touched = false;
	private exSpriteAnimation anim;
	
	
	//初始化
	void Start(){
		anim = GetComponent<exSpriteAnimation>();
	}

	void OnEnable () {
		// OnEnable runs before Start on first activation, while anim is still null.
		if (anim != null) {
			anim.Resume();
		}
	}
	

	// Update is called once per frame
	void Update () {
		if (com_public.IsPause()) {
			return;
		}
		
		Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if(Input.GetMouseButton(0)){

			if(collider.Raycast(ray, out hit, 1000f)){
				anim.Pause();
				touched = true;
			}else{
				if(anim.IsPaused("")){
					anim.Resume();
				}
				touched = false;
			}
		}else if(Input.GetMouseButtonUp(0) && touched){
			if(collider.Raycast(ray, out hit, 1000f)){
				gameObject.SetActive(false);
				songPanel.SetActive(true);
				sound.Play();
			}
		}
	}
}
