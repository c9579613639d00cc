/*
 * Lets a card be pressed, dragged and dropped onto slots, lifting it visually while it is held.
 * TestDrag moves the card with the pointer and highlights the slot under it through that slot's
 * TestDrop marker. On release the card moves into an empty TestDropRoot, swaps places with the
 * card already in an occupied one, or springs back to its home position _pos. TestDropRoot stores
 * whether a slot holds a card, whether it accepts drops, and a DropAttrNG bit mask; two masks that
 * share a flag forbid the move. TestDrag.awake and setDropRoot must run before any input, because
 * the press, drag and release handlers depend on the tween, texture and slot state they set.
 */
using UnityEngine;
using System.Collections.Generic;
using CO;

public class TestDrag : MonoBehaviour
{
    /// <summary>
    /// Added once in awake, with from and to both set to the card's starting local position.
    /// </summary>
    TweenPosition _tween        = null;
    /// <summary>
    /// Receiver and method name for the SendMessage in the swap branch of OnMouseUp, set through
    /// setMessage.
    /// </summary>
    GameObject    _delegateObj  = null;
    string        _methodName   = string.Empty;
    
    /// <summary>
    /// Slot the card currently sits in. Its _dropAttrNG is read during drags and swaps, so it must
    /// be set before the card is dragged.
    /// </summary>
    public TestDropRoot dropRoot = null;
    
    /// <summary>
    /// Together with _offset: _screenPoint keeps the card's screen depth so pointer positions can
    /// be turned back into world points at that depth, and _offset is the gap between the card and
    /// that point.
    /// </summary>
    Vector3       _screenPoint;
    Vector3       _offset;
    /// <summary>
    /// Home local position. A release without a valid move tweens the card back here, and it is
    /// updated whenever the card settles into a slot.
    /// </summary>
    public Vector3 _pos;
        
    /// <summary>
    /// Pointer position at press. OnMouseDrag starts a real drag only once the pointer differs from
    /// it.
    /// </summary>
    Vector2       _mouse;
                    
    Camera        _camera = null;
    
    Origin        _origin;     
    
    UITexture     _texture;
    
    Select        _select;
    
    /// <summary>
    /// Local z given to the card whenever it is lifted or placed in a slot.
    /// </summary>
    float         colliderZ = -1.01f;
    
    
    /// <summary>
    /// Stays false from press until the pointer first moves. OnMouseUp treats a release while it is
    /// false as a tap.
    /// </summary>
    bool          _dragStart = false;
    /// <summary>
    /// methodName is sent when the card settles or when an immovable card is tapped; methodName2 is
    /// sent on press.
    /// </summary>
    struct        DragEnd
    {
        public GameObject delegateObj;
        public string     methodName;
        public string     methodName2;
    }
    
    DragEnd       _dragEnd;
    
    /// <summary>
    /// Texture depth used while the card is held. tweenMoved restores the original depth.
    /// </summary>
    public int    depth = 99;
    
    /// <summary>
    /// When false, press, drag and release are all ignored.
    /// </summary>
    public bool   touch = true;
    
    public long   tagZ = 0;
    public long   tagTmp = 0;
    public bool texEnabled = false;
    
    public bool team = false;
    /// <summary>
    /// When true, press and drag do nothing, release only reports a tap, and other cards cannot
    /// swap with this one.
    /// </summary>
    public bool dontmove = false;

    /// <summary>
    /// DropAttrNG bits of this card. Any slot or card sharing a bit with it is refused.
    /// </summary>
    public int dropAttrNG = 0;
    
    public CardInfo cardInfo;
    
       
    /// <summary>
    /// Must be called by hand before input. It finds the texture and CardInfo among child objects
    /// by name, falling back to a UITexture on this object, then records the starting depth and
    /// position.
    /// </summary>
    public void awake()
    {
        foreach(Transform Item in this.gameObject.GetComponentsInChildren<Transform>())
        
        {                   
            switch(Item.name)
            {
                case "_card_tex":
                    _texture = (Item.gameObject.GetComponent<UITexture>());
                    break;
                case "Card_info":
                    cardInfo = (Item.gameObject.GetComponent<CardInfo>());
                    break;
            }
        }
        
        if(null == _texture)
        {
            _texture = this.gameObject.GetComponent<UITexture>();
        }
        
        // Gives this card its own copy of the material, so later changes do not reach other
        // textures that share the original.
        _texture.material = new Material(_texture.material);
        
        cardInfo.awake();
        
        _tween = RaldanoUtility.addComponentOnce<TweenPosition>(this.gameObject); 
        
        // Depth that tweenMoved restores after a lift, or 0 without a texture.
        _origin.depth = _texture ? _texture.depth : 0;
        _origin.srcPos = transform.localPosition;
        _origin.dropRoot = null;
        _pos = transform.localPosition;

        _tween.from = transform.localPosition;
        _tween.to = transform.localPosition;
        _tween.method = UITweener.Method.BounceIn;
        
        _camera = null;
        
        _select.root = null;
        _select.drop = null;
        
        _dragStart = false;
        
        _dragEnd.delegateObj = null;
        _dragEnd.methodName  = string.Empty;
        _dragEnd.methodName2 = string.Empty;
    }
    
    // Use this for initialization
    void Start ()
    {
    }
    
    public Vector3 DbgPosition;
    public Vector3 DbgParent;
    
    /// <summary>
    /// Copies world positions into public fields each frame for inspection. It reads
    /// transform.parent, so the card is expected to have a parent.
    /// </summary>
    void Update()
    {
        DbgPosition = transform.position;
        DbgParent = transform.parent.position;
    }

    public void attachCamera(Camera camera)
    {
        _camera = camera;
    }

    /// <summary>
    /// Sends UI press and drag events to the same handlers used for mouse events.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if(isPressed)
        {
            OnMouseDown();
        }
        else
        {
            OnMouseUp();
        }
    }
    void OnDrag(Vector2 delta)
    {
        OnMouseDrag();
    }
    /// <summary>
    /// Resolves the camera lazily, then records the grab offset, lifts the card, raises its draw
    /// depth and notifies the press callback.
    /// </summary>
    void OnMouseDown()
    {
        if(_camera == null)
        {
            _camera = RaldanoHelper.find("Camera").GetComponent<Camera>();
            if(_camera == null)
            {
                return;
            }
        }
        
        if(isCancel())
        {
            return;
        }
        
        if(isCancelDown())
        {
            return;
        }
        
        _screenPoint = _camera.WorldToScreenPoint(transform.position);
        // Example: if the card is at world x 2 and the pointer maps to x 1.5, the offset is 0.5,
        // so a later pointer at x 3 places the card at x 3.5.
        _offset = transform.position - _camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z));
        
        _mouse = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        
    
        _dragStart = false;

        transform.localPosition = RaldanoUtility.v3(transform.localPosition, 0f, 0f, colliderZ);
        
        // Starts a 0.15 second lift toward a point shifted by -10 and 10, naming the empty tween
        // method as its callback.
        Utility.startTweenPosition( this.gameObject, transform.localPosition, RaldanoUtility.v3(transform.localPosition, -10f, 10f, colliderZ), this.gameObject, "tween", UITweener.Method.EaseInOut, 0.15f, true );            

        if(_texture)
        {
            // Draws the held card above the others until tweenMoved resets the depth.
            _texture.depth = this.depth;
        }
        
        // Press notification, sent only when a drag-end receiver and a methodName2 were given.
        if(null != _dragEnd.delegateObj)
        {
            if(_dragEnd.methodName2.Length != 0)
            {
                _dragEnd.delegateObj.SendMessage( _dragEnd.methodName2, this.gameObject, SendMessageOptions.DontRequireReceiver );        
            }
        }
        
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_006);
    }

    /// <summary>
    /// Decides the outcome of a release: tap, swap with the card in an occupied slot, move into an
    /// empty slot, or spring back to _pos.
    /// </summary>
    void OnMouseUp()
    {
        if (isCancel())
        {
            return;
        }
        
        if(isCancelUp())
        {
            return;
        }
        
        if (_dragStart == false)
        {
            // For a tap, a zero-length tween returns the card to _pos, and tweenMoved is called
            // directly so the depth reset and callback do not wait for the tween.
            Utility.startTweenPosition( this.gameObject, transform.localPosition, _pos, this.gameObject, "tweenMoved", UITweener.Method.BounceIn, 0f, true );
            tweenMoved();
            
            return;
        }
        
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_007);
         
        
        bool moveFlag = false;
        
        // Casts up to 100 units along the card's forward axis from its own position. The first hit
        // carrying a TestDrop marker picks the slot, which is read from the marker's parent.
        RaycastHit[] hits = Physics.RaycastAll(transform.position, transform.forward, 100);
        
        TestDropRoot drop = null;
        
    #region ドロップポイント設定    
        for (int i = 0; i < hits.Length; i++)
        {
            if(hits[i].collider.GetComponent<TestDrop>() != null)
            {
                drop = hits[i].collider.transform.parent.GetComponent<TestDropRoot>();
                break;
            }
        }

        // The slot must accept drops and share no DropAttrNG bit with this card; otherwise the
        // code falls through to the spring-back below.
        if(drop != null && drop.isEnable() && isDropNGCheck2(drop._dropAttrNG, dropAttrNG) == false)
        {    
            if(drop.isCard())
            {
                TestDrag other = (TestDrag)drop.GetComponentInChildren<TestDrag>();
                
                // With no card found in an occupied slot, the method returns straight away, with
                // no tween back to _pos.
                if(other == null)
                {
                    return;
                }
                
                // The other card must be movable and compatible with this card's current slot.
                // Example: a slot mask of Team (4) and another card's mask of 5 share bit 4, so no
                // swap happens and the card springs back.
                if(other != null && isDropNGCheck2(this.dropRoot._dropAttrNG, other.dropAttrNG) == false && other.dontmove == false)
                {
                    // Mine
                    {
                        // The other card takes this card's old slot at its local origin. Both
                        // slots stay marked occupied, so setCard is not called.
                        other.transform.parent = this.dropRoot.transform;                               
                        other.transform.localPosition = new Vector3(0f, 0f, this.colliderZ);
                        
                        other.dropRoot = this.dropRoot;                                                       
                    }
                    
                    {                  
                        if(_select.drop != null)
                        {
                            _select.drop.stop();
                            _select.drop = null;
                        }
                    
                        //ItemOther
                        {
                            this.transform.parent = drop.transform;
                        }
                        
                        this.dropRoot = drop;                                            
                    }
                    
                    // The target marker's position becomes the new home, and the card tweens there
                    // over 0.3 seconds.
                    _pos = RaldanoUtility.v3(drop.drop().transform.localPosition, 0f, 0f, colliderZ);
                    Utility.startTweenPosition( this.gameObject, transform.localPosition, _pos, this.gameObject, "tweenMoved", UITweener.Method.BounceIn, 0.3f, true );       

                    if(_dragStart == false)
                    {
                        if(null != _delegateObj)
                        {
                            if(_methodName.Length != 0)
                            {
                                _delegateObj.SendMessage( _methodName, this.gameObject, SendMessageOptions.DontRequireReceiver );        
                            }
                        }
                        
                        return;
                    }
                }
            }
            else
            {
                // For an empty slot, the old slot is freed and the target slot (drop) is
                // marked occupied. moveFlag stops the spring-back below.
                this.gameObject.transform.parent = drop.transform;
                
                this.dropRoot.setCard(false);
                this.dropRoot = drop;
                
                moveFlag = true;
                
                _pos = RaldanoUtility.v3(drop.drop().transform.localPosition, 0f, 0f, colliderZ);
                
                drop.setCard(true);
                if(_select.root != null)
                {
                    _select.root = null;
                }
                
                Utility.startTweenPosition( this.gameObject, transform.localPosition, _pos, this.gameObject, "tweenMoved", UITweener.Method.BounceIn, 0.3f, true );                   
            }                
        }
        
        // Clears any highlight chosen during the drag, whatever the outcome.
        if(_select.drop != null)
        {
            _select.drop.stop();
            _select.drop = null;
        }
        
        // Runs unless an empty slot was taken. On the swap path moveFlag stays false, so this 0.8
        // second tween toward the new _pos also starts.
        if(moveFlag == false)
        {
            Utility.startTweenPosition( this.gameObject, transform.localPosition, _pos, this.gameObject, "tweenMoved", UITweener.Method.BounceIn, 0.8f, true );
        }        
    #endregion            
    }
    
    /// <summary>
    /// Moves the card with the pointer and refreshes which slot marker is highlighted.
    /// </summary>
    void OnMouseDrag()
    {
        if(isCancel())
        {
            return;
        }
        
        if(isCancel2())
        {
            return;
        }
        
        if(_dragStart == false)
        {
            // Exact equality: any pointer change since the press starts the drag.
            if(Input.mousePosition.x != _mouse.x || Input.mousePosition.y != _mouse.y)
            {
                // The lift tween has moved the card, so the offset is measured again. A
                // zero-length tween at the current position then halts the lift.
                _screenPoint = _camera.WorldToScreenPoint(transform.position);
                _offset = transform.position - _camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z));
                Utility.startTweenPosition( this.gameObject, transform.localPosition, transform.localPosition, this.gameObject, "tweenMoved", UITweener.Method.BounceIn, 0f, true );       
                
                _dragStart = true;
            }
            else
            {
                return;
            }
        }
        
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);
        Vector3 curPosition = _camera.ScreenToWorldPoint(curScreenPoint) + _offset;

        transform.position = curPosition;
          
        bool moveFlag = false;
        
        Vector3 currentScreen = _camera.WorldToScreenPoint(transform.position);
        
        
#region ドロップポイント設定        
        // Scans every TestDropRoot in the scene on each drag event. Only the first slot whose
        // marker lies under the card is selected, and every slot not selected has its marker
        // stopped.
        foreach(TestDropRoot target in FindObjectsOfType(typeof(TestDropRoot)))
        {
            bool cancel = false;

            // The card's own slot is skipped, so its marker is never touched here.
            if(dropRoot == target)
            {
                continue;
            }
            
            if(target.isEnable() == false)
            {
                continue;
            } 
            
            if(moveFlag == false && hitTest( target.drop().gameObject, currentScreen ))            
            {
                _select.drop = target.drop();
                _select.root = target;

                bool ok = true;
                
                TestDrag child = null;
                
                // GetComponentsInChildren includes the slot itself. The first TestDrag found
                // stands for the slot's card; if it clashes with this card's current slot, the
                // slot stays selected but its marker is not played.
                foreach(Transform Item in target.GetComponentsInChildren<Transform>())
                {
                    child = Item.gameObject.GetComponent<TestDrag>();
                    
                    if(child)
                    {
                        if(isDropNGCheck2(this.dropRoot._dropAttrNG, child.dropAttrNG))
                        {
                            ok = false;
                        }
                        break;
                    }
                }
                
                if(ok)
                {
                    target.drop().play();
                }
                
                moveFlag = true;                                          
            }
            else
            {
                cancel = true;
            
            }
            
            // Also stops the marker of any slot sharing a DropAttrNG bit with this card, including
            // the one just selected.
            if(isDropNGCheck2(target._dropAttrNG, dropAttrNG))
            {
                cancel = true;
            }
            
            if(cancel)
            {
                target.drop().stop();
            }

        }
#endregion        
    }


    /// <summary>
    /// Casts a ray from the camera through a screen point against obj's collider only, up to 10
    /// units, so colliders in between do not block it. ScreenPointToRay ignores the z of vec.
    /// </summary>
    bool hitTest(GameObject obj, Vector3 vec)
    {
        RaycastHit hitInfo;
        if(obj.collider.Raycast(_camera.ScreenPointToRay(vec), out hitInfo, 10f)) 
        {
            {
                return true;
            }
        }
    
        return false;
    }
    
    void tween()
    {
    }
    
    /// <summary>
    /// Runs when a settle tween ends or straight after a tap. Without a texture it skips both the
    /// depth reset and the callback.
    /// </summary>
    void tweenMoved()
    {
        if(_texture)
        {
            _texture.depth = _origin.depth;
            if(_dragEnd.delegateObj != null)
            {
                if(_dragEnd.methodName.Length != 0)
                {
                    _dragEnd.delegateObj.SendMessage(_dragEnd.methodName, this.gameObject, SendMessageOptions.DontRequireReceiver );        
                }
            }
        }
        
    }
    
    /// <summary>
    /// Returns the card to the parent and slot recorded by setDropRoot and to the position recorded
    /// in awake, then marks that slot occupied. _pos is left unchanged.
    /// </summary>
    public void resetPos2()
    {
        transform.parent = _origin.parent;                         
        transform.localPosition = _origin.srcPos;        
        
        dropRoot = _origin.dropRoot;
        dropRoot.setCard(true);
    }
    
    /// <summary>
    /// Places the card in a slot without animation, freeing the old slot first. If the new slot has
    /// no marker, the card is only reparented, and dropRoot and _pos stay as they were.
    /// </summary>
    public void setDropRootPos(TestDropRoot dropRoot)
    {        
        this.dropRoot.setCard(false);
        
        transform.parent = dropRoot.transform;        

        if(dropRoot.drop() == null)
        {
            return;
        }

        transform.localPosition = RaldanoUtility.v3(dropRoot.drop().transform.localPosition, 0f, 0f, colliderZ);
        
        this.dropRoot = dropRoot;
        this.dropRoot.setCard(true);
        
        _pos = transform.localPosition;
        
        textureUpdate();
    }
        
    public void setMessage(GameObject delegateObj, string methodName)
    {
        _delegateObj = delegateObj;
        _methodName = methodName;
    }
    
    /// <summary>
    /// methodName fires on settle or on a tap of an immovable card; methodName2 fires on press.
    /// </summary>
    public void setMessageDragEnd(GameObject delegateObj, string methodName, string methodName2)
    {
        _dragEnd.delegateObj = delegateObj;
        _dragEnd.methodName  = methodName;
        _dragEnd.methodName2 = methodName2;
    }
    
    /// <summary>
    /// Sets the current slot and records it, with the parent, for resetPos2. It does not mark the
    /// slot occupied.
    /// </summary>
    public void setDropRoot(TestDropRoot dropRoot, Transform parent)
    {
        this.dropRoot        = dropRoot;
                
        _origin.dropRoot = dropRoot;
        _origin.parent = parent;
    }
    
    /// <summary>
    /// Starting state captured in awake and setDropRoot.
    /// </summary>
    struct Origin
    {
        public Vector3 srcPos;
        public int depth;
        public TestDropRoot dropRoot;
        public Transform parent;
    }
    
    /// <summary>
    /// Slot and marker chosen during the latest drag, cleared on release.
    /// </summary>
    struct Select
    {
        public TestDropRoot root;
        public TestDrop drop;
    }
    
    public void textureUpdate()
    {
        if(_texture)
        {
        }
    }
    
    //テクスチャのアルファ値設定
    static Dictionary<string, int> tv = new Dictionary<string, int>();
    /// <summary>
    /// Defaults to 0.2 when no value is given. Without a texture the call does nothing.
    /// </summary>
    public void setTextureAlpha(float a = 0.2f)
    {
        if(_texture)
        {     
            _texture.alpha = a;
        }
    }
    
    public UITexture getTexture()
    {
        return _texture;
    }

    bool isCancel()
    {   
        if(touch == false)
        {
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// For an immovable card, a release over its own collider counts as a tap and sends methodName.
    /// It always returns true, so no drop handling follows.
    /// </summary>
    bool isCancelUp()
    {
        if(dontmove == true)
        {
        
            // Assigning to Vector2 drops z, which does not matter because ScreenPointToRay ignores
            // it.
            Vector2 currentScreen = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);
        
            if(hitTest(this.gameObject, currentScreen))
            {
                if(null != _dragEnd.delegateObj)
                {
                    if(_dragEnd.methodName.Length != 0)
                    {
                        _dragEnd.delegateObj.SendMessage(_dragEnd.methodName, this.gameObject, SendMessageOptions.DontRequireReceiver );        
                    }
                }            
            }
        
            return true;
        }
        
        return false;
    }
    
    bool isCancelDown()
    {
        if(dontmove == true)
        {
            return true;
        }
        
        return false;
    }
    
    bool isCancel2()
    {
        if(dontmove == true)
        {
            return true;
        }
        
        return false;
    }
    
    /// <summary>
    /// True until the pointer moves after a press; every press resets it.
    /// </summary>
    public bool isDargCancel()
    {
        if(_dragStart == false)
        {
            return true;
        }
        
        return false;
    }
    
    /// <summary>
    /// True when both masks share Sinka, LevelMax or Team. Example: 5 and 4 share Team, so true; 1
    /// and 2 share nothing, so false.
    /// </summary>
    public bool isDropNGCheck2(int dropAttrNG1, int dropAttrNG2)
    {
        if((dropAttrNG1 & TestDropRoot.DropAttrNG.Sinka) != 0 && (dropAttrNG2 & TestDropRoot.DropAttrNG.Sinka) != 0)
        {
            return true;
        }
        
        if((dropAttrNG1 & TestDropRoot.DropAttrNG.LevelMax) != 0 && (dropAttrNG2 & TestDropRoot.DropAttrNG.LevelMax) != 0)
        {
            return true;
        }                

        if((dropAttrNG1 & TestDropRoot.DropAttrNG.Team) != 0 && (dropAttrNG2 & TestDropRoot.DropAttrNG.Team) != 0)
        {
            return true;
        }                
        
        return false;        
    }
    
    /// <summary>
    /// True when any of the three flags is set. Example: 2 gives true, while 0 or 8 gives false.
    /// </summary>
    public bool isDropNGCheck(int dropAttrNG)
    {
        if((dropAttrNG & TestDropRoot.DropAttrNG.Sinka) != 0)
        {
            return true;
        }
        
        if((dropAttrNG & TestDropRoot.DropAttrNG.LevelMax) != 0)
        {
            return true;
        }                

        if((dropAttrNG & TestDropRoot.DropAttrNG.Team) != 0)
        {
            return true;
        }                
        
        return false;        
    }

}


/// <summary>
/// Slot highlight marker: a scale pulse plus an optional sprite, shown by play and hidden by stop.
/// </summary>
public class TestDrop : MonoBehaviour
{
    TweenScale _tween = null;
    
    private UISprite _sprite;
    
    void Awake()
    {
        awake();
    }
    
    public void awake()
    {
        _tween = RaldanoUtility.addComponentOnce<TweenScale>(this.gameObject);
        
        Vector3 baseScale = this.gameObject.transform.localScale;
                        
        _tween.from = baseScale;
        // Example: a base scale of (1, 1, 1) pulses to (1.3, 1.3, 1) and back, 0.2 seconds each
        // way.
        _tween.to = new Vector3(baseScale.x * 1.3f, baseScale.y * 1.3f, baseScale.z);
        _tween.delay = 0f;
        _tween.duration = 0.2f;
        _tween.style = UITweener.Style.PingPong;
        
        
        // The sprite stays hidden until play is called.
        _sprite = (this.GetComponent<UISprite>());
        if(_sprite != null)
        {
            _sprite.enabled = false;
        }
        
        stop();
    }
    
    void Start()
    {
        
    }
    
    void Update()
    {
    }

    public void play()
    {
        _tween.enabled = true;
        if(_sprite != null)
        {
            _sprite.enabled = true;
            _sprite.UpdateUVs(true);
        }
    }
    
    public void stop()
    {
        _tween.enabled = false;
        // Resets to the base scale, so a marker stopped mid-pulse returns to its normal size.
        transform.localScale = _tween.from;
        
        if(_sprite != null)
        {
            _sprite.enabled = false;
        }
    }
    
    public bool isPlay()
    {
        return _tween.enabled;
    }
    
    /// <summary>
    /// Refreshes the sprite UVs by enabling it briefly, then restores its enabled state.
    /// </summary>
    public void F5()
    {
        if(_sprite != null)
        {
            bool f = _sprite.enabled;   
            _sprite.enabled = true;
            _sprite.UpdateUVs(true);
            _sprite.enabled = f;
        }
    }
}
public class TestDropRoot : MonoBehaviour
{
    /// <summary>
    /// Bit flags that may be combined; for example, Sinka | Team is 5.
    /// </summary>
    public class DropAttrNG
    {
        public const int None      = 0;
        public const int Sinka     = 1 << 0;
        public const int LevelMax  = 1 << 1;
        public const int Team      = 1 << 2;
    }        
    
    public TestDrop _drop = null;
    /// <summary>
    /// Occupancy flag, set by TestDrag. It decides between a swap and a plain move.
    /// </summary>
    public bool _card = false;
    
    public int _dropAttrNG = 0;
    /// <summary>
    /// When false, the slot is skipped as a target during drag and release.
    /// </summary>
    public bool _enable = true;
    
    /// <summary>
    /// Takes the first TestDrop in the hierarchy, checking the root object first. _drop stays null
    /// if there is none.
    /// </summary>
    public void awake()
    {
        foreach(Transform Item in this.gameObject.GetComponentsInChildren<Transform>())
        {            
            _drop = Item.gameObject.GetComponent<TestDrop>();
            if(null != _drop)
            {
                break;
            }
        }        
    }
    
    /// <summary>
    /// Searches again whenever _drop is still null.
    /// </summary>
    public TestDrop drop()
    {
        if(null == _drop)
        {
            awake();
        }
        
        return _drop;
    }
    
    public void setCard(bool flag)
    {
        _card = flag;
    }
    
    public bool isCard()
    {
        return _card;
    }
    
    public void setEnable(bool flag)
    {
        _enable = flag;
    }
    
    public bool isEnable()
    {
        return _enable;
    }
}
