/*
 * Wraps text for a TextMesh by inserting line breaks at a column budget, where CJK ideographs and
 * listed punctuation take two columns and other characters take one. Start fills it with a fixed
 * sample at width 6.2, and an on-screen button toggles screen orientation.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Text;

public class Text3DLable : MonoBehaviour
{


	private TextMesh textM;
	private bool isPortrait = true;
		
	
	
	void Awake(){
		textM = GetComponent<TextMesh> ();
		textM.characterSize = 0.1f;
	}
		
	
	void Start ()
	{
		string _str = "【夫妻】夫婦逛商場，女的看中一套高檔餐具，堅持要買，丈夫嫌貴，不肯掏錢。導購一看，悄悄對丈夫說了句話，他一聽馬上掏錢。是什麼讓他立馬轉變？導購員對丈夫說：「這麼貴的餐具，你太太是不會捨得讓你洗碗的。」啟示：人的觀念沒有什麼不可改變，關鍵是角度，要善於揣摩客戶心理。";	
		setTextAndWidth (_str,6.2f);
	}

	//设置内容并设置行列数 超过即换行
	public void setTextAndWidth(string lableText,float lableWidth){
		
		
		// At least one Chinese character (two columns) fits a line, or wrapping never ends.
		int cols = Mathf.Max (2, (int)(lableWidth * 200 / textM.fontSize + 0.5f));//在这里一个中文占两个字符 行数
		
		// cols rounds width*200/fontSize to the nearest integer: width 6.2 at fontSize 40 gives
		// 31.5, truncated to 31 columns.
		textM.text = warpWord (lableText, cols);
							
	}	
	
	
	
	
	
	private static string warpWord (string originalWord, int lineWidth)
	{
		
		
		StringBuilder _sb=new StringBuilder();
		Regex rex = new Regex("[，。；？~！：‘“”’【】（）]");
		int stringLength = 0;//记录已经放入sb的长度
		
		char[] singlListLine = originalWord.ToCharArray();//所有文字循环到这里
		
		
		for (int ii=0; ii<singlListLine.Length; ii++) {
			
			if((singlListLine[ii]>=0x4e00)&&(singlListLine[ii]<=0x9fa5)){//说明是中文
				
				stringLength += 2;
				
				// Overflow emits a newline, resets the count and retries the same character on the
				// new line: with width 5, a third ideograph brings the count to 6, so it starts
				// the next line at 2.
				if (stringLength>lineWidth) {//中文的话要多走一个格子
					
					
					ii--;//多加的步数减掉 增量
					
					_sb.Append ("\n");
					
					stringLength = 0;
					
				}else {
					
					_sb.Append(singlListLine[ii]);
					
					
				}
				
				
				
			}
			//中文标点处理 
			else if(rex.IsMatch(singlListLine[ii]+"")){
				
				stringLength += 2;
				
				if (stringLength>lineWidth) {//中文的话要多走一个格子
					
					
					ii--;//多加的步数减掉 增量
					
					_sb.Append ("\n");
					
					stringLength = 0;
				
				}else {
					
					_sb.Append(singlListLine[ii]);
				}
				
				
			}
			else {//说明是英语
				// Characters outside both classes, including any newline already in the text,
				// count as one column and do not reset the count.
				stringLength ++;
				
				if (stringLength>lineWidth) {
					
					ii--;//多加的步数减掉 增量
					
					_sb.Append ("\n");
					
					stringLength = 0;
					
				}else {
					
					_sb.Append(singlListLine[ii]);
				}
				
				
				
				
				
			}
			
		}
		
		return _sb.ToString();
		
		
	}

	
	
	void OnGUI ()
	{
		
		
		if (GUI.Button (new Rect (0, 0, 100, 100), "轉向")) {
			
			
			// isPortrait starts true whatever the real orientation is, so the first press always
			// switches to landscape.
			if (isPortrait) {
				
				isPortrait = false;
				
				Screen.orientation = ScreenOrientation.Landscape;
				
				
				
				
			} else {
				isPortrait = true;

				Screen.orientation = ScreenOrientation.Portrait;
				
			}
			
			
		}
		
	}
}
