/// <summary>
/// セーブデータ
/// </summary>
public class Save {
	/// <summary>
	/// Byte buffers have fixed sizes, and each sku buffer has its own length field; clear zeroes
	/// both the buffers and the lengths.
	/// </summary>
	public bool[] description = new bool[6];
	public int[] versionCheck = new int[5];
	public int userID;
	public int team;
	public byte[] password = new byte[16];
	public int passwordLength;
	public byte[] skuProduct = new byte[128];
	public byte[] skuData = new byte[10240];
	public byte[] skuSignature = new byte[2048];
	public int skuProductLength;
	public int skuDataLength;
	public int skuSignatureLength;
	
	public int loginType;
	// 0=GREE　1=ダミー　2=Googleプレイ
	
	public int gameMode;
	// 0=正式版　1=ベーター版のスマート決済版　2=ベーター版のキャリア決済版
	
	public int tutorialFlg;
	
	public bool bgmFlg;
	public bool seFlg;
	
	public int sortType;
	
	// 0=攻撃力順　1=攻撃力逆順　2=HP順　3=HP逆順　4=種別順　5=種別逆順　6=フレンド順 7=フレンド逆順 8 レアリティ順, 9 レアリティ逆順
	
	public int backupUserID;
	public byte[] backupPassword = new byte[16];
	
	/// <summary>
	/// DataTableNum and loginType are not touched by clear.
	/// </summary>
	public int[] DataTableNum = new int[19];
	
	public int[] reserve0 = new int[100];
	public byte[] reserve1 = new byte[100];
	public byte[] reserve2 = new byte[3072];
	
	public Save(){
		
	}
	
	/// <summary>
	/// Restores defaults. userID and backupUserID become -1, every byte and reserve array is
	/// zeroed, sound flags become true, every description entry becomes true, and sortType becomes
	/// 0.
	/// </summary>
	public void clear(){
		team = 0;
		userID = -1;
		for(int i = 0; i < password.Length; i++){
			password[i] = 0;
		}
		passwordLength = 0;
		for(int i = 0; i < skuProduct.Length; i++){
			skuProduct[i] = 0;
		}
		for(int i = 0; i < skuData.Length; i++){
			skuData[i] = 0;
		}
		for(int i = 0; i < skuSignature.Length; i++){
			skuSignature[i] = 0;
		}
		skuProductLength = 0;
		skuDataLength = 0;
		skuSignatureLength = 0;

		// The default is 1, not 0; under the gameMode comment above, 1 is the beta smart-payment
		// build.
		gameMode = 1;
		tutorialFlg = 0;
		
		bgmFlg = true;
		seFlg = true;
		
		sortType = 0;
		for(int i = 0; i < description.Length; i++){
			description[i] = true;
		}
		for(int i = 0; i < versionCheck.Length; i++){
			versionCheck[i] = 0;
		}
		
		backupUserID = -1;
		for(int i = 0; i < backupPassword.Length; i++){
			backupPassword[i] = 0;
		}
		
		for(int i = 0; i < reserve0.Length; i++){
			reserve0[i] = 0;
		}
		
		for(int i = 0; i < reserve1.Length; i++){
			reserve1[i] = 0;
		}
		
		for(int i = 0; i < reserve2.Length; i++){
			reserve2[i] = 0;
		}
	}
}
