/*
 * Opens rateus_url through Application.OpenURL when the button is clicked; OpenRateUsURL can also
 * be called directly.
 */
using UnityEngine;

public class RateUs_Invoke : AkButtonListener
{
	public string rateus_url = "https://itunes.apple.com/app/idYOUR_APP_ID?mt=8";
	
	
	public override void OnButtonClicked()
	{
		OpenRateUsURL();
	}
	
	public void OpenRateUsURL()
	{
		Application.OpenURL(rateus_url);
		print("OpenRateUsURL Invoked");
	}
}
