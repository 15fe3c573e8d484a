/*
 * Implements a finger-painting app on the board. Start creates a white texture the size of the
 * drawing surface and shows it through its RawImage. Each Update converts the mouse position into
 * texture pixel coordinates, dividing by the root NewCanvas scale. Press, hold and release then
 * paint brush or eraser segments, add bezier points, or draw lines through the Drawing utility.
 * Awake wires the four colour brush buttons and the eraser, and Redraw runs Awake again. A zero
 * _dragStart means no drag is in progress, and preDrag carries the previous frame's end point so
 * that consecutive segments join.
 */
using Assets.Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;
using Debug = UnityEngine.Debug;

public class BlackBoardAppView : Assets.Scripts.UI.Mid.Tablet.BoardAppView {


    private Assets.Scripts.Managers.BoardApps.DrawingApp _viewModel;

    private Transform _lineOptions;
    private Transform _brushOptions;
    private Transform _eraserOptions;
    /// <summary>
    /// The order is blue, red, black, green. Each colour listener in Awake uses the same index to
    /// choose which image to highlight.
    /// </summary>
    private Image[] brushToolsImg;

    public Texture2D SourceBaseTex;
    private Vector3 _drawingTopLeft;
    private RectTransform _drawingSurface;
    private Texture2D _baseTex;
    private Vector3 _scale;

    enum ToolType
    {
        None,
        Line,
        Brush,
        Eraser,
        Vector
    }

    /// <summary>
    /// The colour of the current brush. _strokeColor is only used as the stroke colour for outlined
    /// lines.
    /// </summary>
    private Color _color = Color.red;
    private readonly Color _strokeColor = Color.red;

    private readonly LineTool _lineTool = new LineTool();
    private readonly BrushTool _brush = new BrushTool();
    private readonly EraserTool _eraser = new EraserTool();
    private readonly Stroke _stroke = new Stroke();

    public class LineTool {
        public float width = 1;
    }

    public class EraserTool {
        public float width = 1;
        public float hardness = 1;
    }

    public class BrushTool {
        public float hardness;
        public float width = 1;
        public float spacing = 10;
    }

    public class Stroke {
        public bool enabled;
        public float width = 1;
    }

    /// <summary>
    /// Tool starts as None and is set to Brush in Start.
    /// </summary>
    private ToolType Tool {
        get;
        set;
    }
    private Vector2 _dragStart;
    private Vector2 _dragEnd;
    /// <summary>
    /// Drawing.NumSamples is a static setting, so it is set again before every paint or line call.
    /// </summary>
    const Drawing.Samples AntiAlias = Drawing.Samples.Samples4;
    private Vector2 preDrag;
    private Texture2D _colorCircle;
    /// <summary>
    /// Coordinates are divided by _zoom before rounding. With 1, this step only rounds to whole
    /// pixels.
    /// </summary>
    const int _zoom = 1;//1,2,4,8

    public override void Draw(Assets.Scripts.Managers.TabletApps.GadgetApplication peek)
    {
        // The as cast leaves _viewModel null when peek is not a DrawingApp.
        _viewModel=peek as Assets.Scripts.Managers.BoardApps.DrawingApp;
        
        base.Draw(peek);
    }

    public override void Redraw() {
        // Awake runs again, which finds the surface again and adds the tool listeners once more.
        Awake();
    }

    private void GoBack(object sender, System.EventArgs e) {
        print("board close");
        _viewModel.ForceQuit();
    }

    private void Awake() {

        _drawingSurface = transform.Find("BBDrawingAppSurface").GetComponent<RectTransform>();
        _drawingTopLeft = _drawingSurface.position;
        brushToolsImg = new Image[] {
            transform.Find("BBDrawingAppLeftMenu/DrawingAppToolMenu/DrawingAppBlueBrushTool").GetComponent<Image>(),
            transform.Find("BBDrawingAppLeftMenu/DrawingAppToolMenu/DrawingAppRedBrushTool").GetComponent<Image>(),
            transform.Find("BBDrawingAppLeftMenu/DrawingAppToolMenu/DrawingAppBlackBrushTool").GetComponent<Image>(),
            transform.Find("BBDrawingAppLeftMenu/DrawingAppToolMenu/DrawingAppGreenBrushTool").GetComponent<Image>()
        };
        // This picks the blue brush and shows it as selected by setting its image alpha to 1 and
        // the other three to 0. The next three listeners do the same for their own index.
        brushToolsImg[0].GetComponent<Button>().onClick.AddListener(delegate {
                Tool = ToolType.Brush;
                _color = Color.blue;
                for (int i = 0; i < brushToolsImg.Length; i++)
                {
                    Color tempColor = brushToolsImg[i].color;
                    if (i == 0){
                        tempColor.a = 1;
                    }else{
                        tempColor.a = 0;
                    }
                    brushToolsImg[i].color = tempColor;
                }
            }
        );
        brushToolsImg[1].GetComponent<Button>().onClick.AddListener(delegate {
                Tool = ToolType.Brush;
                _color = Color.red;
                
                for(int i = 0; i < brushToolsImg.Length; i++){
                    Color tempColor = brushToolsImg[i].color;
                    if(i == 1){
                        tempColor.a = 1;
                    }else{
                        tempColor.a = 0;
                    }
                    brushToolsImg[i].color = tempColor;
                }
            }
        );
        brushToolsImg[2].GetComponent<Button>().onClick.AddListener(delegate {
                Tool = ToolType.Brush;
                _color = Color.black;
                
                for(int i = 0; i < brushToolsImg.Length; i++){
                    Color tempColor = brushToolsImg[i].color;
                    if(i == 2){
                        tempColor.a = 1;
                    }else{
                        tempColor.a = 0;
                    }
                    brushToolsImg[i].color = tempColor;
                }
            }
        );
        brushToolsImg[3].GetComponent<Button>().onClick.AddListener(delegate {
                Tool = ToolType.Brush;
                _color = Color.green;
                
                for(int i = 0; i < brushToolsImg.Length; i++){
                    Color tempColor = brushToolsImg[i].color;
                    if(i == 3){
                        tempColor.a = 1;
                    }else{
                        tempColor.a = 0;
                    }
                    brushToolsImg[i].color = tempColor;
                }
            }
        );
        // The eraser hides all four colour highlights but keeps _color, so choosing a brush again
        // must set a colour.
        transform.Find("BBDrawingAppLeftMenu/DrawingAppToolMenu/DrawingAppEraserTool").GetComponent<Button>().onClick.AddListener(delegate {
                Tool = ToolType.Eraser;

                for(int i = 0; i < brushToolsImg.Length; i++){
                    Color tempColor = brushToolsImg[i].color;
                    tempColor.a = 0;
                    brushToolsImg[i].color = tempColor;
                }
            }
        );
        // The eraser is 20 pixels wide and keeps its default hardness of 1.
        _eraser.width = 20;
    }
    void Start() {
        // The rect size is truncated to whole pixels, for example 800.7 becomes 800. Every pixel
        // is then set to white, and Apply uploads the result.
        _baseTex = new Texture2D((int)_drawingSurface.rect.width, (int)_drawingSurface.rect.height);
        for (int x = 0; x < _baseTex.width; x++) {
            for (int y = 0; y < _baseTex.height; y++) {
                _baseTex.SetPixel(x, y, UnityEngine.Color.white);
            }
        }
        _baseTex.Apply();
        _drawingSurface.GetComponent<RawImage>().texture = _baseTex;
        _bezierPoints = new System.Collections.Generic.List<Drawing.BezierPoint>();
        // Brush defaults: width 5 and hardness 25. The colour stays red from its field
        // initializer.
        Tool = ToolType.Brush;
        _brush.hardness = 25;
        _brush.width = 5;
    }

    private System.Collections.Generic.List<Drawing.BezierPoint> _bezierPoints;

    void Update() {

		// The root canvas scale converts screen pixels into canvas units for both the surface rect
		// and the cursor.
		_scale =((RectTransform)transform.root.Find("NewCanvas")).localScale;
		// get the lower left corner in mouse position coordinates:
		_drawingTopLeft = _drawingSurface.position;
        // The y of the rect is flipped so it counts from the top of the screen. Only its position
        // is divided by the scale; its size stays in texture pixels.
        Rect rectin = new Rect(_drawingTopLeft.x, Screen.height-_drawingTopLeft.y, _baseTex.width, _baseTex.height);
		rectin.x = rectin.x*(1/_scale.x);
		rectin.y = rectin.y*(1/_scale.y);

        // get mouse position in the same coordinates
        Vector2 cursorPos = Input.mousePosition;
		// The mouse y is flipped to the same top-down axis as rectin.
		cursorPos.y = (Screen.height - cursorPos.y);
		cursorPos.x = cursorPos.x*(1/_scale.x);
		cursorPos.y = cursorPos.y*(1/_scale.y);

		if (Input.GetKeyDown("mouse 0"))
        {

            if (rectin.Contains(cursorPos))
            {
                if (Tool == ToolType.Vector) {
					// For Vector, the point is made relative to the rect and flipped back to
					// bottom-up texture y. Its handles are set at ±(50,10), and the whole curve is
					// drawn again on every click.
					var point = cursorPos - new Vector2(rectin.x,rectin.y);
					point.y = rectin.height - point.y;
					var tmp = new System.Collections.Generic.List<Drawing.BezierPoint>(_bezierPoints);
					tmp.Add(new Drawing.BezierPoint(point,point-new Vector2(50,10),point+new Vector2(50,10)));
					_bezierPoints = tmp;
					Drawing.DrawBezier(_bezierPoints.ToArray(), _lineTool.width, _color, _baseTex);
                }
                  // Example: with rectin at (100,50) and height 400, a cursor at (150,90) gives
                  // (50,40), and the y flip makes it (50,360).
                  _dragStart = cursorPos - new Vector2(rectin.x,rectin.y);
				_dragStart.y = rectin.height - _dragStart.y;
				_dragStart.x = Mathf.Round(_dragStart.x / _zoom);
				_dragStart.y = Mathf.Round(_dragStart.y / _zoom);

                _dragEnd = cursorPos - new Vector2(rectin.x,rectin.y);
				// The end point is clamped to the texture before the flip, so painting never
				// targets pixels outside it.
				_dragEnd.x = Mathf.Clamp(_dragEnd.x, 0, rectin.width);
				_dragEnd.y = rectin.height - Mathf.Clamp(_dragEnd.y, 0, rectin.height);
				_dragEnd.x = Mathf.Round(_dragEnd.x / _zoom);
				_dragEnd.y = Mathf.Round(_dragEnd.y / _zoom);
            }
            else{
                // A press outside the surface marks no drag, so holding and releasing the button
                // do nothing.
                _dragStart = Vector3.zero;
            }
        }

        if (Input.GetKey("mouse 0"))
        {
            // Returning here also skips the preDrag update at the end of Update.
            if (_dragStart == Vector2.zero)
                return;

			_dragEnd = cursorPos - new Vector2(rectin.x,rectin.y);
			_dragEnd.x = Mathf.Clamp(_dragEnd.x, 0, rectin.width);
			_dragEnd.y = rectin.height - Mathf.Clamp(_dragEnd.y, 0, rectin.height);
			_dragEnd.x = Mathf.Round(_dragEnd.x / _zoom);
			_dragEnd.y = Mathf.Round(_dragEnd.y / _zoom);

            if (Tool == ToolType.Brush)
            {
                // The segment runs from the previous frame's end point to the current one, so fast
                // strokes stay continuous.
                Brush(_dragEnd, preDrag);

            }
            if (Tool == ToolType.Eraser)
            {
                Eraser(_dragEnd, preDrag);
            }
        }
        if (Input.GetKeyUp("mouse 0"))
        {
            if (_dragStart != Vector2.zero)
            {

                // Line draws only on release, from the press point to the clamped release point.
                // DrawLine returns the texture, which replaces _baseTex.
                if (Tool == ToolType.Line)
                {
                    _dragEnd = cursorPos - new Vector2(rectin.x,rectin.y);
					_dragEnd.x = Mathf.Clamp(_dragEnd.x, 0, rectin.width);
					_dragEnd.y = rectin.height - Mathf.Clamp(_dragEnd.y, 0, rectin.height);
					_dragEnd.x = Mathf.Round(_dragEnd.x / _zoom);
					_dragEnd.y = Mathf.Round(_dragEnd.y / _zoom);
                    Debug.Log("Draw Line");
                    Drawing.NumSamples = AntiAlias;
                    // With stroke enabled, the line is outlined in _strokeColor at _stroke.width.
                    if (_stroke.enabled)
                    {
                        _baseTex = Drawing.DrawLine(_dragStart, _dragEnd, _lineTool.width, _color, _baseTex, true, _strokeColor, _stroke.width);
                    }
                    else
                    {
                        _baseTex = Drawing.DrawLine(_dragStart, _dragEnd, _lineTool.width, _color, _baseTex);
                    }
                }
                // The drag is reset, so a stray hold afterwards does not paint until the next
                // press inside the surface.
                _dragStart = Vector2.zero;
                _dragEnd = Vector2.zero;
            }
        }
        // After a release this is zero, so the first segment of the next stroke becomes a single
        // dot.
        preDrag = _dragEnd;
    }

    /// <summary>
    /// Erasing paints white using the eraser's width and hardness. Apply uploads the texture on
    /// every call, which means every frame while the button is held.
    /// </summary>
    private void Eraser(Vector2 p1, Vector2 p2)
    {
        Drawing.NumSamples = AntiAlias;
        // A zero previous point means there is no earlier position, so a dot is painted at p1.
        if (p2 == Vector2.zero)
            p2 = p1;

        Drawing.PaintLine(p1, p2, _eraser.width, UnityEngine.Color.white, _eraser.hardness, _baseTex);
        _baseTex.Apply();
    }
    
    private void Brush(Vector2 p1, Vector2 p2)
    {
        Drawing.NumSamples = AntiAlias;
        // This matches Eraser: with no previous point, the brush paints a dot at p1.
        if (p2 == Vector2.zero)
            p2 = p1;
        Drawing.PaintLine(p1, p2, _brush.width, _color, _brush.hardness,  _baseTex);
        _baseTex.Apply(); 
    }
}
