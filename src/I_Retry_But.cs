/*
 * Shows a retry prompt with Chinese or English text, chosen by the system language, for the
 * failure code in I_Data.instance.retryNum. When touched, it repeats the request that code stands
 * for and then removes the prompt. Start sets the text, and touchUpButton reads the same shared
 * code.
 */
using System ;
using UnityEngine ;

public class I_Retry_But : RSButton2D   {
		
	public GameObject  text_Obj ;
	public GameObject  message_Obj ;
	
	// Use this for initialization
	public override void Start () {
		setMessageText( I_Data.instance.retryNum ) ;
	}
	
	public override void touchUpButton () {
		
		Retry(I_Data.instance.retryNum) ;
		
	}
	
	// set Message Text
	public void setMessageText( int i ) {

		TextMesh text = ( TextMesh)text_Obj.GetComponent(typeof (TextMesh));
		
		// Any system language whose enum name starts with Chinese, such as ChineseSimplified,
		// picks the Chinese text.
		bool chinese = true ;
		string language = System.Enum.GetName( typeof(SystemLanguage), Application.systemLanguage ).ToString() ;
		if (language.StartsWith ("Chinese")) {
			chinese = true;
		} else {
			chinese = false;
		}
		
		// Codes 1, 2 and any unknown code all show the same connection-failure text.
		switch (i) {
			case 1 :
				if (chinese) {
					text.text =  "連線失敗! 請稍後再試!"  ;
				} else {
					text.text =  "Connection Timeout ! Try Again Later."  ;
				}
				break;
			case 2 :
				if (chinese) {
					text.text =  "連線失敗! 請稍後再試!"  ;
				} else {
					text.text =  "Connection Timeout ! Try Again Later."  ;
				}
				break;
			case 3 :
				if (chinese) {
					text.text =  "接收禮物失敗!"  ;
				} else {
					text.text =  "Fail"  ;
				}
				break;
			case 4 :
				if (chinese) {
					text.text =  "送出禮物失敗!"  ;
				} else {
					text.text =  "Fail"  ;
				}
				break;
			case 5 :
				if (chinese) {
					text.text =  "邀請失敗"  ;
				} else {
					text.text =  "Invited friends fail !"  ;
				}
				break;
			default :
				if (chinese) {
					text.text =  "連線失敗! 請稍後再試!"  ;
				} else {
					text.text =  "Connection Timeout ! Try Again Later."  ;
				}
				break;
		}
	}
	
	// retry butom
	public void Retry( int i ) {
		// Codes 1 to 5 each re-run one I_Data request; any other code runs nothing but still
		// closes the prompt below.
		switch (i) {
			case 1:
				I_Data.instance.CallLoadFriendsProgress();
				
				break;
			case 2:
				I_Data.instance.CallLoadGiftProgress();
				break;
			case 3:
				I_Data.instance.CallGetGiftProgress();
				break;
			case 4:
				I_Data.instance.CallSendGiftProgress();
				break;
			case 5:
				I_Data.instance.CallGetInviteProgress();
				break;
		}
		
		
		// The prompt always closes after the call, e.g. code 3 calls CallGetGiftProgress and then
		// message_Obj is destroyed.
		Destroy( message_Obj )  ;
	}
}
