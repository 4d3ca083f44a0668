using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UnityAdsScript : MonoBehaviour
{
public static bool m_StartFlg;

	// Use this for initialization
	void Start()
	{
		UnityEngine.Advertisements.Advertisement.Initialize("YOUR_GAME_ID", false);//ProjectIDを入力
		m_StartFlg = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (m_StartFlg == true) {
			//動画広告の表示
			if (UnityEngine.Advertisements.Advertisement.isReady ()) {
				UnityEngine.Advertisements.Advertisement.Show ("rewardedVideoZone", new UnityEngine.Advertisements.ShowOptions {
					pause = true,
					resultCallback = result => {
						switch (result) {
						case UnityEngine.Advertisements.ShowResult.Finished://動画を最後まで見た場合
							TrapData.ReturnBase ();
							break;
						default://動画を見なかった場合
							GameMain.m_PlayerData.m_BagItemArray.Clear();
							for (int i = 0; i < GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe.Length; i++) {
								GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe [i] = null;
							}
							TrapData.ReturnBase ();
							break;
						}
					}
				});

			} else {
				//リワードが用意されていない場合
				GameMain.m_PlayerData.m_BagItemArray.Clear();
				for (int i = 0; i < GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe.Length; i++) {
					GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe [i] = null;
				}
				TrapData.ReturnBase ();
				MessageData.DispMessage (6);
			}
		}
		m_StartFlg = false;
	}
}
