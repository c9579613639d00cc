/*
 * IComparer classes for sorting MonsterCard objects in an ArrayList, each casting both arguments
 * to MonsterCard. Most build a key of stat * 10000 + (10000 - id), so the stat decides first and
 * the id breaks ties. Cost, speed, level and life sort descending, with the lower id first on a
 * tie. Attr sorts ascending, with the higher id first on a tie. ComparerID sorts by id ascending.
 * None of them returns 0, so equal keys report 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// モンスターの並び替え用のクラス

public class ComparerID : IComparer {
	public int Compare(object a,object b){   
		if (((MonsterCard)a).id < ((MonsterCard)b).id){return -1;}
		return 1;
	}
}

public class ComparerCost : IComparer {
	public int Compare(object a,object b){   
		// Example: cost 3 with id 25 gives 30000 + 9975 = 39975, which sorts ahead of cost 3 with
		// id 40 at 39960.
		int aCost = ((MonsterCard)a).cost * 10000 + (10000 - ((MonsterCard)a).id);
		int bCost = ((MonsterCard)b).cost * 10000 + (10000 - ((MonsterCard)b).id);
		if (aCost > bCost) {return -1;}
		return 1;
	}
}

public class ComparerSpeed : IComparer {
	public int Compare(object a,object b){   
		int aSpeed = ((MonsterCard)a).speed * 10000 + (10000 - ((MonsterCard)a).id);
		int bSpeed = ((MonsterCard)b).speed * 10000 + (10000 - ((MonsterCard)b).id);
		if (aSpeed > bSpeed) {return -1;}
		return 1;
	}
}

public class ComparerAttr : IComparer {
	public int Compare(object a,object b){   
		// 属性優先度順に並び替え
		int aAttr = ((MonsterCard)a).attr * 10000 + (10000 - ((MonsterCard)a).id);
		int bAttr = ((MonsterCard)b).attr * 10000 + (10000 - ((MonsterCard)b).id);
		if (aAttr < bAttr) {return -1;}
		return 1;
	}
}

public class ComparerLevel : IComparer {
	public int Compare(object a,object b){   
		int aLevel = ((MonsterCard)a).level * 10000 + (10000 - ((MonsterCard)a).id);
		int bLevel = ((MonsterCard)b).level * 10000 + (10000 - ((MonsterCard)b).id);
		if (aLevel > bLevel) {return -1;}
		return 1;
	}
}

public class ComparerLife : IComparer {
	public int Compare(object a,object b){   
		int aLife = ((MonsterCard)a).life * 10000 + (10000 - ((MonsterCard)a).id);
		int bLife = ((MonsterCard)b).life * 10000 + (10000 - ((MonsterCard)b).id);
		if (aLife > bLife) {return -1;}
		return 1;
	}
}
