/*
 * Finds six drop roots by child name: five team slots and dropRoot5, which receives cards of teams
 * other than the current one. deckUpdate first flags which slots hold a drag. It then walks index
 * in blocks of five, one block per team, and places each block's found cards into matching slots
 * or into dropRoot5.
 */
using UnityEngine;

public class PageDrop : MonoBehaviour
{
	[HideInInspector] public	TestDropRoot[]		dropRoot	= new TestDropRoot[5];
	[HideInInspector] public	TestDropRoot		dropRoot5;

	public void awake()
	{
		foreach( Transform child in gameObject.GetComponentsInChildren<Transform>() )
		{
			switch( child.name )
			{
			case "DropRoot0":	dropRoot[0]				= child.gameObject.GetComponent<TestDropRoot>();	break;
			case "DropRoot1":	dropRoot[1]				= child.gameObject.GetComponent<TestDropRoot>();	break;
			case "DropRoot2":	dropRoot[2]				= child.gameObject.GetComponent<TestDropRoot>();	break;
			case "DropRoot3":	dropRoot[3]				= child.gameObject.GetComponent<TestDropRoot>();	break;
			case "DropRoot4":	dropRoot[4]				= child.gameObject.GetComponent<TestDropRoot>();	break;
			case "DropRoot5":	dropRoot5				= child.gameObject.GetComponent<TestDropRoot>();	break;
			}
		}
	}

	public void deckUpdate( int pageCurrent, long[] index, UserDrag userDrag )
	{
		// ドロップルートの中にドラッグが入っているか判定する
		for( int Idx0 = 0; Idx0 < dropRoot.Length; Idx0++ )
		{
			bool		Flag	= false;

			TestDrag[]	Drag	= dropRoot[Idx0].gameObject.GetComponentsInChildren<TestDrag>();
			for( int Idx1 = 0; Idx1 < Drag.Length; Idx1++ )
			{
				// Unity's bool conversion of the component, so any drag that has not been
				// destroyed marks the slot as filled.
				if( Drag[Idx1] )
				{
					Flag	= true;
					break;
				}
			}

			dropRoot[Idx0].setCard( Flag );
		}

		// 配置データからモンスターカードを表示する
		for( int Idx0 = 0; Idx0 < (index.Length / 5); Idx0++ )
		{
			long[]	indexTeam	= new long[5];
			for( int Idx1 = 0; Idx1 < indexTeam.Length; Idx1++ )
			{
				indexTeam[Idx1]	= index[Idx0 * 5 + Idx1];
			}

			int[]	indexPos	= new int[5];
			// Turns serial ids into card-list positions, with -1 for an id not in the list.
			Utility.convIndex( indexTeam, indexPos, userDrag.arrayList() );

			if( Idx0 == pageCurrent )
			{
				for( int Idx1 = 0; Idx1 < indexTeam.Length; Idx1++ )
				{
					if( indexPos[Idx1] != -1 )
					{
						int	PageIdx	= indexPos[Idx1] / userDrag.cardList().getCount();
						int	CardIdx	= indexPos[Idx1] % userDrag.cardList().getCount();

						// ドラッグ情報を更新して正しいモンスターカードを探して配置する
						userDrag.prePageClone( indexPos );

						userDrag.cardList().getCardPage( PageIdx ).getCard( CardIdx ).setDropRootPos( dropRoot[Idx1] );
					}
				}
			}
			else
			{
				for( int Idx1 = 0; Idx1 < indexTeam.Length; Idx1++ )
				{
					if( indexPos[Idx1] != -1 )
					{
						int	PageIdx	= indexPos[Idx1] / userDrag.cardList().getCount();
						int	CardIdx	= indexPos[Idx1] % userDrag.cardList().getCount();

						// ドラッグ情報を更新して正しいモンスターカードを探して配置する
						userDrag.prePageClone( indexPos );

						// Every card of a team other than pageCurrent goes into the single
						// dropRoot5.
						userDrag.cardList().getCardPage( PageIdx ).getCard( CardIdx ).setDropRootPos( dropRoot5 );
					}
				}
			}
		}
	}
}
