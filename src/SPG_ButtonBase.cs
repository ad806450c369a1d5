/*
 * Base for buttons on the SPG touch system. On touch it swaps its exSprite to the click frame and
 * calls onHover when the touch enters. When the touch ends it restores the source frame, and it
 * calls onClickup if the touch ends over it. RegisterEvent must run first, since it stores the
 * instance ID compared with SPG_TouchUpdate.HitID and subscribes the button.
 */
using UnityEngine;

public abstract class SPG_ButtonBase : SPG_TouchMono {
	private int index_src = -1;
	private int index_cli = -1;
	
	private exAtlas atlas;
	private exSprite sp;
	private int ID;
	
	//mode 0:GameNone,1:GameRun,2:GamePause,3:GameAll
	public void RegisterEvent(string clickimage = null, int mode = 3)
	{
		ID = gameObject.GetInstanceID();

		sp = gameObject.GetComponent<exSprite>();
		if(sp){
			atlas = sp.atlas;
		}
		
		if (clickimage != null && atlas) {
			index_cli = atlas.GetIndexByName(clickimage);
		}
		if (index_src == -1 && atlas && sp) {
			index_src = atlas.GetIndexByName(sp.GetCurrentElement().name);
		}
		// Without a click image the click frame falls back to the source frame, so pressing
		// changes nothing visible.
		if (index_cli == -1) {
			index_cli = index_src;
		}
		
		RegisterKey(SPG_TouchState.KeyDown);
		RegisterKey(SPG_TouchState.KeyMove);
		RegisterKey(SPG_TouchState.KeyUp);
		// mode values outside 0 to 3 register no game state.
		switch(mode)
		{
		case 0:
			RegisterState(SPG_TouchMode.GameNone);
			break;
		case 1:
			RegisterState(SPG_TouchMode.GameRun);
			break;
		case 2:
			RegisterState(SPG_TouchMode.GamePause);
			break;
		case 3:
			RegisterState(SPG_TouchMode.GameAll);
			break;
		default:
			break;
		}
	}
	
	public abstract void onHover();
	
	public override void onTouchDown()
	{
		if (index_cli != -1 && atlas) {
			sp.SetSprite(atlas, index_cli, false);
		}
		
		// reallyClick keeps onHover to once per entry, until the touch leaves or ends.
		if(!reallyClick)
		{
			onHover();
		}
		reallyClick = true;
	}
		
	private bool reallyClick;
	
	/// <summary>
	/// Moving off the button restores the source frame and rearms onHover for the next entry.
	/// </summary>
	public override void onTouchMove()
	{
		if(SPG_TouchUpdate.HitID == ID){
			if (index_cli != -1 && atlas) {
				sp.SetSprite(atlas, index_cli, false);
			}
			if(!reallyClick){
				onHover();
			}
			reallyClick = true;
		}
		else{
			if (index_src != -1 && atlas) {
				sp.SetSprite(atlas, index_src, false);
			}
			reallyClick = false;
		}
	}
	
	public override void onTouchUp()
	{
		if (index_src != -1 && atlas) {
			sp.SetSprite(atlas, index_src, false);
		}
		
		if(SPG_TouchUpdate.HitID == ID)
		{
			onClickup();
		}
		reallyClick = false;
	}
	
	public abstract void onClickup();

}
