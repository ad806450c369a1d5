/*
 * A SPG_ButtonBase whose hover and click-up callbacks do nothing.
 */
using UnityEngine;

public class SPG_Button : SPG_ButtonBase {
	

	public override void onHover ()
	{
	}
	
	public override void onClickup ()
	{
	}
}
