/*
 * A grid level editor driven by OnGUI events. Keys cycle the click action, paint mode and edit
 * mode, toggle the editor and change the layer. While the editor is active, each event recomputes
 * the brush cells under the mouse on the current layer's plane, applies create, rotate or delete
 * to each cell, and draws the grid on repaint. Placed objects live in LevelEditorChunk children
 * matched by a chunk-sized box that UpdateBounds writes into the shared bounds property, so
 * UpdateBounds must run before CreateChunk or GetChunk reads it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelEditor : LevelEditorScene
{
    private Vector3 mouse;
    private Vector3 brushCenter;

    private Ray brushRay = new Ray();
    private Plane brushPlane = new Plane();
    private Camera cameraComponent;
    private Vector3 brushPosition;
    /// <summary>
    /// Cell centers covered by the brush, rebuilt on every GUI event.
    /// </summary>
    private List<Vector3> brushPositions = new List<Vector3>();

    [SerializeField] private Direction _direction;
    [SerializeField] private LayerMask _blockMask;
    [SerializeField] private int _layer = 0;
    [Header("Grid")]
    [SerializeField] private bool _drawGrid = true;
    [SerializeField] private bool _drawLayer = true;
    [SerializeField] private int _chunkSize = 10;
    [SerializeField] private Vector3 _cells = new Vector3(10, 10, 10);
    [SerializeField] private Vector3 _cellSize = new Vector3(1, 1, 1);
    private GUIStyle labelStyle;
    [SerializeField] private Spawnable[] spawnables;
    /// <summary>
    /// Reused buffer that GetRandSelectedSpawnable refills on each call.
    /// </summary>
    private List<Spawnable> activeSpawnables = new List<Spawnable>();
    /// <summary>
    /// Event of the current OnGUI call, read by every input and click helper.
    /// </summary>
    private Event e;

    [SerializeField] private Material _line;
    [SerializeField] private Color _mainColor = new Color(0.1f, 0.1f, 0.1f, 0.5f);
    [SerializeField] private Color _color = new Color(0.4f, 0.4f, 0.4f, 0.5f);
    [SerializeField] private Color _layerColor = new Color(1f, 1f, 1f, 0.01f);

    [SerializeField] private ClickAction _clickAction;
    [SerializeField] private PaintMode _paintMode;
    [SerializeField] private EditMode _editMode;

    [SerializeField] private bool _randomizeRotation;
    [SerializeField] private bool _active = true;
    
    [SerializeField] private Vector3 _brushSize = new Vector3(1, 1, 1);
    [SerializeField] private Vector3 _objectRotation = new Vector3(0, 0, 0);

    [SerializeField] private Tab _tab;
    [SerializeField] private int _objectColumns = 8;
    [SerializeField] private int _objectSize = 96;

    [HideInInspector] public string searchText;

    public Bounds bounds { get; protected set; }

    private void OnValidate()
    {
        // Keeps the layer at 0 or more, truncates brush sizes to whole numbers of at least 1 (2.7
        // becomes 2), and sets floors for the object grid settings.
        _layer = Mathf.Max(0, _layer);

        _brushSize.x = Mathf.Max(1, (int)_brushSize.x);
        _brushSize.y = Mathf.Max(1, (int)_brushSize.y);
        _brushSize.z = Mathf.Max(1, (int)_brushSize.z);

        _objectColumns = Mathf.Max(1, _objectColumns);
        _objectSize = Mathf.Max(8, _objectSize);
    }

    public void Active()
    {

    }

    /// <summary>
    /// Each GUI event runs the input keys, then while active the brush under the mouse, its click
    /// and, on repaint, the grid.
    /// </summary>
    private void OnGUI()
    {
        e = Event.current;
        cameraComponent = Game.Get<CameraMain>().component;

        // Input runs before the _active check, so Escape can turn the editor back on.
        ClickActionInput();
        PaintModeInput();
        EditModeInput();
        ActiveInput();
        ChangeSelectedLayer();

        if (!_active)
            return;

        // Brush positions are recomputed on every event, so a click uses that event's mouse
        // position.
        DrawHandle();

        for (int i = 0; i < brushPositions.Count; i++)
        {
            // Each brush cell gets the click action, so a 3×1×1 brush acts on three cells per
            // click.
            LeftClick(brushPositions[i]);
        }

        if (e.type == EventType.Repaint)
            DrawSceneGrid(cameraComponent);
    }

    public void Info()
    {
        // For each chunk, counts the entries among the first cellCount of Cells that are null,
        // then logs per-chunk and total counts.
        var chunks = GetComponentsInChildren<LevelEditorChunk>();

        int emptyCells = 0;
        int emptyCellsTotal = 0;
        string message = string.Empty;

        for(int i = 0; i < chunks.Length; i++)
        {
            emptyCells = 0;
            message += string.Format("{0} Chunk - ", i);

            for (int c = 0; c < chunks[i].cellCount; c++)
            {
                if (chunks[i].Cells[c] != null)
                    continue;

                emptyCells++;
                emptyCellsTotal++;
            }

            message += string.Format("{0} Empty Cells\n", emptyCells);
        }

        Debug.LogFormat("<b>{0}</b>\nTotal Empty Cells {1}\n{2}", name, emptyCellsTotal, message);
    }

    #region Draw Handles

    private void UpdateBrushPositions()
    {
        brushCenter = Vector3.zero;
        brushPositions.Clear();

        BrushPositionXYZ();
    }

    private void BrushPositionXYZ()
    {
        int x, y, z;

        // Visits brushSize.x × y × z cells; a 2×1×3 brush makes six calls.
        for(x = 0; x < _brushSize.x; x++)
        {
            for(y = 0; y < _brushSize.y; y++)
            {
                for(z = 0; z < _brushSize.z; z++)
                {
                    BrushPosition(x, y, z);
                }
            }
        }
    }

    private void BrushPosition(int x, int y, int z)
    {
        mouse = e.mousePosition;
        // GUI mouse y counts down from the top, while ScreenPointToRay expects y counted up from
        // the bottom.
        mouse.y = cameraComponent.pixelHeight - mouse.y;
        brushRay = cameraComponent.ScreenPointToRay(mouse);

        switch(_direction)
        {
            case Direction.Vertical:
                // The plane sits at the current layer: z = layer × cell depth when Vertical, y =
                // layer × cell height when Horizontal.
                brushPlane = new Plane(Vector3.forward, new Vector3(0, 0, _layer * _cellSize.z));
                break;
            case Direction.Horizontal:
                brushPlane = new Plane(Vector3.up, new Vector3(0, _layer * _cellSize.y, 0)); 
                break;
        }

        float distance;
        // A ray that misses the plane gives no brush position.
        if (!brushPlane.Raycast(brushRay, out distance))
            return;

        switch (_editMode)
        {
            case EditMode.Grid:
                brushPosition = HandleGridMode(brushRay, distance);
                break;
            case EditMode.Raycast:
                brushPosition = HandleRaycastMode(brushRay, distance);
                break;
        }

        // Offsets each brush cell from the cell under the mouse by whole cells.
        brushPosition.x += _cellSize.x * x;
        brushPosition.y += _cellSize.y * y;
        brushPosition.z += _cellSize.z * z;

        // Adding each position divided by the cell count yields the mean: cells at x 0.5 and 1.5
        // give a center x of 1.
        brushCenter += brushPosition / (_brushSize.x * _brushSize.y * _brushSize.z);
        brushPositions.Add(brushPosition);
    }

    #endregion Draw Handles

    #region Utils

    private void UpdateBounds(Vector3 point)
    {
        // Example with chunkSize 10 and cells of 1: point (3.5, 0.5, -0.5) shifts to z 0 and snaps
        // to center (5, 5, -5), a chunk spanning x 0..10, y 0..10, z -10..0.
        point.z += _cellSize.z / 2;

        point = Snap(point, _chunkSize);
        bounds = new Bounds(point, new Vector3(_chunkSize, _chunkSize, _chunkSize));
    }

    private void AddCell(Vector3 position, GameObject go)
    {
        // Sets bounds before CreateChunk reads it.
        UpdateBounds(position);

        var chunk = ChunkContainsPoint(position);

        if (chunk == null)
        {
            chunk = CreateChunk();
            AddChunk(chunk);
        }

        AddCellAll(chunk, position, go);
    }

    private LevelEditorChunk CreateChunk()
    {
        var go = new GameObject("NewChunk");
        var chunk = go.AddComponent<LevelEditorChunk>();
        chunk.transform.SetParent(transform);

        // Relies on bounds from the UpdateBounds call just made by AddCell.
        chunk.Set(this, bounds);
        return chunk;
    }

    private void AddCellAll(LevelEditorChunk chunk, Vector3 position, GameObject go)
    {
        chunk.Add(position, go);
    }

    private GameObject GetGameObject(Vector3 point)
    {
        var chunk = GetChunk(point);

        if (chunk == null)
            return null;

        return chunk.GetGameObject(point);
    }

    private LevelEditorChunk GetChunk(Vector3 point)
    {
        UpdateBounds(point);

        // Searches every active LevelEditorChunk loaded, not only children; Unity's Vector3 ==
        // tolerates tiny float differences between centers.
        var chunks = GameObject.FindObjectsOfType<LevelEditorChunk>();

        for (int i = 0; i < chunks.Length; i++)
        {
            if (chunks[i].center == bounds.center)
            {
                return chunks[i];
            }
        }

        return null;
    }

    #endregion

    #region Left Click

    private bool LeftClick(Vector3 point)
    {
        // Holding Alt suppresses every click action.
        if (e.alt)
            return false;

        switch (_paintMode)
        {
            case PaintMode.Simple:
                if (!LeftButtonDown())
                    return false;

                LeftClickAction(point);
                break;
            case PaintMode.Brush:
                // Brush mode accepts drags, so holding the button paints along the mouse path.
                if (!LeftButtonDrag())
                    return false;

                LeftClickAction(point);
                break;
        }

        return true;
    }

    private void LeftClickAction(Vector3 point)
    {
        switch (_clickAction)
        {
            case ClickAction.Create:
                Create(point);
                break;
            case ClickAction.Delete:
                Delete(point);
                break;
            case ClickAction.Rotation:
                Rotate(point);
                break;
        }
    }

    private bool LeftButtonDrag()
    {
        if (e == null)
            return false;

        if (!e.isMouse)
            return false;

        if (e.button != 0)
            return false;

        // The press that starts a drag counts too.
        if (e.type == EventType.MouseDown)
            return true;

        if (e.type != EventType.MouseDrag)
            return false;

        return true;
    }

    private bool LeftButtonDown()
    {
        if (e == null)
            return false;

        if (!e.isMouse)
            return false;

        if (e.button != 0)
            return false;

        if (e.type != EventType.MouseDown)
            return false;

        return true;
    }

    private void Create(Vector3 point)
    {
        // Picks a random active spawnable and places it only when no object already sits at the
        // point, so dragging over filled cells adds no duplicates.
        var s = GetRandSelectedSpawnable();

        if (s == null || null == s.gameObject)
            return;

        // try to get game object
        if (null != GetGameObject(point))
            return;

        var go = CreateSpawnableGameObject(point, s);

        AddCell(go.transform.position, go);
    }

    private GameObject CreateSpawnableGameObject(Vector3 point, Spawnable s)
    {
        // create the spawnable
        var go = Instantiate(s.gameObject);
        go.transform.position = point;

        SetRotation(go.transform);
        return go;
    }

    private void SetRotation(Transform target)
    {
        if(!_randomizeRotation)
        {
            // Without randomizing, every new object gets the same fixed world rotation.
            target.Rotate(_objectRotation, Space.World);
            return;
        }

        Vector3 rot = Vector3.zero;
        // Each axis gets an angle anywhere from 0 to its _objectRotation value inclusive; (0, 90,
        // 0) gives any y from 0 to 90.
        rot.x = UnityEngine.Random.Range(0, _objectRotation.x);
        rot.y = UnityEngine.Random.Range(0, _objectRotation.y);
        rot.z = UnityEngine.Random.Range(0, _objectRotation.z);

        target.Rotate(rot, Space.World);
    }

    private void Delete(Vector3 point)
    {
        UpdateBounds(point);

        // GetChunk runs UpdateBounds again for the same point.
        var chunk = GetChunk(point);

        if (chunk == null)
            return;

        chunk.Remove(point);

        // validate the chunk under certain circumstances
        if (chunk.gameObject == null)
            return;

        // A chunk left with no cells is removed.
        if (0 < chunk.cellCount)
            return;

        RemoveChunk(chunk);
    }
    #endregion Left Click

    #region Draw Scene

    private bool DrawSceneGrid(Camera camera)
    {
        if (null == _line)
            return false;

        if (!_drawGrid && !_drawLayer)
            return false;
        
        GL.PushMatrix();

        _line.SetPass(0);

        // Loading the camera's matrices lets the vertices below be given in world space.
        GL.LoadProjectionMatrix(camera.projectionMatrix);
        GL.modelview = camera.worldToCameraMatrix;
        GL.Viewport(camera.pixelRect);

        if(_drawGrid)
        {
            GL.Begin(GL.LINES);

            switch (_direction)
            {
                case Direction.Vertical:
                    DrawPlaneXY();
                    break;
                case Direction.Horizontal:
                    DrawPlaneXZ();
                    break;
            }

            GL.End();
        }

        if(_drawLayer)
        {
            GL.Begin(GL.QUADS);

            switch (_direction)
            {
                case Direction.Vertical:
                    DrawLayerXY();
                    break;
                case Direction.Horizontal:
                    DrawLayerXZ();
                    break;
            }

            GL.End();
        }
        
        GL.PopMatrix();

        return true;
    }

    private void DrawLayerXY()
    {
        // One translucent quad covering the grid from the origin, placed on the layer's boundary
        // plane.
        float xCells = _cells.x * _cellSize.x;
        float yCells = _cells.y * _cellSize.y;

        float layer = _layer * _cellSize.z;

        GL.Color(_layerColor);

        GL.Vertex3(0, 0, layer);
        GL.Vertex3(0, yCells, layer);
        GL.Vertex3(xCells, yCells, layer);
        GL.Vertex3(xCells, 0, layer);
    }

    private void DrawLayerXZ()
    {
        float xCells = _cells.x * _cellSize.x;
        float layer = _layer * _cellSize.y;
        float zCells = _cells.z * _cellSize.z;

        GL.Color(_layerColor);

        GL.Vertex3(0, layer, 0);
        GL.Vertex3(0, layer, zCells);
        GL.Vertex3(xCells, layer, zCells);
        GL.Vertex3(xCells, layer, 0);
    }

    private void DrawPlaneXY()
    {
        Vector3 p = Vector3.zero;

        // Uses <= so 10 cells draw 11 lines, closing the far edge.
        for (int x = 0; x <= _cells.x; x++)
        {
            SetLineColor(x);

            p.x = x * _cellSize.x;
            p.y = _cells.y * _cellSize.y;

            GL.Vertex3(p.x, 0, _layer * _cellSize.z);
            GL.Vertex3(p.x, p.y, _layer * _cellSize.z);
        }

        for (int y = 0; y <= _cells.y; y++)
        {
            SetLineColor(y);

            p.y = y * _cellSize.y;
            p.x = _cells.x * _cellSize.x;

            GL.Vertex3(0, p.y, _layer * _cellSize.z);
            GL.Vertex3(p.x, p.y, _layer * _cellSize.z);
        }
    }

    private void DrawPlaneXZ()
    {
        Vector3 p = Vector3.zero;

        for (int x = 0; x <= _cells.x; x++)
        {
            SetLineColor(x);

            p.x = x * _cellSize.x;
            p.y = _layer * _cellSize.y;
            p.z = _cells.z * _cellSize.z;

            GL.Vertex3(p.x, p.y, 0);
            GL.Vertex3(p.x, p.y, p.z);
        }

        for (int z = 0; z <= _cells.z; z++)
        {
            SetLineColor(z);

            p.x = _cells.x * _cellSize.x;
            p.y = _layer * _cellSize.y;
            p.z = z * _cellSize.z;

            GL.Vertex3(0, p.y, p.z);
            GL.Vertex3(p.x, p.y, p.z);
        }
    }

    private void SetLineColor(int i)
    {
        if (i % 10 == 0)
        {
            GL.Color(_mainColor);
            return;
        }

        GL.Color(_color);
    }

    private void DrawHandle()
    {
        SetHandleColor();
        UpdateBrushPositions();
    }

    private Vector3 HandleGridMode(Ray ray, float distance)
    {
        Vector3 point = ray.GetPoint(distance);

        // Snap moves the point to the center of its cell.
        point = Snap(point);

        switch (_direction)
        {
            case Direction.Vertical:
                // On the axis normal to the plane, the cell sits half a cell off the layer plane:
                // behind it in z when Vertical, above it in y when Horizontal.
                point.z = _layer * _cellSize.z - (_cellSize.z / 2);
                break;
            case Direction.Horizontal:
                point.y = _layer * _cellSize.y + (_cellSize.y / 2);
                break;
        }

        return point;
    }

    private Vector3 HandleRaycastMode(Ray ray, float distance)
    {
        RaycastHit hitInfo;
        // Only blocks between the camera and the layer plane count, since the ray stops at the
        // plane distance; triggers are ignored.
        if (Physics.Raycast(ray, out hitInfo, distance, _blockMask, QueryTriggerInteraction.Ignore))
        {
            Vector3 cellCenter = hitInfo.collider.transform.position;

            if (e.control)
                return cellCenter;
            
            // Steps one cell out along the face normal: normal (0, 1, 0) on a block at (2.5, 0.5,
            // 0.5) with unit cells gives (2.5, 1.5, 0.5).
            cellCenter += Vector3.Scale(hitInfo.normal, _cellSize);
            
            return cellCenter;
        }

        return HandleGridMode(ray, distance);
    }

    private void DebugHandle(Vector3 point)
    {
        var go = GetGameObject(point);
    }

    private void SetHandleColor()
    {
    }

    private void DrawHandleText(Vector3 point)
    {
    }

    #endregion

    #region Input

    private void ClickActionInput()
    {
        if (!CharDown('c'))
            return;

        // Pressing 'c' cycles through Create, Rotation, Delete and back to Create.
        switch (_clickAction)
        {
            case ClickAction.Create:
                _clickAction = ClickAction.Rotation;
                break;
            case ClickAction.Rotation:
                _clickAction = ClickAction.Delete;
                break;
            case ClickAction.Delete:
                _clickAction = ClickAction.Create;
                break;
        }
    }

    private void PaintModeInput()
    {
        if (!CharDown('b'))
            return;

        switch (_paintMode)
        {
            case PaintMode.Simple:
                _paintMode = PaintMode.Brush;
                break;
            case PaintMode.Brush:
                _paintMode = PaintMode.Simple;
                break;
        }
    }

    private void EditModeInput()
    {
        if (!CharDown('m'))
            return;

        switch(_editMode)
        {
            case EditMode.Grid:
                _editMode = EditMode.Raycast;
                break;
            case EditMode.Raycast:
                _editMode = EditMode.Grid;
                break;
        }
    }

    private void ActiveInput()
    {
        if (!KeyDown(KeyCode.Escape))
            return;

        _active = !_active;
        Active();
    }

    private void ChangeSelectedLayer()
    {
        if (CharDown('-'))
        {
            // The layer stops at 0 going down and has no upper limit going up.
            _layer = Mathf.Max(0, _layer - 1);
        }

        if (CharDown('='))
        {
            _layer++;
        }
    }

    private bool CharDown(char c)
    {
        if (e == null)
            return false;

        if (!e.isKey)
            return false;

        if (e.type != EventType.KeyDown)
            return false;

        // Compares the typed character, so a shifted 'C' doesn't match 'c'.
        if (e.character != c)
            return false;

        return true;
    }

    private bool KeyDown(KeyCode key)
    {
        if (e == null)
            return false;

        if (!e.isKey)
            return false;

        if (e.type != EventType.KeyDown)
            return false;

        if (e.keyCode != key)
            return false;

        return true;
    }
    #endregion

    public int objectSize { get { return _objectSize; } }
    public int objectColumns { get { return _objectColumns; } }
    public int chunkSize { get { return _chunkSize; } }

    public Tab tab { get { return _tab; } set { _tab = value; } }

    public void Rotate(Vector3 point)
    {
        UpdateBounds(point);

        var chunk = GetChunk(point);

        if (chunk == null)
            return;

        var go = chunk.GetGameObject(point);

        if (go == null)
            return;

        // Rotations add up: with (0, 90, 0), four clicks make a full turn.
        go.transform.Rotate(_objectRotation, Space.World);
    }

    public Vector3 Snap(Vector3 point)
    {
        point.x = Snap(point.x, _cellSize.x);
        point.y = Snap(point.y, _cellSize.y);
        point.z = Snap(point.z, _cellSize.z);

        return point;
    }

    public Vector3 SnapRound(Vector3 point)
    {
        point.x = SnapRound(point.x, _cellSize.x);
        point.y = SnapRound(point.y, _cellSize.y);
        point.z = SnapRound(point.z, _cellSize.z);

        return point;
    }

    /// <summary>
    /// Snaps to a custom step, such as the chunk size in UpdateBounds.
    /// </summary>
    public Vector3 Snap(Vector3 point, float value)
    {
        point.x = Snap(point.x, value);
        point.y = Snap(point.y, value);
        point.z = Snap(point.z, value);

        return point;
    }

    public Vector3 SnapRound(Vector3 point, float value)
    {
        point.x = SnapRound(point.x, value);
        point.y = SnapRound(point.y, value);
        point.z = SnapRound(point.z, value);

        return point;
    }

    private float Snap(float value, float snap)
    {
        // Moves a value to the middle of its (k·snap − snap, k·snap] interval: 2.3 and 3.0 give
        // 2.5, while 3.01 gives 3.5.
        value = Mathf.Ceil(value / snap) * snap;
        value -= snap/2;

        return value;
    }

    private float SnapRound(float value, float snap)
    {
        // Mathf.Round sends exact halves to the even integer, so 2.5 with a step of 1 gives 2.
        value = Mathf.Round(value / snap) * snap;

        return value;
    }

    private Spawnable GetRandSelectedSpawnable()
    {
        activeSpawnables.Clear();

        for (int i = 0; i < spawnables.Length; i++)
        {
            if (!spawnables[i].active)
                continue;

            activeSpawnables.Add(spawnables[i]);
        }

        // No active spawnable means nothing is created.
        if (activeSpawnables.Count == 0)
            return null;

        int index = UnityEngine.Random.Range(0, activeSpawnables.Count);
        return activeSpawnables[index];
    }
}
