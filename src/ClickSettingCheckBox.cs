/*
 * Toggles a settings checkbox: the tapped object's name picks the background-music or sound-effect
 * setting, the child "Checkmark" sprite's alpha flips between 0 and 1, and the new value is passed
 * to the GameSound on the audio-player object.
 */
using UnityEngine;

public class ClickSettingCheckBox : MonoBehaviour {

	
	void OnClick(){

		Debug.Log("    \t\t\tOnClick 设置     "+gameObject.name);
		dealChanged();
	}

	void dealChanged(){
		bool mb=false;
		// mb becomes true when the checkmark is now visible, and the value passed to GameSound is
		// inverted: a checked box sends 0 and an unchecked one sends 1.
		if("CheckboxBackground"==gameObject.name){
			UISprite[] us=gameObject.GetComponentsInChildren<UISprite>();
			foreach(UISprite u in us){
				if("Checkmark"==u.gameObject.name){//映射对应的控件
					// Any alpha above 0 counts as checked, so 0.5 is hidden to 0. Only the first
					// child named "Checkmark" is toggled.
					if(u.color.a>0){
						u.color=new Color(u.color.r,u.color.g,u.color.b,0f);
						mb=false;
					}else{
						u.color=new Color(u.color.r,u.color.g,u.color.b,1f);
						mb=true;
					}
					break;
				}
				
			}
			GameObject audioPlayer=GameObject.FindGameObjectWithTag(GameSetting.TAG_AUDIO_PLAYER);
			// With no tagged audio player, GameSound.loadSoundObject is called.
			if( null== audioPlayer){
				GameSound.loadSoundObject();
			}
			if(null!=audioPlayer){
				GameSound gs=audioPlayer.GetComponent<GameSound>();
				gs.setSoundBackground(mb==false?1:0);
			}else{
				Debug.LogWarning(" TAG_AUDIO_PLAYER can not found  ");
				MainCityControl.showTips("dealChanged 设置中点CB OBJ NULL  ");
			}
		}else if("CheckboxEffict"==gameObject.name){
			UISprite[] us=gameObject.GetComponentsInChildren<UISprite>();
			foreach(UISprite u in us){
				if("Checkmark"==u.gameObject.name){//映射对应的控件
					if(u.color.a>0){
						u.color=new Color(u.color.r,u.color.g,u.color.b,0f);
						mb=false;
					}else{
						u.color=new Color(u.color.r,u.color.g,u.color.b,1f);
						mb=true;
					}
					break;
				}
				
			}
			GameObject audioPlayer=GameObject.FindGameObjectWithTag(GameSetting.TAG_AUDIO_PLAYER);
			if(null!=audioPlayer){
				GameSound gs=audioPlayer.GetComponent<GameSound>();
				gs.setSoundEffict(mb==false?1:0);
			}else{
				Debug.LogWarning(" TAG_AUDIO_PLAYER can not found  ");
			}
		}
	}
}
