/*
 * Shows the first child as a splash only on the first scene load of the run, since isStartUp is
 * static.
 */
using UnityEngine;

public class OnStart : MonoBehaviour
{
	float timeTick;
	
	// Use this for initialization
	static bool isStartUp = true;//判断是否在启动态
	void Start (){
		if(isStartUp){
			transform.GetChild(0).gameObject.SetActive(true);
		}else{
			transform.GetChild(0).gameObject.SetActive(false);
		}
	}
	
	void Update (){
		if(isStartUp){
			timeTick += Time.deltaTime;
			// Alpha goes from 1 down to 0 between 0.5 s and 1 s, e.g. 0.5 at 0.75 s.
			if(timeTick >= 0.5f && timeTick < 1.0f){
				transform.GetChild(0).GetComponent<exSprite>().color = new Color(1,1,1,1 - (timeTick - 0.5f) * 2);
			}else if(timeTick >= 1.0f){
				isStartUp = false;
				transform.GetChild(0).gameObject.SetActive(false);
			}
		}
	}
}
