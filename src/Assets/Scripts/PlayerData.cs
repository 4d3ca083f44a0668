/*
 * Holds a player's saved state: the player unit, bag and bank items, friends, job and collection
 * records, and the card piles used in play. Cards are int ids. DrawCard takes them off the front
 * of m_NowDeckArray, and DeckShuffle returns a shuffled copy of any id list. Bag and friend
 * lookups scan their ArrayLists in order, casting each entry, so every list must hold only its
 * expected type. CreateObject puts the player unit on the current map and registers both the unit
 * and its UI chip in the map cell.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class PlayerData{

	public const int C_BAG_DEFAULT_MAX = 20;
	public const int C_DECK_DEFAULT_MAX = 20;

	public UnitData m_PlayerUnit;
	public ArrayList m_BagItemArray;
	public ArrayList m_BankItemArray;
	public ArrayList m_SkillUse;
	public ArrayList m_JobInfo;
	public ArrayList m_FriendArray;
	public ArrayList m_BaseDeckArray;
	public ArrayList m_NowDeckArray;
	public ArrayList m_GraveyardArray;
	public ArrayList m_HandArray;
	public int m_BagItemMax;
	public int m_PetMax;
	public int m_DeckMax;
	public int m_Progress;
	public int m_SpecialCard;
	public long m_GoldBank;
	public bool[] m_DrugCollection;
	public bool[][] m_CookingCollection;
	public ArrayList m_ItemRecord;
	public ArrayList m_MonsterRecord;
	public ArrayList m_LegendRecord;
	public int m_BokinCnt;
	public int m_JobExpUp0;
	public int m_JobExpUp1;
	public int m_PetExpUp0;
	public int m_PetExpUp1;
	public int m_BankNumUp;
	public int m_BokinUp;

	/// <summary>
	/// m_PlayerUnit, m_SkillUse, m_JobInfo and the collection and record fields are not created
	/// here and stay null until assigned elsewhere.
	/// </summary>
	public PlayerData(){
		m_BagItemArray = new ArrayList();
		m_BankItemArray = new ArrayList();
		m_FriendArray = new ArrayList();
		m_BaseDeckArray = new ArrayList();
		m_HandArray = new ArrayList();
		m_GraveyardArray = new ArrayList();
		m_NowDeckArray = new ArrayList();

		m_BagItemMax = C_BAG_DEFAULT_MAX;
		m_Progress = 0;
		m_PetMax = 15;
		m_DeckMax = C_DECK_DEFAULT_MAX;
		m_SpecialCard = 0;
		m_GoldBank = 0;
		m_BokinCnt = 0;
		m_JobExpUp0 = 0;
		m_JobExpUp1 = 0;
		m_PetExpUp0 = 0;
		m_PetExpUp1 = 0;
		m_BankNumUp = 0;
		m_BokinUp = 0;
	}

	public int CheckBag(int nItemId){
		for(int i = 0; i < m_BagItemArray.Count; i++){
			ItemData wItem;
			wItem = (ItemData)m_BagItemArray[i];
			if(wItem.m_nItemId == nItemId){
				return i;
			}
		}
		
		return -1;
	}

	/// <summary>
	/// Collects the indexes of matching entries and adds up their m_nUseCnt, returning the list as
	/// soon as the total reaches nNum. If the whole bag falls short it returns null. Example:
	/// stacks of 2 and 3 at indexes 1 and 4 with nNum 4 give {1,4}. The test runs after every
	/// entry, matching or not, so an nNum of 0 or less returns an empty list at once, while an
	/// empty bag returns null.
	/// </summary>
	public ArrayList CheckBag(int nItemId, int nNum){
		int nCalcNum = 0;
		ArrayList wArray = new ArrayList();
		for(int i = 0; i < m_BagItemArray.Count; i++){
			ItemData wItem;
			wItem = (ItemData)m_BagItemArray[i];
			if(wItem.m_nItemId == nItemId){
				wArray.Add(i);
				nCalcNum += ((ItemData)m_BagItemArray[i]).m_nUseCnt;
			}
			if(nCalcNum >= nNum){
				return wArray;
			}
		}
		
		return null;
	}

	public SkillData GetPlayerEquipeSkill(int index){
		return SkillData.GetSkillFromMaster((int)m_PlayerUnit.m_arrSkillNo[index]);

	}

	/// <summary>
	/// The loop does not stop at a match, so with duplicate ids the last one wins; returns null
	/// when the id is absent.
	/// </summary>
	public FriendData GetFriendData(long lFriendId){
		FriendData wData = null;
		for(int i = 0; i < m_FriendArray.Count; i++){
			FriendData wFriend = (FriendData)m_FriendArray[i];
			if(wFriend.m_FriendId == lFriendId){
				wData = wFriend;
			}
		}
		return wData;
	}

	/// <summary>
	/// Removes only the first friend with this id, then every bag item whose m_nFriendArrayIndex
	/// equals the id. The j-- re-checks the slot that shifted down after RemoveAt, and the bag
	/// display is rebuilt after each removal.
	/// </summary>
	public void DeleteFriend(long lFriendId){
		for(int i = 0; i < m_FriendArray.Count; i++){
			FriendData wFriend = (FriendData)m_FriendArray[i];
			if(wFriend.m_FriendId == lFriendId){
				m_FriendArray.RemoveAt(i);
				break;
			}
		}
		for(int j = 0; j < m_BagItemArray.Count; j++){
			if(((ItemData)m_BagItemArray[j]).m_nFriendArrayIndex == lFriendId){
				m_BagItemArray.RemoveAt(j);
				j--;
				GameMain.m_MenuArray[(int)GameMain.MENU_LIST.MENU_ITEM].GetComponent<MenuItemDisp>().BagItemInitialize();
			}
		}
	}

	/// <summary>
	/// Returns a new list and leaves target unchanged; each step moves one random remaining entry
	/// into the result, so every id appears exactly once.
	/// </summary>
	public ArrayList DeckShuffle(ArrayList target){
		ArrayList wArray = new ArrayList();
		ArrayList wSufArray = new ArrayList();
		int i;
		for(i = 0; i < target.Count; i++){
			wSufArray.Add((int)target[i]);
		}

		int nPick = 0;
		while(wSufArray.Count > 0){
			nPick = GameMain.rnd.Next(0, wSufArray.Count);
			wArray.Add(wSufArray[nPick]);
			wSufArray.RemoveAt(nPick);
		}
		return wArray;
	}

	/// <summary>
	/// Stops adding once the deck is empty, so the result can be shorter than nNum.
	/// </summary>
	public ArrayList DrawCard(int nNum){
		ArrayList wArray = new ArrayList();
		for(int i = 0; i < nNum; i++){
			if(m_NowDeckArray.Count > 0){
				wArray.Add(DrawCard());
			}
		}
		return wArray;
	}
	/// <summary>
	/// Index 0 is the top of the deck. Returns -1 without logging when the deck is empty.
	/// </summary>
	public int DrawCard(){
		int wId = -1;
		if(m_NowDeckArray.Count > 0){
			wId = (int)m_NowDeckArray[0];
			m_NowDeckArray.RemoveAt(0);
			GameMain.SetMessageLog(CardData.GetFromMaster(wId).m_strName + "をドローしました");
		}

		return wId;
	}

	/// <summary>
	/// Reads GameMain.m_PlayerData's hand, not this instance's, and returns the index of the first
	/// passive card whose m_nExtraValue equals nExtraIndex, or -1.
	/// </summary>
	public int ChecHandWaitCard(int nExtraIndex){
		int wRetFlg = -1;
		for(int i = 0; i < GameMain.m_PlayerData.m_HandArray.Count; i++){
			CardData wCard = CardData.GetFromMaster((int)GameMain.m_PlayerData.m_HandArray[i]);
			if(wCard.m_nCardType == CardData.C_TYPE_PASSIVE && wCard.m_nExtraValue == nExtraIndex){
				wRetFlg = i;
				break;
			}
		}
		return wRetFlg;
	}

	/// <summary>
	/// Returns null and creates nothing when a unit already occupies the player's cell.
	/// </summary>
	public GameObject CreateObject(string strName, Color color, Vector2 imageSize){
		MapData wMap =  GameMain.m_AdvInf.m_NowMapData;
		if(GameMain.m_AdvInf.m_NowMapData.GetCellUnitData(m_PlayerUnit.m_clsPos) != null){
			return null;
		}

		GameObject objChip = (GameObject)Object.Instantiate(Resources.Load("Prefab/ObjectChip"));
		RectTransform rTransform = objChip.GetComponent<RectTransform>();
		// Each column adds 50 and each row subtracts 65, so rows run downward; cell (2,3) shifts
		// by +100, -195.
		rTransform.localPosition = 
			new Vector3(rTransform.localPosition.x + 50 * m_PlayerUnit.m_clsPos.pX
			   , rTransform.localPosition.y - 65 * m_PlayerUnit.m_clsPos.pY);

		objChip.transform.SetParent(GameMain.m_GameDispObject.transform, false);
		objChip.GetComponent<Image>().color = new Color(1, 1, 1, 0.01f);

		GameObject objImage = (GameObject)Object.Instantiate(Resources.Load("Prefab/UnitImage"));
		objImage.transform.SetParent(objChip.transform, false);
		objImage.name = "UnitImage";
		objImage.GetComponent<Image>().sprite = m_PlayerUnit.m_sprImage[0];
		objImage.GetComponent<Image>().color = color;
		objImage.GetComponent<RectTransform>().sizeDelta = imageSize;

		objImage.AddComponent<UnitChip>();
		objImage.GetComponent<UnitChip>().m_UnitData = m_PlayerUnit;

		objChip.name = strName;

		Pos wPos = m_PlayerUnit.m_clsPos; 
		// Map cells are indexed by row, then column: [pY][pX].
		GameMain.m_AdvInf.m_NowMapData.m_MapData[wPos.pY][wPos.pX].m_UnitData = m_PlayerUnit;
		GameMain.m_AdvInf.m_NowMapData.m_MapData[wPos.pY][wPos.pX].m_UnitObject = objChip;

		m_PlayerUnit.SetRealStatus();
		return objChip;
	}
}
