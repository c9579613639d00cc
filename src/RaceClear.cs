/// <summary>
/// クリア状況データ
/// </summary>
public class RaceClear {

	public int raceId;
	public int star;
	public bool newFlag;
	public bool clearFlag;

	public void clear() {
		// Returns every field to its default: zero ids and both flags false.
		raceId = 0;
		star = 0;
		newFlag = false;
		clearFlag = false;
	}
}
