/*
 * Wraps an NGUI scroll panel. attachComponent records the panel's starting clip range and
 * position, and init puts them back. cloneCell fills a BaseCell array with copies of a template
 * cell under the same parent and then sorts the grid. attachComponent must run first, since the
 * other methods use what it stores.
 */
using UnityEngine;

public class Scroll : MonoBehaviour
{
	private struct Origin
	{
		public	Vector3		panelPos;
		public	Vector4		clipRange;
	}

	private	UIPanel				_panel;
	private	UIGrid				_grid;
	private UIDraggablePanel	_drag;
	private	UIScrollBar			_bar;
	private	Origin				_orgin;

	public void attachComponent( UIGrid grid, UIScrollBar bar )
	{
		_panel			= gameObject.GetComponent<UIPanel>();
		_drag			= gameObject.GetComponent<UIDraggablePanel>();
		_grid			= grid;
		_bar			= bar;
		_orgin.clipRange= _panel.clipRange;
		_orgin.panelPos	= _panel.transform.localPosition;
	}

	public void init()
	{
		_panel.clipRange						= _orgin.clipRange;
		_panel.transform.localPosition			= _orgin.panelPos;
		_drag.MoveRelative( new Vector3(0,0,0) );
	}

	public void cloneCell( GameObject obj, BaseCell[] cell, Vector3 pos )
	{
		for( int Idx0 = 0; Idx0 < cell.Length; Idx0++ )
		{
			cell[Idx0]													= RaldanoUtility.clone( obj, obj.transform.parent, true ).GetComponent<BaseCell>();

			UITexture[] tex = cell[Idx0].GetComponentsInChildren<UITexture>();

			foreach( UITexture T in tex )
			{
				// Each clone gets its own material instance, so changing one cell's texture
				// material leaves the others alone.
				T.material												= new Material( T.material );
			}

			RaldanoHelper.setActive( cell[Idx0].gameObject, true );
			// awake runs on the clone before its copied UIPanel is destroyed.
			cell[Idx0].awake();
			Destroy( cell[Idx0].GetComponent<UIPanel>() );
			// Zero-padded names such as cell_00000012 keep a name-sorted grid in index order.
			cell[Idx0].name		= "cell" + string.Format( "_{0:D8}", Idx0 );
		}
		
		_drag.MoveRelative( pos );
		sort();
		if( _bar != null )
		{
			_bar.scrollValue	= 0;
		}
	}

	public void sort()
	{
		_grid.sorted					= true;
		_grid.repositionNow				= true;
	}

	public void reposition()
	{
		_grid.Reposition();
	}

	// 更新が完了してからカクつきをなくすため指定秒数待つ
	public void lateUpdate( float sec )
	{
		// Delays the grid layout by sec seconds by invoking reposition.
		Invoke( "reposition", sec );
	}
}
