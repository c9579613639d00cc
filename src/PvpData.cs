/*
 * Holds the PvP state for one Unity scene object: the player's own ranking row, a list of other
 * ranking rows, the current fever race settings, two reward tables (one by rank range, one by
 * point) and the reward numbers already claimed. Data arrives as JSONObject values, and each
 * parser copies named fields through NetUtility into a fresh nested data object, while the list
 * loaders add one object per array element. UI code reads values back as strings through getters
 * that switch on the enum members, or asks for counts and claimed-id checks. Clear resets every
 * area and the narrower clear methods reset one area each; loaders append, so reloading an area
 * needs its clear first.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvpData : MonoBehaviour
{
    /// <summary>
    /// Kept only in RewardType; Clear sets it back to RANKING through SetReward_Type.
    /// </summary>
    public enum REWARD_TYPE
    {
        NONE = 0,
        RANKING,
        POINT,

        MAX
    }

    /// <summary>
    /// Chooses which RankingData field UpdateRanking_Player writes and which field
    /// GetRanking_Player and GetRanking_List read; NONE and MAX match no write case, so the update
    /// does nothing and the getters return an empty string.
    /// </summary>
    public enum RANKING_DATA_TYPE
    {
        NONE = 0,
        RANK,
        USER_ID,
        DECK,
        PVP_POINT,
        TODAY_PVP_POINT,
        NAME,
        
        MAX
    }
    
    /// <summary>
    /// GetFever maps each member to one FeverRaceData value, and the names count from 1 while array
    /// slots count from 0, so GRADE3_MONSTER_RATE reads _grade_monster_rate[2]. GetFever_MaxRate
    /// sums every member from GRADE1_MONSTER_RATE up to just before MAX, so any member placed in
    /// that stretch is added to the total.
    /// </summary>
    public enum FEVER_DATA_TYPE
    {
        NONE = 0,
        INDEX,
        USE_TICKET,
        TIME,
        SPEED,
        GRADE1_MONSTER_COUNT,
        GRADE2_MONSTER_COUNT,
        GRADE3_MONSTER_COUNT,
        GRADE4_MONSTER_COUNT,
        COIN1_COUNT,
        COIN2_COUNT,
        COIN3_COUNT,
        TIME1_COUNT,
        TIME2_COUNT,
        TIME3_COUNT,
        GRADE1_MONSTER_RATE,
        GRADE2_MONSTER_RATE,
        GRADE3_MONSTER_RATE,
        GRADE4_MONSTER_RATE,
        COIN1_RATE,
        COIN2_RATE,
        COIN3_RATE,
        TIME1_RATE,
        TIME2_RATE,
        TIME3_RATE,
        UPGRADE_STONE1_RATE,
        UPGRADE_STONE2_RATE,
        UPGRADE_STONE3_RATE,
        EVOLUTION_STONE1_RATE,
        EVOLUTION_STONE2_RATE,
        EVOLUTION_STONE3_RATE,
        
        MAX
    }
    
    /// <summary>
    /// Selects a RewardRankingData field in GetReward_RankingList; NONE and MAX give an empty
    /// string.
    /// </summary>
    public enum REWARD_R_DATA_TYPE
    {
        NONE = 0,
        REWARD_NO,
        RANK_FROM,
        RANK_TO,
        FEVER,
        CRYSTAL,
        GRADE1_MONSTER_CNT,
        GRADE2_MONSTER_CNT,
        GRADE3_MONSTER_CNT,
        GRADE4_MONSTER_CNT,
        
        MAX
    }
    
    /// <summary>
    /// Selects a RewardPointData field in GetReward_PointList; NONE and MAX give an empty string.
    /// </summary>
    public enum REWARD_P_DATA_TYPE
    {
        NONE = 0,
        REWARD_NO,
        PVP_POINT,
        PVP_TICKET,
        FRIENDLY_POINT,
        COIN,
        CRYSTAL,
        GRADE1_MONSTER_CNT,
        GRADE2_MONSTER_CNT,
        GRADE3_MONSTER_CNT,
        GRADE4_MONSTER_CNT,
        
        MAX
    }
    
    /// <summary>
    /// Ten zero-based slots in order: four monster, three coin and three time entries, so MAX
    /// equals 10.
    /// </summary>
    public enum FEVER_CHECKER
    {
        MONSTER_01 = 0,
        MONSTER_02,
        MONSTER_03,
        MONSTER_04,
        COIN_01,
        COIN_02,
        COIN_03,
        TIME_01,
        TIME_02,
        TIME_03,
        
        MAX
    }
    
    // RankingData
    public class RankingData
    {
        /// <summary>
        /// One ranking row, filled by SetRanking from JSON or field by field through
        /// UpdateRanking_Player. -1 marks a value not yet set, and the getters hand it back as the
        /// text "-1".
        /// </summary>
        public int _rank;
        public int _user_id;
        public int _deck1;
        public int _pvp_point;
        public int _today_pvp_point;
        public string _name;
        
        /// <summary>
        /// Starts from the same -1 and empty-name values that Clear restores, so a new row and a
        /// cleared row read back alike.
        /// </summary>
        public RankingData() { _rank = -1; _user_id = -1; _deck1 = -1; _pvp_point = -1; _today_pvp_point = -1; _name = string.Empty;}
        
        public void Clear()
        {
            _rank = -1;
            _user_id = -1;
            _deck1 = -1;
            _pvp_point = -1;
            _today_pvp_point = -1;
            _name = string.Empty;
        }
    }
    
    /// <summary>
    /// One point reward row built by SetReward_Point; every field stays -1 until parsed.
    /// </summary>
    public class RewardPointData
    {
        public int _reward_no;
        public int _pvp_point;
        public int _pvp_ticket;
        /// <summary>
        /// Read from the JSON key "frindly_point" in SetReward_Point; renaming the key means
        /// changing that string as well.
        /// </summary>
        public int _frindly_point;
        public int _coin;
        public int _crystal;
        public int _grade1_monster_cnt;
        public int _grade2_monster_cnt;
        public int _grade3_monster_cnt;
        public int _grade4_monster_cnt;
        
        public RewardPointData() 
        { 
            _reward_no = -1; 
            _pvp_point = -1; 
            _pvp_ticket = -1; 
            _frindly_point = -1; 
            _coin = -1;
            _crystal = -1;
            _grade1_monster_cnt = -1;
            _grade2_monster_cnt = -1;
            _grade3_monster_cnt = -1;
            _grade4_monster_cnt = -1;
        }
        
        public void Clear()
        {
            _reward_no = -1;
            _pvp_point = -1;
            _pvp_ticket = -1;
            _frindly_point = -1;
            _coin = -1;
            _crystal = -1;
            _grade1_monster_cnt = -1;
            _grade2_monster_cnt = -1;
            _grade3_monster_cnt = -1;
            _grade4_monster_cnt = -1;
        }
    }
    
    /// <summary>
    /// Fever race settings; SetFever fills a new instance and SetFever_Player swaps it in whole.
    /// </summary>
    public class FeverRaceData
    {
        public int _fever_id;
        public int _fever_ticket;
        public int _time;
        public int _speed;
        /// <summary>
        /// The counts, rates and stone rates sit in arrays of fixed length 4 or 3, and SetFever and
        /// GetFever use fixed indexes 0 to 3 or 0 to 2. Changing a length means changing those
        /// indexes too.
        /// </summary>
        public int[] _grade_monster_cnt = new int[4];
        public int[] _time_cnt = new int[3];
        public int[] _coin_cnt = new int[3];
        public int[] _grade_monster_rate = new int[4];
        public int[] _time_rate = new int[3];
        public int[] _coin_rate = new int[3];
        public int[] _upgrade_stone_rate = new int[3];
        public int[] _evolution_stone_rate = new int[3];

        /// <summary>
        /// Unlike the other row types, the constructor sets nothing, so every int and array slot
        /// starts at 0, not -1, until Clear runs.
        /// </summary>
        public FeverRaceData() { }

        /// <summary>
        /// Loops by each array's Length, so every slot becomes -1 whatever size the arrays have.
        /// </summary>
        public void Clear()
        {
            _fever_id = -1;
            _fever_ticket = -1;
            _time = -1;
            _speed = -1;
            
            for (int grade = 0; grade < _grade_monster_cnt.Length; ++grade)
            {
                _grade_monster_cnt[grade] = -1;
            }
            
            for (int time = 0; time < _time_cnt.Length; ++time)
            {
                _time_cnt[time] = -1;
            }
            
            for (int coin = 0; coin < _coin_cnt.Length; ++coin)
            {
                _coin_cnt[coin] = -1;
            }
            
            for (int grade = 0; grade < _grade_monster_rate.Length; ++grade)
            {
                _grade_monster_rate[grade] = -1;
            }
            
            for (int coint = 0; coint < _coin_rate.Length; ++coint)
            {
                _coin_rate[coint] = -1;
            }
            
            for (int time = 0; time < _time_rate.Length; ++time)
            {
                _time_rate[time] = -1;
            }
            for (int upgreade = 0; upgreade < _upgrade_stone_rate.Length; ++upgreade)
            {
                _upgrade_stone_rate[upgreade] = -1;
            }
            for (int evoluiton = 0; evoluiton < _evolution_stone_rate.Length; ++evoluiton)
            {
                _evolution_stone_rate[evoluiton] = -1;
            }
        }
    }
    
    /// <summary>
    /// A ranking reward that covers the ranks from _rank_from to _rank_to. SetReward_Ranking fills
    /// it, and the constructor and Clear set every field except _isGet to -1.
    /// </summary>
    public class RewardRankingData
    {
        public int _reward_no;
        public int _rank_from;
        public int _rank_to;
        public int _fever;
        public int _crystal;
        public int _grade1_monster_cnt;
        public int _grade2_monster_cnt;
        public int _grade3_monster_cnt;
        public int _grade4_monster_cnt;
        public int _isGet;
        
        public RewardRankingData ()
        {
            _reward_no = -1;
            _rank_from = -1;
            _rank_to = -1;
            _fever = -1;
            _crystal = -1;
            _grade1_monster_cnt = -1;
            _grade2_monster_cnt = -1;
            _grade3_monster_cnt = -1;
            _grade4_monster_cnt = -1;
        }
        
        public void Clear()
        {
            _reward_no = -1;
            _rank_from = -1;
            _rank_to = -1;
            _fever = -1;
            _crystal = -1;
            _grade1_monster_cnt = -1;
            _grade2_monster_cnt = -1;
            _grade3_monster_cnt = -1;
            _grade4_monster_cnt = -1;
        }
    }
    
    /// <summary>
    /// Starts as a zero-filled FeverRaceData, so GetFever returns "0" for each value until Clear or
    /// SetFever_Player runs.
    /// </summary>
    private FeverRaceData _feverData = new FeverRaceData();
    
	/// <summary>
	/// Replaced by a new object on each SetRanking_Player call, so another reference to the old row
	/// does not see the new data.
	/// </summary>
	private RankingData _playerData = new RankingData();
	private List<RankingData> _listData = new List<RankingData>();
	
	/// <summary>
	/// Both reward lists and both id lists only grow through their loaders and shrink only through
	/// the clear methods.
	/// </summary>
	private List<RewardRankingData> _rewardDataRanking = new List<RewardRankingData>();
	private List<RewardPointData> _rewardDataPoint = new List<RewardPointData>();
	
	/// <summary>
	/// Reward numbers gathered by SetRewardId_Ranking and SetRewardId_Point and checked by the
	/// CheckClear methods; only Clear empties these two lists.
	/// </summary>
	private List<int> _rewardIdRanking = new List<int>();
	private List<int> _rewardIdPoint = new List<int>();
    
	/// <summary>
	/// Public, and also reached through SetPvpRankingState and GetPvpRankingState, which read and
	/// write the same field.
	/// </summary>
	public int PvpRankingState;
	
	public int PvpOffLinePoint;

	public int PvpSelectTeamIndex;
	
	public int PvpRankingCurrentPage;
	public int PvpRankingMaxPage;
    public int PvpRankerMax;
    
    public bool _feverResultPage;

    public REWARD_TYPE RewardType;

	/// <summary>
	/// Unity calls these lifecycle methods, but the bodies are empty, so every change to this
	/// object's state comes from calls to its public methods.
	/// </summary>
	void Awake ()
	{
	}
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}

	/// <summary>
	/// Resets every area: counters to 0, the fever result flag to false, the reward type to
	/// RANKING, the player row and fever data to -1, and all six lists to empty.
	/// </summary>
	public void Clear()
	{
		PvpRankingState = 0;

		PvpOffLinePoint = 0;
		
		PvpSelectTeamIndex = 0;

		PvpRankingCurrentPage = 0;
		PvpRankingMaxPage = 0;
        
        _feverResultPage = false;
        
        SetReward_Type(REWARD_TYPE.RANKING);
        
        _playerData.Clear();
		_listData.Clear();
		
		_rewardDataRanking.Clear();
		_rewardDataPoint.Clear();
		
		_rewardIdRanking.Clear();
		_rewardIdPoint.Clear();
        
        _feverData.Clear();
	}
	
	/// <summary>
	/// Empties the player row and the ranking list together, so a fresh SetRanking_Player and
	/// SetRanking_List do not pile onto old rows.
	/// </summary>
	public void RankingDataClear()
	{
	    _playerData.Clear();
		_listData.Clear();
	}

	public void FeverDataClear()
	{
	    _feverData.Clear();
	}

	/// <summary>
	/// Empties only the reward rows; the claimed ids in _rewardIdRanking stay.
	/// </summary>
	public void RewardDataClear_Ranking()
	{
	    _rewardDataRanking.Clear();
	}
			
	/// <summary>
	/// Empties only the point reward rows; _rewardIdPoint is left as it is.
	/// </summary>
	public void RewardDataClear_Point()
	{
	    _rewardDataPoint.Clear();
	}

	public void SetPvpRankingState(int pvpRankingState)
	{
	    PvpRankingState = pvpRankingState;
	}
	
	public int GetPvpRankingState()
	{
	    return PvpRankingState;
	}
    
    public void SetFeverResultPage(bool isFeverResultPage)
    {
        _feverResultPage = isFeverResultPage;
    }
    
    public bool GetFeverResultPage()
    {
        return _feverResultPage;
    } 
	
	/// <summary>
	/// Builds and returns a new row without storing it; SetRanking_Player and SetRanking_List
	/// decide where it goes. The name uses a different NetUtility helper from the five int fields.
	/// </summary>
	public RankingData SetRanking(JSONObject json)
	{
		RankingData ranking = new RankingData();
			
		ranking._rank = NetUtility.getFieldInt(json, "rank");
		ranking._user_id = NetUtility.getFieldInt(json, "user_id");
		ranking._deck1 = NetUtility.getFieldInt(json, "deck1");
		ranking._pvp_point = NetUtility.getFieldInt(json, "pvp_point");
		ranking._today_pvp_point = NetUtility.getFieldInt(json, "today_pvp_point");
		ranking._name = NetUtility.getFieldStrDec(json, "name");
		
		return ranking;
	}
    
    /// <summary>
    /// Copies each numbered JSON key into the array slot one below its number, for example
    /// "coin2_cnt" into _coin_cnt[1]. The "enchant_0N_rate" keys fill _upgrade_stone_rate and the
    /// "evolution_0N_rate" keys fill _evolution_stone_rate.
    /// </summary>
    public FeverRaceData SetFever(JSONObject json)
    {
		FeverRaceData feverRacerData = new FeverRaceData();
        feverRacerData._fever_id = NetUtility.getFieldInt(json, "fever_id");
        feverRacerData._fever_ticket = NetUtility.getFieldInt(json, "fever_ticket");
        feverRacerData._time = NetUtility.getFieldInt(json, "time");
        feverRacerData._speed = NetUtility.getFieldInt(json, "speed");
        feverRacerData._grade_monster_cnt[0] = NetUtility.getFieldInt(json,"grade1_monster_cnt");
        feverRacerData._grade_monster_cnt[1] = NetUtility.getFieldInt(json,"grade2_monster_cnt");
        feverRacerData._grade_monster_cnt[2] = NetUtility.getFieldInt(json,"grade3_monster_cnt");
        feverRacerData._grade_monster_cnt[3] = NetUtility.getFieldInt(json,"grade4_monster_cnt");
        feverRacerData._coin_cnt[0] = NetUtility.getFieldInt(json,"coin1_cnt");
        feverRacerData._coin_cnt[1] = NetUtility.getFieldInt(json,"coin2_cnt");
        feverRacerData._coin_cnt[2] = NetUtility.getFieldInt(json,"coin3_cnt");
        feverRacerData._time_cnt[0] = NetUtility.getFieldInt(json,"time1_cnt");
        feverRacerData._time_cnt[1] = NetUtility.getFieldInt(json,"time2_cnt");
        feverRacerData._time_cnt[2] = NetUtility.getFieldInt(json,"time3_cnt");
        feverRacerData._grade_monster_rate[0] = NetUtility.getFieldInt(json, "grade1_monster_rate");
        feverRacerData._grade_monster_rate[1] = NetUtility.getFieldInt(json, "grade2_monster_rate");
        feverRacerData._grade_monster_rate[2] = NetUtility.getFieldInt(json, "grade3_monster_rate");
        feverRacerData._grade_monster_rate[3] = NetUtility.getFieldInt(json, "grade4_monster_rate");
        feverRacerData._coin_rate[0] = NetUtility.getFieldInt(json,"coin1_rate");
        feverRacerData._coin_rate[1] = NetUtility.getFieldInt(json,"coin2_rate");
        feverRacerData._coin_rate[2] = NetUtility.getFieldInt(json,"coin3_rate");
        feverRacerData._time_rate[0] = NetUtility.getFieldInt(json,"time1_rate");
        feverRacerData._time_rate[1] = NetUtility.getFieldInt(json,"time2_rate");
        feverRacerData._time_rate[2] = NetUtility.getFieldInt(json,"time3_rate");
        feverRacerData._upgrade_stone_rate[0] = NetUtility.getFieldInt(json,"enchant_01_rate");
        feverRacerData._upgrade_stone_rate[1] = NetUtility.getFieldInt(json,"enchant_02_rate");
        feverRacerData._upgrade_stone_rate[2] = NetUtility.getFieldInt(json,"enchant_03_rate");
        feverRacerData._evolution_stone_rate[0] = NetUtility.getFieldInt(json,"evolution_01_rate");
        feverRacerData._evolution_stone_rate[1] = NetUtility.getFieldInt(json,"evolution_02_rate");
        feverRacerData._evolution_stone_rate[2] = NetUtility.getFieldInt(json,"evolution_03_rate");
        
        return feverRacerData;
    }
	
	public void SetRanking_Player(JSONObject json)
	{
		_playerData = SetRanking(json);
	}

	public void SetRanking_List(JSONObject json)
	{
		// Adds one row per element of the JSON array to whatever rows are already held; calling it
		// twice without RankingDataClear leaves both pages in the list.
		List<JSONObject> list = json.list;
		foreach (JSONObject obj in list)
		{
			RankingData rankingData = SetRanking(obj);
			
			_listData.Add(rankingData);
		}
	}
    
    public void SetFever_Player(JSONObject json)
    {
        _feverData = SetFever(json);
    }
    
	public void SetRanking_CurrentPage(int cPage)
	{
	    PvpRankingCurrentPage = cPage;
	}
	
	public void SetRanking_MaxPage(int maxPage)
	{
	    PvpRankingMaxPage = maxPage;
	}
    
	public void SetRanking_MaxRanker(int maxRanker)
	{
	    PvpRankerMax = maxRanker;
	}
	
	public int GetRanking_CurrentPage()
	{
	    return PvpRankingCurrentPage;
	}
	
	public int GetRanking_MaxPage()
	{
	    return PvpRankingMaxPage;
	}
    
	public int GetRanking_MaxRanker()
	{
	    return PvpRankerMax;
	}

	public void SetReward_Type(REWARD_TYPE rewardType)
	{
	    RewardType = rewardType;
	}

	/// <summary>
	/// Adds the "reward_no" of each array element to the claimed ranking ids and keeps earlier ids,
	/// so a repeated load can store the same number twice. CheckClear_RewardRankingId returns the
	/// same answer either way.
	/// </summary>
	public void SetRewardId_Ranking(JSONObject json)
	{
		List<JSONObject> list = json.list;
		foreach (JSONObject obj in list)
		{
		    // An element whose text form is "null" holds no object, so it adds no id and the loop
		    // goes on with the next element.
		    if (obj.ToString() == "null")
		        continue;
		    
		    _rewardIdRanking.Add(NetUtility.getFieldInt(obj, "reward_no"));
		}
	}

	/// <summary>
	/// Same as SetRewardId_Ranking, but for the point reward ids.
	/// </summary>
	public void SetRewardId_Point(JSONObject json)
	{
		List<JSONObject> list = json.list;
		foreach (JSONObject obj in list)
		{
		    if (obj.ToString() == "null")
		        continue;
		    
		    _rewardIdPoint.Add(NetUtility.getFieldInt(obj, "reward_no"));
		}
	}

	/// <summary>
	/// Parses one point reward row and returns it without storing it; SetReward_Points does the
	/// storing.
	/// </summary>
	public RewardPointData SetReward_Point(JSONObject json)
	{
		RewardPointData reward = new RewardPointData();
			
		reward._reward_no = NetUtility.getFieldInt(json, "reward_no");
		reward._pvp_point = NetUtility.getFieldInt(json, "pvp_point");
		reward._pvp_ticket = NetUtility.getFieldInt(json, "pvp_ticket");
		reward._frindly_point = NetUtility.getFieldInt(json, "frindly_point");
		reward._coin = NetUtility.getFieldInt(json, "coin");
		reward._crystal = NetUtility.getFieldInt(json, "crystal");
		reward._grade1_monster_cnt = NetUtility.getFieldInt(json, "grade1_monster_cnt");
		reward._grade2_monster_cnt = NetUtility.getFieldInt(json, "grade2_monster_cnt");
		reward._grade3_monster_cnt = NetUtility.getFieldInt(json, "grade3_monster_cnt");
		reward._grade4_monster_cnt = NetUtility.getFieldInt(json, "grade4_monster_cnt");
		
		return reward;
	}

	/// <summary>
	/// Parses one ranking reward row; _isGet is not read from the JSON.
	/// </summary>
	public RewardRankingData SetReward_Ranking(JSONObject json)
	{
		RewardRankingData reward = new RewardRankingData();
			
		reward._reward_no = NetUtility.getFieldInt(json, "reward_no");
		reward._rank_from = NetUtility.getFieldInt(json, "rank_from");
		reward._rank_to = NetUtility.getFieldInt(json, "rank_to");
		reward._fever = NetUtility.getFieldInt(json, "fever");
		reward._crystal = NetUtility.getFieldInt(json, "crystal");
		reward._grade1_monster_cnt = NetUtility.getFieldInt(json, "grade1_monster_cnt");
		reward._grade2_monster_cnt = NetUtility.getFieldInt(json, "grade2_monster_cnt");
		reward._grade3_monster_cnt = NetUtility.getFieldInt(json, "grade3_monster_cnt");
		reward._grade4_monster_cnt = NetUtility.getFieldInt(json, "grade4_monster_cnt");
		
		return reward;
	}

	/// <summary>
	/// Appends; RewardDataClear_Ranking must run first to replace the table, not extend it.
	/// </summary>
	public void SetReward_Rankings(JSONObject json)
	{
		List<JSONObject> list = json.list;
		foreach (JSONObject obj in list)
		{
			RewardRankingData reward = SetReward_Ranking(obj);
			
			_rewardDataRanking.Add(reward);
		}
	}

	/// <summary>
	/// Appends; RewardDataClear_Point must run first to replace the table, not extend it.
	/// </summary>
	public void SetReward_Points(JSONObject json)
	{
		List<JSONObject> list = json.list;
		foreach (JSONObject obj in list)
		{
			RewardPointData reward = SetReward_Point(obj);
			
			_rewardDataPoint.Add(reward);
		}
	}

	/// <summary>
	/// Writes one field of the player row from a string. Numeric fields go through int.Parse, so
	/// "12" with RANK sets _rank to 12, while text that is not a number throws FormatException and
	/// a value beyond the int range throws OverflowException. NAME stores the text as given, and
	/// NONE changes nothing.
	/// </summary>
	public void UpdateRanking_Player(RANKING_DATA_TYPE dataType, string data)
	{
		string ret = string.Empty;
		
		switch(dataType)
		{
			case RANKING_DATA_TYPE.NONE:
				break;
			case RANKING_DATA_TYPE.RANK:
				_playerData._rank = int.Parse(data);
				break;
			case RANKING_DATA_TYPE.USER_ID:
				_playerData._user_id = int.Parse(data);
				break;
			case RANKING_DATA_TYPE.DECK:
				_playerData._deck1 = int.Parse(data);
				break;
			case RANKING_DATA_TYPE.PVP_POINT:
				_playerData._pvp_point = int.Parse(data);
				break;
			case RANKING_DATA_TYPE.TODAY_PVP_POINT:
				_playerData._today_pvp_point = int.Parse(data);
				break;
			case RANKING_DATA_TYPE.NAME:
				_playerData._name = data;
				break;
		}
	}
	
	/// <summary>
	/// Returns one player field as text; a field still at its default gives "-1", and the name
	/// gives an empty string.
	/// </summary>
	public string GetRanking_Player(RANKING_DATA_TYPE dataType)
	{
		string ret = string.Empty;
		
		switch(dataType)
		{
			case RANKING_DATA_TYPE.NONE:
				break;
			case RANKING_DATA_TYPE.RANK:
				ret = _playerData._rank.ToString();
				break;
			case RANKING_DATA_TYPE.USER_ID:
				ret = _playerData._user_id.ToString();
				break;
			case RANKING_DATA_TYPE.DECK:
				ret = _playerData._deck1.ToString();
				break;
			case RANKING_DATA_TYPE.PVP_POINT:
				ret = _playerData._pvp_point.ToString();
				break;
			case RANKING_DATA_TYPE.TODAY_PVP_POINT:
				ret = _playerData._today_pvp_point.ToString();
				break;
			case RANKING_DATA_TYPE.NAME:
				ret = _playerData._name;
				break;
		}

		return ret;
	}
    
	/// <summary>
	/// The count is the valid index bound for GetRanking_List and IsRankig_List: 0 up to Count - 1.
	/// </summary>
	public int GetRankingCount_List()
	{
		return _listData.Count;
	}
	
	/// <summary>
	/// Indexes _listData only inside a matching case, so NONE returns an empty string for any
	/// index. Every other member throws ArgumentOutOfRangeException when the index is outside 0 to
	/// Count - 1.
	/// </summary>
	public string GetRanking_List(int index,RANKING_DATA_TYPE dataType)
	{
		string ret = string.Empty;
		
		switch(dataType)
		{
			case RANKING_DATA_TYPE.NONE:
				break;
			case RANKING_DATA_TYPE.RANK:
				ret = _listData[index]._rank.ToString();
				break;
			case RANKING_DATA_TYPE.USER_ID:
				ret = _listData[index]._user_id.ToString();
				break;
			case RANKING_DATA_TYPE.DECK:
				ret = _listData[index]._deck1.ToString();
				break;
			case RANKING_DATA_TYPE.PVP_POINT:
				ret = _listData[index]._pvp_point.ToString();
				break;
			case RANKING_DATA_TYPE.TODAY_PVP_POINT:
				ret = _listData[index]._today_pvp_point.ToString();
				break;
			case RANKING_DATA_TYPE.NAME:
				ret = _listData[index]._name;
				break;
		}

		return ret;
	}
	
	/// <summary>
	/// Reads one fever value as text. The monster, coin and time cases use slot 0 to 2 or 0 to 3 to
	/// match the 1-based number in the member name.
	/// </summary>
	public string GetFever(FEVER_DATA_TYPE dataType)
	{
		string ret = string.Empty;
		
		switch(dataType)
		{
			case FEVER_DATA_TYPE.NONE:
				break;
			case FEVER_DATA_TYPE.INDEX:
				ret = _feverData._fever_id.ToString();
				break;
			case FEVER_DATA_TYPE.USE_TICKET:
				ret = _feverData._fever_ticket.ToString();
				break;
			case FEVER_DATA_TYPE.TIME:
				ret = _feverData._time.ToString();
				break;
			case FEVER_DATA_TYPE.SPEED:
				ret = _feverData._speed.ToString();
				break;
			case FEVER_DATA_TYPE.GRADE1_MONSTER_COUNT:
				ret = _feverData._grade_monster_cnt[0].ToString();
				break;
			case FEVER_DATA_TYPE.GRADE2_MONSTER_COUNT:
				ret = _feverData._grade_monster_cnt[1].ToString();
				break;
			case FEVER_DATA_TYPE.GRADE3_MONSTER_COUNT:
				ret = _feverData._grade_monster_cnt[2].ToString();
				break;
			case FEVER_DATA_TYPE.GRADE4_MONSTER_COUNT:
				ret = _feverData._grade_monster_cnt[3].ToString();
				break;
			case FEVER_DATA_TYPE.TIME1_COUNT:
				ret = _feverData._time_cnt[0].ToString();
				break;
			case FEVER_DATA_TYPE.TIME2_COUNT:
				ret = _feverData._time_cnt[1].ToString();
				break;
			case FEVER_DATA_TYPE.TIME3_COUNT:
				ret = _feverData._time_cnt[2].ToString();
				break;
			case FEVER_DATA_TYPE.COIN1_COUNT:
				ret = _feverData._coin_cnt[0].ToString();
				break;
			case FEVER_DATA_TYPE.COIN2_COUNT:
				ret = _feverData._coin_cnt[1].ToString();
				break;
			case FEVER_DATA_TYPE.COIN3_COUNT:
				ret = _feverData._coin_cnt[2].ToString();
				break;
			case FEVER_DATA_TYPE.GRADE1_MONSTER_RATE:
				ret = _feverData._grade_monster_rate[0].ToString();
				break;
			case FEVER_DATA_TYPE.GRADE2_MONSTER_RATE:
				ret = _feverData._grade_monster_rate[1].ToString();
				break;
			case FEVER_DATA_TYPE.GRADE3_MONSTER_RATE:
				ret = _feverData._grade_monster_rate[2].ToString();
				break;
			case FEVER_DATA_TYPE.GRADE4_MONSTER_RATE:
				ret = _feverData._grade_monster_rate[3].ToString();
				break;
			case FEVER_DATA_TYPE.TIME1_RATE:
				ret = _feverData._time_rate[0].ToString();
				break;
			case FEVER_DATA_TYPE.TIME2_RATE:
				ret = _feverData._time_rate[1].ToString();
				break;
			case FEVER_DATA_TYPE.TIME3_RATE:
				ret = _feverData._time_rate[2].ToString();
				break;
			case FEVER_DATA_TYPE.COIN1_RATE:
				ret = _feverData._coin_rate[0].ToString();
				break;
			case FEVER_DATA_TYPE.COIN2_RATE:
				ret = _feverData._coin_rate[1].ToString();
				break;
			case FEVER_DATA_TYPE.COIN3_RATE:
				ret = _feverData._coin_rate[2].ToString();
				break;
			case FEVER_DATA_TYPE.UPGRADE_STONE1_RATE:
				ret = _feverData._upgrade_stone_rate[0].ToString();
				break;
			case FEVER_DATA_TYPE.UPGRADE_STONE2_RATE:
				ret = _feverData._upgrade_stone_rate[1].ToString();
				break;
			case FEVER_DATA_TYPE.UPGRADE_STONE3_RATE:
				ret = _feverData._upgrade_stone_rate[2].ToString();
				break;
			case FEVER_DATA_TYPE.EVOLUTION_STONE1_RATE:
				ret = _feverData._evolution_stone_rate[0].ToString();
				break;
			case FEVER_DATA_TYPE.EVOLUTION_STONE2_RATE:
				ret = _feverData._evolution_stone_rate[1].ToString();
				break;
			case FEVER_DATA_TYPE.EVOLUTION_STONE3_RATE:
				ret = _feverData._evolution_stone_rate[2].ToString();
				break;
		}

		return ret;
	}

	public int GetReward_RankingCount()
	{
	    return _rewardDataRanking.Count;
	}
	
	public int GetReward_PointCount()
	{
	    return _rewardDataPoint.Count;
	}
	
	/// <summary>
	/// The index must lie in 0 to GetReward_RankingCount() - 1 for every member except NONE, which
	/// reads no row.
	/// </summary>
	public string GetReward_RankingList(int index, REWARD_R_DATA_TYPE dataType)
	{
		string ret = string.Empty;
		
		switch(dataType)
		{
			case REWARD_R_DATA_TYPE.NONE:
				break;
			case REWARD_R_DATA_TYPE.REWARD_NO:
				ret = _rewardDataRanking[index]._reward_no.ToString();
				break;
			case REWARD_R_DATA_TYPE.RANK_FROM:
				ret = _rewardDataRanking[index]._rank_from.ToString();
				break;
			case REWARD_R_DATA_TYPE.RANK_TO:
				ret = _rewardDataRanking[index]._rank_to.ToString();
				break;
			case REWARD_R_DATA_TYPE.CRYSTAL:
				ret = _rewardDataRanking[index]._crystal.ToString();
				break;
			case REWARD_R_DATA_TYPE.FEVER:
				ret = _rewardDataRanking[index]._fever.ToString();
				break;
			case REWARD_R_DATA_TYPE.GRADE1_MONSTER_CNT:
				ret = _rewardDataRanking[index]._grade1_monster_cnt.ToString();
				break;
			case REWARD_R_DATA_TYPE.GRADE2_MONSTER_CNT:
				ret = _rewardDataRanking[index]._grade2_monster_cnt.ToString();
				break;
			case REWARD_R_DATA_TYPE.GRADE3_MONSTER_CNT:
				ret = _rewardDataRanking[index]._grade3_monster_cnt.ToString();
				break;
			case REWARD_R_DATA_TYPE.GRADE4_MONSTER_CNT:
				ret = _rewardDataRanking[index]._grade4_monster_cnt.ToString();
				break;
		}

		return ret;
	}
	
	/// <summary>
	/// The index must lie in 0 to GetReward_PointCount() - 1 for every member except NONE, which
	/// reads no row.
	/// </summary>
	public string GetReward_PointList(int index, REWARD_P_DATA_TYPE dataType)
	{
		string ret = string.Empty;
		
		switch(dataType)
		{
			case REWARD_P_DATA_TYPE.NONE:
				break;
			case REWARD_P_DATA_TYPE.REWARD_NO:
				ret = _rewardDataPoint[index]._reward_no.ToString();
				break;
			case REWARD_P_DATA_TYPE.PVP_POINT:
				ret = _rewardDataPoint[index]._pvp_point.ToString();
				break;
			case REWARD_P_DATA_TYPE.PVP_TICKET:
				ret = _rewardDataPoint[index]._pvp_ticket.ToString();
				break;
			case REWARD_P_DATA_TYPE.FRIENDLY_POINT:
				ret = _rewardDataPoint[index]._frindly_point.ToString();
				break;
			case REWARD_P_DATA_TYPE.COIN:
				ret = _rewardDataPoint[index]._coin.ToString();
				break;
			case REWARD_P_DATA_TYPE.CRYSTAL:
				ret = _rewardDataPoint[index]._crystal.ToString();
				break;
			case REWARD_P_DATA_TYPE.GRADE1_MONSTER_CNT:
				ret = _rewardDataPoint[index]._grade1_monster_cnt.ToString();
				break;
			case REWARD_P_DATA_TYPE.GRADE2_MONSTER_CNT:
				ret = _rewardDataPoint[index]._grade2_monster_cnt.ToString();
				break;
			case REWARD_P_DATA_TYPE.GRADE3_MONSTER_CNT:
				ret = _rewardDataPoint[index]._grade3_monster_cnt.ToString();
				break;
			case REWARD_P_DATA_TYPE.GRADE4_MONSTER_CNT:
				ret = _rewardDataPoint[index]._grade4_monster_cnt.ToString();
				break;
		}

		return ret;
	}
	
	/// <summary>
	/// Adds the 16 rate values that come after the counts in FEVER_DATA_TYPE: 4 monster, 3 coin, 3
	/// time, 3 upgrade stone and 3 evolution stone. The loop runs from GRADE1_MONSTER_RATE (15) up
	/// to MAX (31), not including MAX. If every rate is 5 the result is 80, and after
	/// FeverDataClear the sixteen -1 values give -16.
	/// </summary>
	public int GetFever_MaxRate()
	{
	    int max = 0;

	    int grade = ((int)FEVER_DATA_TYPE.GRADE1_MONSTER_RATE);
	    for (int g = grade; g < (int)FEVER_DATA_TYPE.MAX; ++g)
	    {
	        // GetFever returns the int's own ToString text for each of these members, so int.Parse
	        // here always gets a valid number back.
	        max += int.Parse(GetFever((FEVER_DATA_TYPE)g));
	    }

	    return max;
	}
	
	/// <summary>
	/// Returns false only when the stored entry is null; an index outside 0 to Count - 1 throws
	/// before the null check is reached.
	/// </summary>
	public bool IsRankig_List(int index)
	{
		if(_listData[index] == null)
			return false;

		return true;
	}
	
	/// <summary>
	/// Scans every claimed ranking id without stopping early and returns true if any of them equals
	/// index. An empty list gives false, and duplicate ids give the same result as one.
	/// </summary>
	public bool CheckClear_RewardRankingId(int index)
	{
	    bool ret = false;
	    
	    foreach (int rewardId in _rewardIdRanking)
	    {
	        if (rewardId == index)
	        {
	            ret = true;
	        }
	    }
	    
	    return ret;
	}
	
	/// <summary>
	/// Same scan as CheckClear_RewardRankingId, over the claimed point reward ids.
	/// </summary>
	public bool CheckClear_RewardPointId(int index)
	{
	    bool ret = false;
	    
	    foreach (int rewardId in _rewardIdPoint)
	    {
	        if (rewardId == index)
	        {
	            ret = true;
	        }
	    }
	    
	    return ret;
	}
}
