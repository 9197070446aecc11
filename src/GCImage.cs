/*
 * Draws one texture through Unity's immediate-mode GUI. Its position and size are given either in
 * a 768 by 1024 reference layout that is scaled to the current screen, or directly in screen
 * pixels. One of the Init overloads sets the texture and the draw rectangle first. Setters then
 * change position, size, rotation, tint, visibility and an optional clip rectangle, all kept in
 * fields. DrawGUI, called from an OnGUI pass, reads that state on the repaint event, applies
 * rotation and colour to the global GUI state, draws the whole texture or the clipped part through
 * ClipImage, and then restores the matrix and colour.
 */
using UnityEngine;
using System;

public class GCImage: ScriptableObject
{

  /// <summary>
  /// When false, SetPosition leaves the position unchanged, but SetDrawRect and the Init overloads
  /// still move the image.
  /// </summary>
  public bool _isMovable = true;

  public Texture2D _actualTexture;
	public Texture2D _prevTexture;
	
	/// <summary>
	/// Rectangle in screen pixels, with y growing downward, used both for drawing and for hit
	/// testing; every setter converts into it, so it never holds reference-layout units.
	/// </summary>
	public Rect _drawArea;
	
	/// <summary>
	/// Reference layout size: a reference value v maps to Screen.width * v / 768 horizontally and
	/// Screen.height * v / 1024 vertically.
	/// </summary>
	private float ORIGINAL_WIDTH = 768f;
	private float ORIGINAL_HEIGHT = 1024f;
	
	private bool _isVisible = true;
	
	/// <summary>
	/// Tint that is applied only while _isColored is true.
	/// </summary>
	private Color _color;
	
	/// <summary>
	/// Rotation in degrees, applied around _rotationPoint, which is held in screen pixels.
	/// </summary>
	private float _angle;
	private Vector2 _rotationPoint;
	
	private bool _isColored;
	
	public int id;
	
	/// <summary>
	/// Clip rectangle in screen pixels; while its width or height is zero or less, which is the
	/// default, no clipping is done.
	/// </summary>
	private Rect _clipAreaRect;
	
    public Rect _storeRect;

    /// <summary>
    /// When true, DrawGUI recomputes the pivot as the centre of _drawArea on each repaint, so the
    /// pivot follows later moves and resizes.
    /// </summary>
    private bool _rotateAroundCenter;
    

    /// <summary>
    /// Loads the texture from a Resources path, places it at the screen's top-left corner and sizes
    /// it from the texture's own pixel size.
    /// </summary>
    public void Init(string path, bool isAccordingToAspectRatio = false)
    {
      _actualTexture = (Texture2D)Resources.Load(path);
      _angle = 0;
     _drawArea.x = 0;
      _drawArea.y = 0;
      
      if(isAccordingToAspectRatio)
      {
        // Aspect mode uses one factor for both axes, so the texture keeps its proportions.
        float percentage = CalculateCommonMultiplier();
        
        this._drawArea.width = _actualTexture.width * percentage;
        this._drawArea.height = _actualTexture.height * percentage;
        
      }
      else
      {
        // Stretches each axis on its own: on a 1536 by 2048 screen, a 384 by 512 texture gets 1536
        // * 384 / 768 = 768 by 2048 * 512 / 1024 = 1024 pixels.
        _drawArea.width = Screen.width * ((float)_actualTexture.width / ORIGINAL_WIDTH);
        _drawArea.height= Screen.height * ((float)_actualTexture.height / ORIGINAL_HEIGHT);
      }
      
      if(!_actualTexture)
        Debug.Log("Failed to load texture");
    }
    
    /// <summary>
    /// Same as the path overload, but takes a texture that is already loaded.
    /// </summary>
    public void Init(Texture2D texture, bool isAccordingToAspectRatio = false)
    {
      _actualTexture = texture;
      _angle = 0;
     _drawArea.x = 0;
      _drawArea.y = 0;
      
      if(isAccordingToAspectRatio)
      {
        float percentage = CalculateCommonMultiplier();
        
        this._drawArea.width = _actualTexture.width * percentage;
        this._drawArea.height = _actualTexture.height * percentage;
        
      }
      else
      {
        _drawArea.width = Screen.width * ((float)_actualTexture.width / ORIGINAL_WIDTH);
        _drawArea.height= Screen.height * ((float)_actualTexture.height / ORIGINAL_HEIGHT);
      }
      
      if(!_actualTexture)
        Debug.Log("Failed to load texture");
    }
    
    /// <summary>
    /// Places and sizes the image from a rectangle in reference units, ignoring the texture's pixel
    /// size, and then loads the texture from a Resources path.
    /// </summary>
    public void Init(Rect rectangle, string path, bool isAccordingToAspectRatio = false)
    {
      // The position is always scaled per axis, even when aspect mode is chosen for the size.
      _drawArea.x = Screen.width * (rectangle.x / ORIGINAL_WIDTH);
      _drawArea.y =  Screen.height * (rectangle.y / ORIGINAL_HEIGHT);
      
      if(isAccordingToAspectRatio)
      {
        float percentage = CalculateCommonMultiplier();
        
        this._drawArea.width = rectangle.width * percentage;
        this._drawArea.height = rectangle.height * percentage;
      }
      else
      {
        _drawArea.width = Screen.width * (rectangle.width / ORIGINAL_WIDTH);
        _drawArea.height= Screen.height * (rectangle.height / ORIGINAL_HEIGHT);
      }
      _actualTexture = (Texture2D)Resources.Load(path);
      _angle = 0;
      
      if(!_actualTexture)
        Debug.Log("Failed to load texture");
     
    }
    
    /// <summary>
    /// Positions the image at a reference-layout point and sizes it from the texture's pixel
    /// dimensions, as the path-only overload does.
    /// </summary>
    public void Init(float x, float y, string path, bool isAccordingToAspectRatio = false)
    {
      _actualTexture = (Texture2D)Resources.Load(path);
      _drawArea.x = Screen.width * (x / ORIGINAL_WIDTH);
      _drawArea.y =  Screen.height * (y / ORIGINAL_HEIGHT);
      
      if(isAccordingToAspectRatio)
      {
        float percentage = CalculateCommonMultiplier();
    
        this._drawArea.width = _actualTexture.width * percentage;
        this._drawArea.height = _actualTexture.height * percentage;
      }
      else
      {
        _drawArea.width = Screen.width * ((float)_actualTexture.width / ORIGINAL_WIDTH);
        _drawArea.height = Screen.height * ((float)_actualTexture.height / ORIGINAL_HEIGHT);
      }
      _angle = 0;
      if(_actualTexture == null)
        Debug.Log("Failed to load texture");
    }
    
    /// <summary>
    /// Like the rectangle-and-path overload, but with a texture that is already loaded.
    /// </summary>
    public void Init (Texture2D texture, Rect rectangle, bool isAccordingToAspectRatio = false)
    {
      _drawArea.x = Screen.width * (rectangle.x / ORIGINAL_WIDTH);
      _drawArea.y =  Screen.height * (rectangle.y / ORIGINAL_HEIGHT);
      
      if(isAccordingToAspectRatio)
      {
        float percentage = CalculateCommonMultiplier();
        
        this._drawArea.width = rectangle.width * percentage;
        this._drawArea.height = rectangle.height * percentage;
      }
      else
      {
        _drawArea.width = Screen.width * (rectangle.width / ORIGINAL_WIDTH);
        _drawArea.height= Screen.height * (rectangle.height / ORIGINAL_HEIGHT);
      }
      
      _actualTexture = texture;
      _angle = 0;
        
      if(_actualTexture == null)
        Debug.Log("Failed to load texture:");
    }
    
    /// <summary>
    /// Same as the previous overload; name is used only in the log message when the texture is
    /// null.
    /// </summary>
    public void Init (Texture2D texture, Rect rectangle, string name, bool isAccordingToAspectRatio = false)
    {
      _drawArea.x = Screen.width * (rectangle.x / ORIGINAL_WIDTH);
      _drawArea.y =  Screen.height * (rectangle.y / ORIGINAL_HEIGHT);
      
      if(isAccordingToAspectRatio)
      {
        float percentage = CalculateCommonMultiplier();
        
        this._drawArea.width = rectangle.width * percentage;
        this._drawArea.height = rectangle.height * percentage;
      }
      else
      {
        _drawArea.width = Screen.width * (rectangle.width / ORIGINAL_WIDTH);
        _drawArea.height= Screen.height * (rectangle.height / ORIGINAL_HEIGHT);
      }

      _actualTexture = texture;
      _angle = 0;
        
      if(_actualTexture == null)
        Debug.Log("Failed to load texture:" + name);
    }
    
    
    /// <summary>
    /// Must be called from OnGUI; it draws only on the repaint event and while visible, so layout
    /// and input events pass through without drawing.
    /// </summary>
    public void DrawGUI()
    {
      if(Event.current.type == EventType.Repaint && _isVisible == true)
      {
        // Saved so that the rotation applied below affects only this image.
        Matrix4x4 prevMatrix = GUI.matrix;
        
        //if there is rotation
        if(_rotateAroundCenter || _angle != 0)
        {
          
          if(_rotateAroundCenter)
          {
            _rotationPoint.x = _drawArea.x + _drawArea.width/2;
            _rotationPoint.y = _drawArea.y + _drawArea.height/2;
          }
            // RotateAroundPivot changes GUI.matrix, so every draw after it is rotated until the
            // matrix is restored below.
            GUIUtility.RotateAroundPivot(_angle, _rotationPoint);
            
        }
        
        //check if this image need color
        if(_isColored == true)
        {
          // GUI.color tints everything drawn until it is reset below.
          GUI.color = _color;
        }

        if(_clipAreaRect.width > 0 && _clipAreaRect.height > 0)
          ClipImage(_clipAreaRect);
        else
          GUI.DrawTexture(_drawArea, _actualTexture);
        // Records the texture that was last drawn.
        _prevTexture = _actualTexture;
        
        // Resets the global colour to white and restores the matrix, so later GUI calls are
        // neither tinted nor rotated; a tint set elsewhere before this call is not kept.
        GUI.color = Color.white;
        GUI.matrix = prevMatrix;

      }
    }
    
    /// <summary>
    /// Sets a fixed pivot, in reference units unless isAccordingScreenCoords is true, and turns off
    /// centre rotation. An angle of exactly 360 is stored as 0, which lets DrawGUI skip rotation;
    /// other values, such as 720 or negative angles, are stored as given.
    /// </summary>
    public void SetRotate(Vector2 position, float angle, bool isAccordingScreenCoords = false)
    {
      //if it is not according screen cordianates, use the orginal texture size
      //and calculate its new value.
      if(!isAccordingScreenCoords)
      {
          position.x = Screen.width * (position.x / ORIGINAL_WIDTH);
          position.y = Screen.height * (position.y / ORIGINAL_HEIGHT);
      }
      
      if(angle == 360)
        angle = 0;
      this._angle = angle;
      _rotationPoint = position;
      _rotateAroundCenter = false;
      
    }
	
		/// <summary>
		/// Rotates around the centre of the draw rectangle; the pivot itself is worked out in
		/// DrawGUI.
		/// </summary>
		public void SetRotationAngle (float angle)
		{
			_rotateAroundCenter = true;
			if (angle == 360)
				angle = 0;
			this._angle = angle;
		}
    
    /// <summary>
    /// Hit test against the unrotated screen rectangle with y measured from the top, so any
    /// rotation is not taken into account.
    /// </summary>
    public bool Contains(float mouseX, float mouseY)  //Y comes from top
    {
      if(_drawArea.Contains(new Vector2(mouseX, mouseY)))
        return true;
      else return false;
    }
    
    /// <summary>
    /// Stores a clip rectangle in screen pixels, converting it from reference units per axis unless
    /// isAccordingScreenCoords is true. Passing a rectangle with zero width or height turns
    /// clipping off again.
    /// </summary>
    public void SetClipArea(Rect clipArea, bool isAccordingScreenCoords = false)
    {
      if(!isAccordingScreenCoords)
      {
        _clipAreaRect.x = Screen.width * (clipArea.x / ORIGINAL_WIDTH);
        _clipAreaRect.y = Screen.height * (clipArea.y / ORIGINAL_HEIGHT); 
        _clipAreaRect.width = Screen.width * (clipArea.width / ORIGINAL_WIDTH);
        _clipAreaRect.height = Screen.height * (clipArea.height / ORIGINAL_HEIGHT);
      }
      else
      {
        _clipAreaRect = clipArea;
      }
    }
        
    //////////////clips the image according to passed clip area.
    private void ClipImage(Rect clipAreaRect)
    {
      
      //check if this image lies within clip area.
      if((_drawArea.x + _drawArea.width > clipAreaRect.x) &&
         (_drawArea.y + _drawArea.height > clipAreaRect.y) &&
         (_drawArea.x < clipAreaRect.x + clipAreaRect.width) &&
         (_drawArea.y < clipAreaRect.y + clipAreaRect.height)) 
      {
        // The visible part is the overlap of the draw and clip rectangles, found by clamping each
        // edge. Nothing is drawn when the two rectangles do not overlap.
        float leftPos = _drawArea.x;
        float topPos = _drawArea.y;
        float rightPos = _drawArea.x + _drawArea.width;
        float bottomPos = _drawArea.y + _drawArea.height;
        
        /// adjust the drawareas
        if(leftPos < clipAreaRect.x)
          leftPos = clipAreaRect.x;
        
        if(topPos < clipAreaRect.y)
          topPos = clipAreaRect.y;
      
        if(rightPos > clipAreaRect.x + clipAreaRect.width)
          rightPos = clipAreaRect.x + clipAreaRect.width;
        
        if(bottomPos > clipAreaRect.y + clipAreaRect.height)
          bottomPos = clipAreaRect.y + clipAreaRect.height;
        
        /// calculate the percentage of the image to draw
        float widthPercentage = (rightPos - leftPos) / _drawArea.width; /// percentage of this.width
        float heightPercentage = (bottomPos - topPos) / _drawArea.height; /// percentage of this.height
        
          float newWidthPercentage = 0;
          float newHeightPercentage = 0;
        
        // Horizontal texture offset: with the numbers above it is (150 - 100) / 200 = 0.25, so
        // texture u runs from 0.25 to 1.
        if(_drawArea.x < clipAreaRect.x)
          newWidthPercentage = (clipAreaRect.x - _drawArea.x) / _drawArea.width;
          
        
        // Texture coordinates start at the bottom, so when the bottom edge is cut the visible top
        // part begins at v = 1 - heightPercentage; when only the top is cut, v starts at 0.
        if(_drawArea.y + _drawArea.height > clipAreaRect.y + clipAreaRect.height)
          newHeightPercentage = 1 - heightPercentage;  /// 100% - heightpercentage

        
        GUI.DrawTextureWithTexCoords(new Rect(leftPos, topPos, rightPos-leftPos, bottomPos-topPos),
                                _actualTexture,
                                new Rect(newWidthPercentage, newHeightPercentage, widthPercentage, heightPercentage));
      }
      
    }

    public Texture2D GetTexture()
    {
      return _actualTexture;
    }
    
    /// <summary>
    /// Starts from the current GUI.color, so the RGB kept is whatever colour is active at call
    /// time; only alpha is replaced.
    /// </summary>
    public void SetAlpha(float alphaValue)
    {
      _color = GUI.color;
      _color.a = alphaValue;
      _isColored = true;
    }
    
    public float GetAngle()
    {
      return _angle;
    }
    
    public void SetVisible(bool isVisible)
    {
      _isVisible = isVisible;
    }
    
    public bool IsVisible()
    {
      return _isVisible;
    }
    
    /// <summary>
    /// Starts from GUI.color and then overwrites all four channels from the arguments.
    /// </summary>
    public void SetColor(float r, float g, float b, float a)
    {
      _color = GUI.color;
      _color.r = r;
      _color.g = g;
      _color.b = b;
      _color.a = a;
      _isColored = true;
    }
    
    public void SetColor(Color colour)
    {
      _color = GUI.color;
      _color.r = colour.r;
      _color.g = colour.g;
      _color.b = colour.b;
      _color.a = colour.a;
      _isColored = true;
    }
    
    /// <summary>
    /// Keeps the stored colour, so later draws stay untinted until SetColor or SetAlpha sets
    /// _isColored again.
    /// </summary>
    public void RemoveColor()
    {
      _isColored = false;
    }
    
    /// <summary>
    /// Changes only the width and height; the top-left corner stays in place.
    /// </summary>
    public void SetSize(float width, float height, bool isAccordingScreenCoords = false)
    {
      if(!isAccordingScreenCoords)
      {
        _drawArea.width = Screen.width * (width / ORIGINAL_WIDTH);
        _drawArea.height = Screen.height * (height / ORIGINAL_HEIGHT);
      }
      else
      {
        _drawArea.width = width;
        _drawArea.height = height;
      }
    }
    
    public void SetPosition(float x, float y, bool isAccordingScreenCoords = false)
    {
      // The nested if has no braces, so when _isMovable is false neither branch runs.
      if (_isMovable)
      if(!isAccordingScreenCoords)
      {
        _drawArea.x = Screen.width * (x / ORIGINAL_WIDTH);
        _drawArea.y = Screen.height * (y / ORIGINAL_HEIGHT);
      }
      else
      {
        _drawArea.x = x;
        _drawArea.y = y;
      }
    }
    
    /// <summary>
    /// Replaces position and size together and, unlike SetPosition, ignores _isMovable.
    /// </summary>
    public void SetDrawRect(Rect drawArea, bool isAccordingScreenCoords = false)
    {
      if(!isAccordingScreenCoords)
      {
        _drawArea.x = Screen.width * (drawArea.x / ORIGINAL_WIDTH);
        _drawArea.y = Screen.height * (drawArea.y / ORIGINAL_HEIGHT);
        _drawArea.width = Screen.width * (drawArea.width / ORIGINAL_WIDTH);
        _drawArea.height = Screen.height * (drawArea.height / ORIGINAL_HEIGHT);

      }
      else
      {
        _drawArea = drawArea;
      }
    }
    
    public Rect GetDrawRect()
    {
      return _drawArea;
    }

    
    public Vector2 GetPos()
    {
      return new Vector2(_drawArea.x, _drawArea.y);
    }
    
    
    /// <summary>
    /// Calculates the common multiplier by taking current screen parrameters as metric
    /// </summary>
    private float CalculateCommonMultiplier()
    {
    int width = Screen.width;
    int height = Screen.height;
    
    //first calculate the target resolution aspect ratio
    float targetRatio = (float)ORIGINAL_WIDTH/(float)ORIGINAL_HEIGHT;
    
    //then calculate the present aspect ratio
    float currentRatio = (float)width/(float)height;
    
    // Fits the 768 by 1024 layout inside the screen using the tighter axis. On a 1080 by 1920
    // screen the ratio 0.5625 is below 0.75, so the multiplier is 1080 / 768 = 1.40625. On a 1920
    // by 1080 screen the ratio is about 1.78, so the multiplier is 1080 / 1024 = 1.0546875.
    float multiplier =1;
    if(currentRatio > targetRatio)
      {
        //then screen height is the desired one
        multiplier = height/ORIGINAL_HEIGHT;
      return multiplier;
      }
    else if (currentRatio < targetRatio)
      {
        //then screen width is the desired one
        multiplier = width/ORIGINAL_WIDTH;
      return multiplier;
      }
    else
      {
        //then it is 0.75 perfectly, use both
        multiplier = width/ORIGINAL_WIDTH;
      return multiplier;
      }
    }

}
