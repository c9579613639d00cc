/// <summary>
/// PVPエネミーデータ
/// </summary>
public class PvpEnemy {

	public int userId;
	public string name;
	public int level;
	public int ranking;
	public int pvpPoint;
	public int title;
	public int wins;
	public int loses;

	public void clear()
	{
		// Resets every field to zero or an empty name so the object can be reused.
		userId = 0;
		name = string.Empty;
		level = 0;
		ranking = 0;
		pvpPoint = 0;
		title = 0;
		wins = 0;
		loses = 0;
	}
}
