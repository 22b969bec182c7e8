/*
 * Shows one star per difficulty slot for a song, and each star is active only when that difficulty
 * has at least one full combo.
 */
using UnityEngine;

public class CdFullcomboStarView : MonoBehaviour {
	public GameObject[] difficultObjs;

	public void Init(int musicId){
		for(int i=0;i<difficultObjs.Length;i++){
			GameObject starObj=difficultObjs[i];

			// Array index 0 maps to difficulty 1, so slot i reads the user data for difficulty i +
			// 1.
			SerializedMusicUserData music=MusicUserDataManager.GetMusicUserData(musicId,i+1);
			//フルコンボしていればtrue
			bool isFullcombo=false;
			if(music.fullComboCount>0){
				isFullcombo=true;
			}
			starObj.SetActive(isFullcombo);
		}
	}

}
