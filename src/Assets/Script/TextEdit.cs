/*
 * Looks up UI Text components by GameObject name and sets their string or color. SetGuiColor
 * replaces the channels it is given and AddGuiColor shifts them; both keep any channel passed as
 * null and return the color they applied.
 */
using UnityEngine;
using UnityEngine.UI;

 
public class TextEdit {

	public TextEdit () {
	}
	//オブジェクトの取得
	public void SetGuiText(string strObject,string strSetString){
	
		// GameObject.Find searches the scene by name, so the target must exist and be active.
		Text text = (Text)GameObject.Find(strObject).GetComponent("Text");
		
		text.text = strSetString;
	}
	
	public void SetGuiText(object objParent,string strObject,string strSetString){
	
		// Resolves the name as a child path under the given parent instead of searching the whole
		// scene.
		Text text = (Text)((GameObject)objParent).transform.Find(strObject).GetComponent("Text");
		
		text.text = strSetString;
	}
	
	public Color SetGuiColor(string strObject,float? fRColor,float? fGColor = null,float? fBColor = null,float? fAlpha = null){
		
		Text text = (Text)GameObject.Find(strObject).GetComponent("Text");
		
		// Null channels keep their current value, so passing only alpha 0.9 changes transparency
		// alone.
		if(!fRColor.HasValue)	fRColor			=	text.color.r;
		if(!fGColor.HasValue)	fGColor			=	text.color.g;
		if(!fBColor.HasValue)	fBColor			=	text.color.b;
		if(!fAlpha.HasValue)	fAlpha			=	text.color.a;
		
		Color setColor = new Color(fRColor.Value,fGColor.Value,fBColor.Value,fAlpha.Value);
		//カラーの変更
		text.color = setColor;
		
		return	setColor;
	}
	
	public Color AddGuiColor(string strObject,float? fRColor,float? fGColor,float? fBColor,float? fAlpha){
		
		Text text = (Text)GameObject.Find(strObject).GetComponent("Text");
		
		// A given value is an offset: alpha 0.9 with -0.02 becomes 0.88.
		if(!fRColor.HasValue){
			fRColor	=	text.color.r;
		}else{
			fRColor = (fRColor.HasValue)?(float?)(text.color.r + fRColor.Value):null;
		}
		if(!fGColor.HasValue){
			fGColor	=	text.color.g;
		}else{
			fGColor = (fGColor.HasValue)?(float?)(text.color.g + fGColor.Value):null;
		}
		if(!fBColor.HasValue){
			fBColor	=	text.color.b;
		}else{
			fBColor = (fBColor.HasValue)?(float?)(text.color.b + fBColor.Value):null;
		}
		if(!fAlpha.HasValue){
			fAlpha	=	text.color.a;
		}else{
			fAlpha = (fAlpha.HasValue)?(float?)(text.color.a + fAlpha.Value):null;
		}
		
		Color setColor = new Color(fRColor.Value,fGColor.Value,fBColor.Value,fAlpha.Value);
		//カラーの変更
		text.color = setColor;
		
		return	setColor;
	}
}
