/*
 * Switches between BasePage screens by sliding them 1000 units horizontally, and setBasePages must
 * be called first. An incoming page is activated and init'd before it tweens in, and calls didInit
 * on arrival. An outgoing page loses its colliders and calls exitRoot when its tween ends. The
 * footer's colliders are switched off by both two-page moves and by moveLeft(page), and nothing
 * here turns them back on.
 */
using UnityEngine;

public class PageMgr
{
	private const	string		_methodNameInit		= "init";
	private const	string		_methodNameDidInit	= "didInit";
	private const	string		_methodNameExitRoot	= "exitRoot";

	private			BasePage[]	_page;
	private			int			_currentPage;

	public void setBasePages( BasePage[] basePage )
	{
		_page	= basePage;
	}

	/// <summary>
	/// Brings a page in from +1000 to its home position.
	/// </summary>
	public void moveLeft( int page )
	{
		// 正面に動くページの処理
		RaldanoNGUIUtility.setActive( _page[page].gameObject, true );
		initPage( page );
		Utility.startTweenPosition( _page[page].gameObject, RaldanoUtility.v3( _page[page].getPosition(), 1000f, 0f, 0f ), _page[page].getPosition(), _page[page].gameObject, _methodNameDidInit, true );
		RaldanoNGUIUtility.setBoxColliderInChildren( Utility.tab().footer(), false );
	}

	public void moveLeft( int page, int currentPage )
	{
		// The outgoing page leaves toward -1000.
		moveLeft( page );

		// 退場するページの処理
		Utility.startTweenPosition( _page[currentPage].gameObject, _page[currentPage].getPosition(), RaldanoUtility.v3( _page[currentPage].getPosition(), -1000f, 0f, 0f ), _page[currentPage].gameObject, _methodNameExitRoot, true );
		RaldanoNGUIUtility.setBoxColliderInChildren( _page[currentPage].gameObject, false );
	}

	/// <summary>
	/// Only the exit half: the page slides out to +1000 and calls exitRoot at the end.
	/// </summary>
	public void moveRight( int page )
	{
		Utility.startTweenPosition( _page[page].gameObject, _page[page].getPosition(), RaldanoUtility.v3( _page[page].getPosition(), 1000f, 0f, 0f ), _page[page].gameObject, _methodNameExitRoot, true );
		RaldanoNGUIUtility.setBoxColliderInChildren( _page[page].gameObject, false );
	}

	public void moveRight( int page, int currentPage )
	{
		// 正面に動くページの処理
		RaldanoNGUIUtility.setActive( _page[page].gameObject, true );
		initPage( page );
		// The incoming page enters from -1000.
		Utility.startTweenPosition( _page[page].gameObject, RaldanoUtility.v3( _page[page].getPosition(), -1000f, 0f, 0f ), _page[page].getPosition(), _page[page].gameObject, _methodNameDidInit, true );

		// 退場するページの処理
		moveRight( currentPage );
		RaldanoNGUIUtility.setBoxColliderInChildren( Utility.tab().footer(), false );
	}

	public void initPage( int page )
	{
		RaldanoNGUIUtility.setBoxColliderInChildren( _page[page].gameObject, true );
		_page[page].init();
		// The page given here becomes the one getPage reports.
		_currentPage	= page;
	}

	public void setPage( int page )
	{
		_currentPage	= page;
	}

	public int getPage()
	{
		return	_currentPage;
	}

	public void ClosePage( int page )
	{
		_page[page].exitRoot();
	}

	public void OpenPage( int page )
	{
		RaldanoNGUIUtility.setActive( _page[page].gameObject, true );
		initPage( page );
	}
}
