/*
 * Opens the native share sheet on button click with a message naming the game and the configured
 * link.
 */
using UnityEngine;

using UnionAssets.FLE;
public class Share_Invoke : AkButtonListener {
	public string rateus_url= "https://itunes.apple.com/app/idYOUR_APP_ID?mt=8";
	public string GameName="Flip Surfing - Free";

	public override void OnButtonClicked() {

		OpenNativeShare();
	}
	public void OpenNativeShare(){
		

		// The message text is built from the GameName and rateus_url fields.
		UM_ShareUtility.ShareMedia("Title", "I am Playing "+GameName+"  Let us have fun. Download Link - "+rateus_url);

		print ("OpenNativeShare Invoked");
	}
}
